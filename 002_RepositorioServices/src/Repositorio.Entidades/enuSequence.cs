namespace Repositorio.Entidades
{
    /// <summary>
    /// Tabelas cujo código vem de fnc_sequence.
    /// </summary>
    public static class enuSequence
    {
        /// <summary>
        /// Values are table names passed as text, and they must match those names exactly.
        /// </summary>
        public const string arquivodigital = "arquivodigital";
        public const string logemailenviado = "logemailenviado";
    }
}
