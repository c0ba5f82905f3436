/*
 * Which documents an integration imports; CTE_E_MDFE selects both CT-e and MDF-e.
 */
namespace Repositorio.Services.Extensoes
{
    public enum enuImportarXML
    {
        CTE = 1,
        MDFE = 2,
        CTE_E_MDFE = 3
    }
}
