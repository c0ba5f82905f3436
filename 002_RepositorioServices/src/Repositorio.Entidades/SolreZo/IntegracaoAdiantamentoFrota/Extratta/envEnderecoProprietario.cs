/*
 * Owner address with parent names, plus BACEN country and IBGE state and city codes that stay null
 * when unset.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.Extratta
{
    public class envEnderecoProprietario
    {
        public string CEP { get; set; }
        public string endereco { get; set; }
        public string complemento { get; set; }
        public string bairro { get; set; }
        public string nomeMae { get; set; }
        public string nomePai { get; set; }
        public long? BACENPais { get; set; }
        public int? IBGEEstado { get; set; }
        public int? IBGECidade { get; set; }
    }
}
