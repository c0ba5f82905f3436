namespace Repositorio.Util
{
    public class envPDF
    {
        public envPDF()
        {
        }

        public envPDF(object pSequenciaPDF, object pConteudoarquivo)
        {
        }
    }
}
