namespace DrateVio.Helpers
{
    /// <summary>
    /// Extensões de texto.
    /// </summary>
    public static class hString
    {
        /// <summary>
        /// Completa o texto à esquerda com pCaractere até pTamanho.
        /// </summary>
        public static string LPad(this string pTexto, int pTamanho, char pCaractere)
        {
            return pTexto.PadLeft(pTamanho, pCaractere);
        }
    }
}
