/*
 * Result of generating a download file: error flag and message.
 */
namespace Repositorio.Entidades.SolreZo.Arquivo
{
    public class RetGerarArquivoDownloadSAC
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
    }
}
