/*
 * Feature codes; only Abastecimento is defined, with the value 35.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoAbastecimento.TicketLog
{
    public enum Funcionalidades
    {
        Abastecimento = 35
    }
}
