namespace Repositorio.Entidades.SolreZo.IntegracaoAbastecimento.TicketLog
{
    public class Funcionalidades
    {
        public static string Abastecimento { get; set; }
    }
}
