namespace Repositorio.Util
{
    /// <summary>
    /// Arquivo (nome com as pastas, separadas por \) e conteúdo a incluir num arquivo compactado.
    /// </summary>
    public class ArquivoParaCompactar
    {
        public ArquivoParaCompactar(string pNome, byte[] pConteudo)
        {
            nome = pNome;
            conteudo = pConteudo;
        }

        public string nome { get; set; }
        public byte[] conteudo { get; set; }
    }
}
