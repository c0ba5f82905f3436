/*
 * Links a card number, held as a non-nullable long, to a person's document at Extratta, sent with
 * the usual credentials.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.Extratta
{
    public class envVincularCartao
    {
        public string CNPJAplicacao { get; set; }
        public string token { get; set; }
        public string CNPJEmpresa { get; set; }
        public long numeroCartao { get; set; }
        public string documento { get; set; }
    }
}
