/*
 * Fine on a boleto registration: type, date as text, a percentage and a whole-number value.
 */
namespace Repositorio.Entidades.SolreZo.ApiFinanceiro
{
    public class RequisicaoRegistroBoletosMulta
    {
        public int tipo { get; set; }
        public string data { get; set; }
        public float porcentagem { get; set; }
        public int valor { get; set; }
    }
}
