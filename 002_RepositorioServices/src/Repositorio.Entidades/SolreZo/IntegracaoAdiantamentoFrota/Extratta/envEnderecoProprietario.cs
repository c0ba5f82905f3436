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
        public string BACENPais { get; set; }
        public string IBGEEstado { get; set; }
        public string IBGECidade { get; set; }
    }
}
