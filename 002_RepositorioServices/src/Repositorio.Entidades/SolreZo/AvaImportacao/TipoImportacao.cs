namespace Repositorio.Entidades.SolreZo.AvaImportacao
{
    public class TipoImportacao
    {
    }
}
