/*
 * Export result holding an error flag, a message and the generated XML text.
 */
namespace Repositorio.Entidades.Funcoes
{
    public class fnc_exportacao_aconkn_xml
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
        public string xml { get; set; }
    }
}
