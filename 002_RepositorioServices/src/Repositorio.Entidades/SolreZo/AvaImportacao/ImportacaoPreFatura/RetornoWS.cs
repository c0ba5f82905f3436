/*
 * Result of a pre-invoice import: error flag and message.
 */
namespace Repositorio.Entidades.SolreZo.AvaImportacao.ImportacaoPreFatura
{
    public class RetornoWS
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
    }
}
