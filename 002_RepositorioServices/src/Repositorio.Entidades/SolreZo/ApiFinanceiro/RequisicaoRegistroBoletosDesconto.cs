/*
 * Discount on a boleto registration: type, expiry date as text, a fixed value and a percentage.
 */
namespace Repositorio.Entidades.SolreZo.ApiFinanceiro
{
    public class RequisicaoRegistroBoletosDesconto
    {
        public int tipo { get; set; }
        public string dataExpiracao { get; set; }
        public float valor { get; set; }
        public float porcentagem { get; set; }
    }
}
