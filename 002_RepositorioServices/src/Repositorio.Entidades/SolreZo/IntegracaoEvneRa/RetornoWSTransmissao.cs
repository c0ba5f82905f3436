/*
 * Result of a web service transmission, with error and success flags, a message, and the sent and
 * returned JSON texts.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoEvneRa
{
    public class RetornoWSTransmissao
    {
        public bool Erro { get; set; }
        public string Mensagem { get; set; }
        public string JsonEnvio { get; set; }
        public string JsonRetorno { get; set; }
        public bool Sucesso { get; set; }
    }
}
