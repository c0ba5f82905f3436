using Repositorio.Services.PelvivioCleanService;

namespace Repositorio.Services.WindowsService
{
    /// <summary>
    /// Serviço de manutenção de tabelas: exclusão agendada de registros (Agendamento).
    /// </summary>
    public class CleanService : ServicoBase
    {
        private readonly Agendamento agendamento = new Agendamento();

        public CleanService()
            : base("CleanService")
        {
        }

        protected override int Executar()
        {
            agendamento.ExecutarProcedimento();
            return agendamento.ParametroSistema == null ? 1 : agendamento.ParametroSistema.TempoPadraoProcessamento;
        }
    }
}
