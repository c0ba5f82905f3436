/*
 * Request to register a branch: application and company CNPJ with a token, branch identity,
 * address, contacts, BACEN and IBGE codes, and an optional position.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.Extratta
{
    public class envIntegrarFilial
    {
        public string CNPJAplicacao { get; set; }
        public string token { get; set; }
        public string CNPJEmpresa { get; set; }
        public string CNPJ { get; set; }
        public string razaoSocial { get; set; }
        public string nomeFantasia { get; set; }
        public string sigla { get; set; }
        public string CEP { get; set; }
        public string endereco { get; set; }
        /// <summary>
        /// A nullable long, so an address without a number sends null, and a number with letters
        /// cannot fit.
        /// </summary>
        public long? numero { get; set; }
        public string bairro { get; set; }
        public string telefone { get; set; }
        public string email { get; set; }
        public long? codigoBACENPais { get; set; }
        public int? codigoIbgeEstado { get; set; }
        public int? codigoIbgeCidade { get; set; }
        /// <summary>
        /// Nullable decimals, so a branch without known coordinates leaves both null.
        /// </summary>
        public decimal? latitude { get; set; }
        public decimal? longitude { get; set; }
    }
}
