/*
 * Query request for a vehicle by renavam, with database, tipo and token strings also sent.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoVeiculo.Smartec
{
    public class envConsultaVeiculo
    {
        public string renavam { get; set; }
        public string database { get; set; }
        public string tipo { get; set; }
        public string token { get; set; }
    }
}
