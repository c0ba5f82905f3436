/*
 * Reply from the financial web service, carrying an error flag and a message.
 */
namespace Repositorio.Entidades.SolreZo.ApiFinanceiro
{
    public class retornoWsFinanceiro
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
    }
}
