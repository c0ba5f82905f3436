namespace Repositorio.Services.Maintenance
{
    public partial class Pelvivio_XMLDISTRIBUICAOService
    {
        /// <summary>
        /// Tipo de envio dos XML compactados (FTP_TipoEnvio): 1 FTP, 2 SFTP.
        /// </summary>
        public enum TipoArquivoEnvio
        {
            /// <summary>
            /// The numbers are the FTP_TipoEnvio codes, so they must not be renumbered.
            /// </summary>
            FTP = 1,
            SFTP = 2
        }
    }
}
