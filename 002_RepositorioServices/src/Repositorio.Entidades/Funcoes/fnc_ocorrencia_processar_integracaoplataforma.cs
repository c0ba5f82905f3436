/*
 * Holds only an error flag, which is false until set.
 */
namespace Repositorio.Entidades.Funcoes
{
    public class fnc_ocorrencia_processar_integracaoplataforma
    {
        public bool erro { get; set; }
    }
}
