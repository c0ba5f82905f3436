/*
 * Document types with explicit codes, from office at 0 to MDFAquaviario at 4.
 */
namespace Repositorio.Services.Averbacao
{
    public enum enuTipoDocumento
    {
        office = 0,
        MDF = 1,
        RNTRC = 2,
        Leite = 3,
        MDFAquaviario = 4
    }
}
