/*
 * Request to register a customer: application and company CNPJ with a token, identity and tax
 * data, contacts, an address with BACEN and IBGE codes, a location, and confirmation and print
 * options.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.Extratta
{
    public class envIntegrarCliente
    {
        public string CNPJAplicacao { get; set; }
        public string token { get; set; }
        public string CNPJEmpresa { get; set; }
        public string cnpjcpf { get; set; }
        public long? idCliente { get; set; }
        /// <summary>
        /// A plain int with no enum here; it is 0 when not set.
        /// </summary>
        public int tipoPessoa { get; set; }
        public string razaoSocial { get; set; }
        public string nomeFantasia { get; set; }
        public string RG { get; set; }
        public string orgaoExpedidorRG { get; set; }
        public string IE { get; set; }
        public string email { get; set; }
        /// <summary>
        /// celular is a long, so a leading zero or formatting characters cannot be kept.
        /// </summary>
        public long? celular { get; set; }
        public long? BACENPais { get; set; }
        public int? IBGEEstado { get; set; }
        public int? IBGECidade { get; set; }
        public string CEP { get; set; }
        public string bairro { get; set; }
        public string endereco { get; set; }
        public long? numero { get; set; }
        public string complemento { get; set; }
        /// <summary>
        /// Latitude and longitude are nullable decimals, while raioLocalizacao is text.
        /// </summary>
        public decimal? latitude { get; set; }
        public decimal? longitude { get; set; }
        public string raioLocalizacao { get; set; }
        /// <summary>
        /// These five booleans are false when not set.
        /// </summary>
        public bool obrigarCPFReceber { get; set; }
        public bool permitirAlterarData { get; set; }
        public bool enviarSMSConfirmacao { get; set; }
        public bool enviarEmailConfirmacao { get; set; }
        public bool autenticarCodigoBarraNF { get; set; }
        public string modeloImpressao { get; set; }
    }
}
