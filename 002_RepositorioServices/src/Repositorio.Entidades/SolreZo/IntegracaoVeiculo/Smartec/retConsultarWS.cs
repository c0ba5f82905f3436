/*
 * Query result with an error flag and message, the request and response JSON, and an iderro
 * string.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoVeiculo.Smartec
{
    public class retConsultarWS
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
        public string jsonenvio { get; set; }
        public string jsonretorno { get; set; }
        public string iderro { get; set; }
    }
}
