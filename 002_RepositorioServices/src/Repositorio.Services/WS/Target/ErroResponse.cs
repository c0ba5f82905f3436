/*
 * Holds one error message string, in the Target XML namespace.
 */
namespace Repositorio.Services.WS.Target
{
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tmsfrete.v2.targetmp.com.br")]
    public class ErroResponse
    {
        public string MensagemErro { get; set; }
    }
}
