/*
 * Log system codes nested in Log; ImportarAbastecimento is 998.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoAbastecimento.TicketLog
{
    public class Log
    {
        public enum SistemaLog
        {
            ImportarAbastecimento = 998
        }
    }
}
