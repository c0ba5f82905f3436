/*
 * Credentials sent as the auth argument of every FreteTMSService call, in the Target XML
 * namespace.
 */
namespace Repositorio.Services.WS.Target
{
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tmsfrete.v2.targetmp.com.br")]
    public class AutenticacaoRequest
    {
        public string Usuario { get; set; }
        public string Senha { get; set; }
    }
}
