using System.Security.Cryptography.X509Certificates;

namespace Repositorio.Util
{
    /// <summary>
    /// Certificados digitais instalados no repositório "My" (Pessoal) do usuário ou da máquina.
    /// </summary>
    public class CertificadoDigital
    {
        /// <summary>
        /// Certificado pelo número de série (primeiro o do usuário, depois o da máquina); null quando não instalado.
        /// </summary>
        public static X509Certificate2 GetCertificado(string pNumeroSerial)
        {
            foreach (StoreLocation local in new[] { StoreLocation.CurrentUser, StoreLocation.LocalMachine })
            {
                var repositorio = new X509Store(StoreName.My, local);
                repositorio.Open(OpenFlags.ReadOnly);
                try
                {
                    var encontrados = repositorio.Certificates.Find(X509FindType.FindBySerialNumber, pNumeroSerial, false);
                    if (encontrados.Count > 0)
                    {
                        return encontrados[0];
                    }
                }
                finally
                {
                    repositorio.Close();
                }
            }
            return null;
        }
    }
}
