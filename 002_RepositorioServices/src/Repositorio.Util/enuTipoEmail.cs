namespace Repositorio.Util
{
    public enum enuTipoEmail
    {
        RELATORIOEDI = 0,
        Html = 1
    }
}
