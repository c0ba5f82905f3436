/*
 * Minimal result: an error flag and its message.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoAbastecimento
{
    public class RetornoWS
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
    }
}
