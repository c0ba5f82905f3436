namespace Repositorio.Services.WindowsService
{
    /// <summary>
    /// Serviço MelbeLixAutomatico (serviço 24): EDI automático programado (relatório gerado pelo WebRPT e enviado por
    /// e-mail e FTP, arquivos de entrada baixados do FTP) e inventário rotativo do WMS agendado.
    /// </summary>
    public class MelbeLixAutomaticoService : ServicoBase
    {
        private MelbeLixAutomatico.MelbeLixAutomatico melbeLixAutomatico;

        public MelbeLixAutomaticoService()
            : base("MelbeLixAutomatico")
        {
        }

        protected override int Executar()
        {
            // Criado no primeiro turno: a classe lê os seus parâmetros do banco ao ser criada
            melbeLixAutomatico = melbeLixAutomatico ?? new MelbeLixAutomatico.MelbeLixAutomatico();
            melbeLixAutomatico.ExecutarProcedimento();
            return melbeLixAutomatico.ParametroSistema.TempoPadraoProcessamento;
        }
    }
}
