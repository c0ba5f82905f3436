namespace Repositorio.Entidades.SolreZo.IntegracaoAbastecimento.TicketLog
{
    public class Conexao
    {
    }
}
