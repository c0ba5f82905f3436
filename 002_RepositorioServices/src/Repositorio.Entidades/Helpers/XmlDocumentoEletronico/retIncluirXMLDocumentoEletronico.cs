/*
 * Error flag and message, plus an access key string.
 */
namespace Repositorio.Entidades.Helpers.XmlDocumentoEletronico
{
    public class retIncluirXMLDocumentoEletronico
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
        public string chaveacesso { get; set; }
    }
}
