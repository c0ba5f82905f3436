namespace Repositorio.Entidades
{
    /// <summary>
    /// Tabelas a que um arquivo digital se refere (arquivodigital.nometabela).
    /// </summary>
    public static class enuTabelasArquivoDigital
    {
        /// <summary>
        /// Must equal the stored nometabela text exactly, case included.
        /// </summary>
        public const string ediautomatico_log = "ediautomatico_log";
    }
}
