/*
 * Result of a web service call: the request and reply payloads as text, an error flag and a
 * message.
 */
namespace Repositorio.Entidades.SolreZo.AvaImportacao.ImportacaoPreFatura.Belnenor.Conexao
{
    public class RetConsumoWS
    {
        public string arquivoEnvio { get; set; }
        public string arquivoRetorno { get; set; }
        public bool erro { get; set; }
        public string mensagem { get; set; }
    }
}
