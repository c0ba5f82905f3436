/*
 * Result of an occurrence import: error flag and message.
 */
namespace Repositorio.Entidades.SolreZo.AvaImportacao.ImportacaoOcorrencia
{
    public class RetornoWS
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
    }
}
