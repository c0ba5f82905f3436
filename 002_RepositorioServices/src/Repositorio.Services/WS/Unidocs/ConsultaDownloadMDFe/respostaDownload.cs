/*
 * Reply of realizarDownloadArquivos: code, message, compressed-file status and the file content as
 * a string.
 */
namespace Repositorio.Services.WS.Unidocs.ConsultaDownloadMDFe
{
    public class respostaDownload
    {
        public int codigo { get; set; }
        public string mensagem { get; set; }
        public int statusArquivoCompactado { get; set; }
        public string conteudoArquivo { get; set; }
    }
}
