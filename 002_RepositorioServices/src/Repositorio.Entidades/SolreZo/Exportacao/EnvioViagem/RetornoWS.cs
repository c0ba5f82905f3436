/*
 * Minimal web service result: an error flag and its message.
 */
namespace Repositorio.Entidades.SolreZo.Exportacao.EnvioViagem
{
    public class RetornoWS
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
    }
}
