/*
 * Second discount on a boleto: expiry date as text, with the percentage and the value held as
 * integers.
 */
namespace Repositorio.Entidades.SolreZo.ApiFinanceiro
{
    public class RequisicaoRegistroBoletosSegundoDesconto
    {
        public string dataExpiracao { get; set; }
        public int porcentagem { get; set; }
        public int valor { get; set; }
    }
}
