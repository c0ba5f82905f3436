/*
 * Distance calculation result for a grupo and empresa pair, with distance, time, order, sequence,
 * the trajeto text and an erro message.
 */
namespace Repositorio.Entidades.SolreZo.Mapas
{
    public class RetornoCalculaDistanciaPontos
    {
        public int grupo { get; set; }
        public int empresa { get; set; }
        public double distancia { get; set; }
        public int ordem { get; set; }
        public int sequencia { get; set; }
        public int tempo { get; set; }
        public string trajeto { get; set; }
        public string erro { get; set; }
    }
}
