/*
 * Enum with one member, integracao, whose value is 0.
 */
namespace Repositorio.Entidades.Helpers.Enums.EdiImportacao
{
    public enum TipoImportacao
    {
        integracao
    }
}
