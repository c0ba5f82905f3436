namespace Repositorio.Util
{
    public enum TipoConteudoEmail
    {
        HTML = 0
    }
}
