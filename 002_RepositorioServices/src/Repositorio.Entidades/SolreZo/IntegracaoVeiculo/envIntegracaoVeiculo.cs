/*
 * Vehicle integration request for a grupo and empresa pair, identifying the vehicle by plate,
 * renavam, database and state.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoVeiculo
{
    public class envIntegracaoVeiculo
    {
        public int grupo { get; set; }
        public int empresa { get; set; }
        public string placa { get; set; }
        public string renavam { get; set; }
        public string database { get; set; }
        public string uf { get; set; }
    }
}
