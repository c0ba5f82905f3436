namespace Repositorio.Services.WindowsService
{
    /// <summary>
    /// Serviço TaltaRix (EDI): exportação e pré-exportação de arquivos e documentos, e-mail de ocorrências, integrações
    /// (Globus, Latromi), licenças e controle de usuários; cada rotina roda na sua thread, iniciada por ExecutarProcedimento.
    /// </summary>
    public class TaltaRixService : ServicoBase
    {
        private readonly Repositorio.Services.TaltaRix.TaltaRix taltaRix = new Repositorio.Services.TaltaRix.TaltaRix();

        public TaltaRixService()
            : base("TaltaRix")
        {
        }

        protected override int Executar()
        {
            taltaRix.ExecutarProcedimento();
            return taltaRix.ParametroSistema == null ? 1 : taltaRix.ParametroSistema.TempoPadraoProcessamento;
        }

        protected override void OnStop()
        {
            taltaRix.bNonStop = false;
            base.OnStop();
        }
    }
}
