/*
 * Outcome holder: an error flag and a message about the result.
 */
namespace Repositorio.Entidades.Funcoes
{
    public class fnc_coleta_importarxml
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
    }
}
