/*
 * Owner contact: email, phone and mobile, all as text.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.Extratta
{
    public class envContatoProprietario
    {
        public string email { get; set; }
        public string telefone { get; set; }
        public string celular { get; set; }
    }
}
