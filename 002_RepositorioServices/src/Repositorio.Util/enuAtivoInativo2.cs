namespace Repositorio.Util
{
    /// <summary>
    /// Situação ativo (1) / inativo (2).
    /// </summary>
    public enum enuAtivoInativo2
    {
        /// <summary>
        /// Only 2 is named here, and the default value 0 is not a member.
        /// </summary>
        Inativo = 2
    }
}
