/*
 * Final beneficiary of a boleto registration: inscription type and number, and the name.
 */
namespace Repositorio.Entidades.SolreZo.ApiFinanceiro
{
    public class RequisicaoRegistroBoletosBeneficiarioFinal
    {
        public int tipoInscricao { get; set; }
        public long numeroInscricao { get; set; }
        public string nome { get; set; }
    }
}
