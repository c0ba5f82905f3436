/*
 * Payer data for a boleto registration request. tipoInscricao and cep are nullable, so they can be
 * left unset, while an unset numeroInscricao reads as 0.
 */
namespace Repositorio.Entidades.SolreZo.ApiFinanceiro
{
    public class RequisicaoRegistroBoletosPagador
    {
        public int? tipoInscricao { get; set; }
        public long numeroInscricao { get; set; }
        public string nome { get; set; }
        public string endereco { get; set; }
        public long? cep { get; set; }
        public string cidade { get; set; }
        public string bairro { get; set; }
        public string uf { get; set; }
        public string telefone { get; set; }
    }
}
