using System;
using System.Threading;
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
        /// A fila do SAC para por bNonStop; as threads de XML, PDF e armazenamento só param com o processo, que termina,
        /// como quando o gerenciador de serviços do Windows encerra o serviço, logo depois que o mono-service o dá por parado
        /// (e apaga o arquivo de trava).
        /// </summary>
        protected override void OnStop()
        {
            copiaXmlDistribuicao.bNonStop = false;
            base.OnStop();
            new Thread(() =>
            {
                Thread.Sleep(TimeSpan.FromSeconds(2));
                Environment.Exit(0);
            }) { IsBackground = true }.Start();
        }
    }
}
