using Repositorio.Services.PelvivioXmlDistribuicao;

namespace Repositorio.Services.WindowsService
{
    /// <summary>
    /// Serviço de distribuição de XML (serviço 8): cópia dos XML e PDF dos documentos para pastas, envio por FTP/SFTP,
    /// fila de download do SAC e sincronização do armazenamento; cada rotina roda na sua thread, iniciada por
    /// ExecutarProcedimento.
    /// </summary>
    public class XmlDistribuicaoService : ServicoBase
    {
        private readonly CopiaXmlDistribuicao copiaXmlDistribuicao = new CopiaXmlDistribuicao();

        public XmlDistribuicaoService()
            : base("Pelvivio_XMLDistribuicaoService")
        {
        }

        protected override int Executar()
        {
            copiaXmlDistribuicao.ExecutarProcedimento();
            return copiaXmlDistribuicao.ParametroSistema == null ? 1 : copiaXmlDistribuicao.ParametroSistema.TempoPadraoProcessamento;
        }

        /// <summary>
        /// A fila do SAC para por bNonStop; as threads de XML, PDF e armazenamento param com o processo (ServicoBase).
        /// </summary>
        protected override void OnStop()
        {
            copiaXmlDistribuicao.bNonStop = false;
            base.OnStop();
        }
    }
}
