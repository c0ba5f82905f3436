namespace Repositorio.Services.WS.Unidocs.ConsultaDownloadMDFe
{
    public class respostaDownload
    {
        public int statusArquivoCompactado { get; set; }
        public string conteudoArquivo { get; set; }
        public int codigo { get; set; }
        public string mensagem { get; set; }
    }
}
