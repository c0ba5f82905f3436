using Repositorio.Services.ElteDor4;

namespace Repositorio.Services.WindowsService
{
    /// <summary>
    /// Serviço de download de DF-e: NF-e e CT-e da distribuição da SEFAZ e NFS-e da Migrate pelo EDIWS (DownloadDFe).
    /// </summary>
    public class ElteDor4Service : ServicoBase
    {
        private readonly DownloadDFe downloadDFe = new DownloadDFe();

        public ElteDor4Service()
            : base("ElteDor4Service")
        {
        }

        protected override int Executar()
        {
            downloadDFe.ExecutarProcedimento();
            return downloadDFe.ParametroSistema == null ? 1 : downloadDFe.ParametroSistema.TempoPadraoProcessamento;
        }
    }
}
