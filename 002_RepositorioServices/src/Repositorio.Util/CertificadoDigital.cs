using System;
using System.Linq;
using System.Security.Cryptography.X509Certificates;

namespace Repositorio.Util
{
    /// <summary>
    /// Certificados digitais instalados na máquina.
    /// </summary>
    public class CertificadoDigital
    {
        /// <summary>
        /// Certificado pelo número de série, no repositório pessoal do usuário ou, se não estiver lá, no da máquina.
        /// </summary>
        public static X509Certificate2 GetCertificado(string pNumeroSerie)
        {
            foreach (StoreLocation local in new[] { StoreLocation.CurrentUser, StoreLocation.LocalMachine })
            {
                var repositorio = new X509Store(StoreName.My, local);
                repositorio.Open(OpenFlags.ReadOnly);
                try
                {
                    X509Certificate2 certificado = repositorio.Certificates.Cast<X509Certificate2>()
                        .FirstOrDefault(x => string.Equals(x.SerialNumber, pNumeroSerie, StringComparison.OrdinalIgnoreCase));
                    if (certificado != null)
                    {
                        return certificado;
                    }
                }
                finally
                {
                    repositorio.Close();
                }
            }
            throw new InvalidOperationException(string.Format("Certificado digital de número de série {0} não encontrado.", pNumeroSerie));
        }
    }
}
