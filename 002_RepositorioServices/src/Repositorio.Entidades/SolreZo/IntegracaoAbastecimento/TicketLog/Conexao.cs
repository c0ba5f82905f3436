/*
 * The nested RetConsumoWS holds one call's outcome: an error flag, a message, and the JSON sent
 * and received.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoAbastecimento.TicketLog
{
    public class Conexao
    {
        public class RetConsumoWS
        {
            public bool erro { get; set; }
            public string jsonEnvio { get; set; }
            public string jsonRetorno { get; set; }
            public string mensagem { get; set; }
        }
    }
}
