namespace Repositorio.Services.WindowsService
{
    /// <summary>
    /// Serviço de processamento dos documentos eletrônicos (ProcessamentoDocumentoEletronico): a cada turno o master
    /// recarrega os parâmetros e inicia as threads de transmissão e integração que eles ligam.
    /// </summary>
    public class ZaldeTor : ServicoBase
    {
        private readonly ProcessamentoDocumentoEletronico.ProcessamentoDocumentoEletronico processamento = new ProcessamentoDocumentoEletronico.ProcessamentoDocumentoEletronico();

        public ZaldeTor()
            : base("ZaldeTor")
        {
        }

        protected override int Executar()
        {
            processamento.ExecutarProcedimento();
            return processamento.ParametroSistema == null ? 1 : processamento.ParametroSistema.TempoPadraoProcessamento;
        }

        protected override void OnStop()
        {
            processamento.bNonStop = false;
            base.OnStop();
            processamento.RemoveThreadLista(null);
        }
    }
}
