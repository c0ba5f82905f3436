/*
 * Each turn runs the detailed audit on one long-lived Auditoria_Detalhada and returns its
 * processing interval as the next wait.
 */
using Repositorio.Services.DravoDor;

namespace Repositorio.Services.WindowsService
{
    /// <summary>
    /// Serviço de auditoria detalhada do banco de dados (Auditoria_Detalhada).
    /// </summary>
    public class DravoDor : ServicoBase
    {
        private readonly Auditoria_Detalhada auditoria = new Auditoria_Detalhada();

        public DravoDor()
            : base("DravoDor")
        {
        }

        protected override int Executar()
        {
            auditoria.ExecutarProcedimento();
            // The wait falls back to 1 when ParametroSistema is null.
            return auditoria.ParametroSistema == null ? 1 : auditoria.ParametroSistema.TempoPadraoProcessamento;
        }
    }
}
