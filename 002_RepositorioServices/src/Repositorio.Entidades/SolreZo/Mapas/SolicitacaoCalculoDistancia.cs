/*
 * Distance calculation request: one coordinate with the grupo, empresa and sequencia keys and the
 * trajeto text.
 */
namespace Repositorio.Entidades.SolreZo.Mapas
{
    public class SolicitacaoCalculoDistancia
    {
        public double latitude { get; set; }
        public double longitude { get; set; }
        public int grupo { get; set; }
        public int empresa { get; set; }
        public int sequencia { get; set; }
        public string trajeto { get; set; }
    }
}
