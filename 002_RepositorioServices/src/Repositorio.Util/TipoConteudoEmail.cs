namespace Repositorio.Util
{
    /// <summary>
    /// Formato do e-mail (1 = HTML, 2 = texto).
    /// </summary>
    public enum TipoConteudoEmail
    {
        HTML = 1
    }
}
