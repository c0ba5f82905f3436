namespace Repositorio.Util
{
    /// <summary>
    /// PDF a mesclar, na ordem da sequência.
    /// </summary>
    public class envPDF
    {
        public envPDF(long pSequencia, byte[] pConteudo)
        {
            sequencia = pSequencia;
            conteudo = pConteudo;
        }

        public long sequencia { get; set; }
        public byte[] conteudo { get; set; }
    }
}
