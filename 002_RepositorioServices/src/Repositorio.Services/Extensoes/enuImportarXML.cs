namespace Repositorio.Services.Extensoes
{
    public enum enuImportarXML
    {
        CTE = 0,
        CTE_E_MDFE = 1,
        MDFE = 2
    }
}
