/*
 * Outcome of including a cancellation XML: an error flag and a message text.
 */
namespace Repositorio.Services.Helpers.XmlDocumentoEletronico
{
    public class retIncluirCancelamentoXmlDocumentoEletronico
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
    }
}
