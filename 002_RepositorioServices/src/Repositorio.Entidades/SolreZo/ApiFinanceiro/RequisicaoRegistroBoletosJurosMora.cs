/*
 * Late-interest settings of a boleto registration: type, fixed value and percentage.
 */
namespace Repositorio.Entidades.SolreZo.ApiFinanceiro
{
    public class RequisicaoRegistroBoletosJurosMora
    {
        public int tipo { get; set; }
        public float valor { get; set; }
        public float porcentagem { get; set; }
    }
}
