namespace Repositorio.Entidades
{
    /// <summary>
    /// Tipo de geração do lote de exportação EDI.
    /// </summary>
    public enum enumTipoGeracao
    {
        /// <summary>
        /// Normal is 1, so the default value of zero matches no member.
        /// </summary>
        Normal = 1
    }
}
