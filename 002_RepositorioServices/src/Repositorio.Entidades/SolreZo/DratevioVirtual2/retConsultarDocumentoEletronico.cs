/*
 * Result of a document query: an error flag, a message, and the XML content as text.
 */
namespace Repositorio.Entidades.SolreZo.DratevioVirtual2
{
    public class retConsultarDocumentoEletronico
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
        public string conteudoxml { get; set; }
    }
}
