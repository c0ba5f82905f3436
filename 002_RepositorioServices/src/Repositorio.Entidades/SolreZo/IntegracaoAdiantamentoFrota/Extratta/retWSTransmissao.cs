/*
 * Result of one web-service call, keeping the sent and received JSON alongside a message and
 * separate Erro and Sucesso flags that can both be false.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.Extratta
{
    public class retWSTransmissao
    {
        public bool Erro { get; set; }
        public string JsonEnvio { get; set; }
        public string Mensagem { get; set; }
        public bool Sucesso { get; set; }
        public string JsonRetorno { get; set; }
    }
}
