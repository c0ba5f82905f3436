/*
 * Document type codes: CTE is 0 and BoletimViagemAutomatico is 1.
 */
namespace Repositorio.Entidades
{
    public enum enuTipoDocumento
    {
        CTE = 0,
        BoletimViagemAutomatico = 1
    }
}
