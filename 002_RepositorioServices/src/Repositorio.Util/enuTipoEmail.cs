namespace Repositorio.Util
{
    /// <summary>
    /// Formato do e-mail (1 = HTML, 2 = texto; 0 = e-mail do relatório EDI).
    /// </summary>
    public enum enuTipoEmail
    {
        /// <summary>
        /// RELATORIOEDI is 0, the default value, so an unset field reads as RELATORIOEDI and not
        /// Html.
        /// </summary>
        RELATORIOEDI = 0,
        Html = 1
    }
}
