using System;

namespace Repositorio.Util
{
    public class AssinaturaDigital
    {
        public System.Xml.XmlDocument AssinaDocumento(System.Security.Cryptography.X509Certificates.X509Certificate2 pCertificado, string p2, System.Xml.XmlDocument pXMLEnvio, object pEnvelopedSignature, bool p5, string p6)
        {
            throw new NotImplementedException();
        }

        public static string Base64SHA1Hash(object pChaveacessocte)
        {
            throw new NotImplementedException();
        }

        public System.Xml.XmlDocument AssinaDocumento(System.Security.Cryptography.X509Certificates.X509Certificate2 pX509Cert, string pTagAssinar, System.Xml.XmlDocument pXmlAssinar, object asinaturaTipo, bool autoAjusta)
        {
            throw new NotImplementedException();
        }
    }
}
