/*
 * Email log identifier; AutomaticoRelatorioEDI is 0, so unset values read as it.
 */
namespace Repositorio.Entidades
{
    public enum enuIdentificadorEmailLog
    {
        AutomaticoRelatorioEDI = 0
    }
}
