/*
 * Declares eTipoPagamento as a class with no members.
 */
namespace Services.WS.Globus.Folha
{
    public class eTipoPagamento
    {
    }
}
