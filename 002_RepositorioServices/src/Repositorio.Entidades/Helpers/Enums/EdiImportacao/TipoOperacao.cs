namespace Repositorio.Entidades.Helpers.Enums.EdiImportacao
{
    public class TipoOperacao
    {
    }
}
