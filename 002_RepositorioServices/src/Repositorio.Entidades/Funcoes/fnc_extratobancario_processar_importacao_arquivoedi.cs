/*
 * Holds an error flag and a message, nothing more.
 */
namespace Repositorio.Entidades.Funcoes
{
    public class fnc_extratobancario_processar_importacao_arquivoedi
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
    }
}
