namespace Repositorio.Services.WindowsService
{
    /// <summary>
    /// Serviço de geração automática de documentos (GerarDocumentoAutomatico): a cada turno inicia as threads que os parâmetros
    /// e os registros pendentes pedem; ao parar, encerra as threads.
    /// </summary>
    public class FensaBex : ServicoBase
    {
        private readonly GerarDocumentoAutomatico.GerarDocumentoAutomatico gerarDocumentoAutomatico = new GerarDocumentoAutomatico.GerarDocumentoAutomatico();

        public FensaBex()
            : base("FensaBex")
        {
        }

        protected override int Executar()
        {
            gerarDocumentoAutomatico.ExecutarProcedimento();
            return gerarDocumentoAutomatico.ParametroSistema == null ? 1 : gerarDocumentoAutomatico.ParametroSistema.TempoPadraoProcessamento;
        }

        protected override void OnStop()
        {
            gerarDocumentoAutomatico.bNonStop = false;
            base.OnStop();
            gerarDocumentoAutomatico.RemoveThreadLista(null);
        }
    }
}
