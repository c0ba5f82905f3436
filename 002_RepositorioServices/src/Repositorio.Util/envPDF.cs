namespace Repositorio.Util
{
    /// <summary>
    /// PDF a mesclar, na ordem da sequência.
    /// </summary>
    public class envPDF
    {
        public envPDF(int pSequencia, byte[] pConteudo)
        {
            sequencia = pSequencia;
            conteudo = pConteudo;
        }

        public int sequencia { get; set; }
        public byte[] conteudo { get; set; }
    }
}
