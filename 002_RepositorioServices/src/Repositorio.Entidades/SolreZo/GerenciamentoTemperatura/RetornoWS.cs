/*
 * Minimal result: an error flag and its message.
 */
namespace Repositorio.Entidades.SolreZo.GerenciamentoTemperatura
{
    public class RetornoWS
    {
        public bool Erro { get; set; }
        public string Mensagem { get; set; }
    }
}
