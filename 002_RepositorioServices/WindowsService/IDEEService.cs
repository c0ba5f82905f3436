using Repositorio.Services.BrabeVio;

namespace Repositorio.Services.WindowsService
{
    /// <summary>
    /// Serviço de importação de documentos eletrônicos (ConsultarImportarDocumento): Unidocs, MultiCTe, VBLOG,
    /// CYVELOR, Medicina e Segurança Senior e EvneRa, cada integração na sua thread.
    /// </summary>
    public class IDEEService : ServicoBase
    {
        private readonly ConsultarImportarDocumento documento = new ConsultarImportarDocumento();

        public IDEEService()
            : base("IDEEService")
        {
        }

        protected override int Executar()
        {
            documento.ExecutarProcedimento();
            return documento.ParametroSistema == null ? 1 : documento.ParametroSistema.TempoPadraoProcessamento;
        }

        protected override void OnStop()
        {
            documento.bNonStop = false;
            documento.RemoveThreadLista(null);
            base.OnStop();
        }
    }
}
