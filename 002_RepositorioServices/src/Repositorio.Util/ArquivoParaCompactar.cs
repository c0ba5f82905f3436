namespace Repositorio.Util
{
    public class ArquivoParaCompactar
    {
        public ArquivoParaCompactar()
        {
        }

        public ArquivoParaCompactar(string pNomeArquivo, object pConteudoarquivoMerge)
        {
        }

        public string nome { get; set; }
    }
}
