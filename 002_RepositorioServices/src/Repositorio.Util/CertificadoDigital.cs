using System;

namespace Repositorio.Util
{
    public class CertificadoDigital
    {
        public static System.Security.Cryptography.X509Certificates.X509Certificate2 GetCertificado(object pNumeroserialcertificadodigital)
        {
            throw new NotImplementedException();
        }
    }
}
