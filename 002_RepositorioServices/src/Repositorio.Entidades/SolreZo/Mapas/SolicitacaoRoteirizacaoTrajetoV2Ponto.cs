/*
 * Point for a V2 routing request: the caller's sequence number plus latitude and longitude.
 */
namespace Repositorio.Entidades.SolreZo.Mapas
{
    public class SolicitacaoRoteirizacaoTrajetoV2Ponto
    {
        public int sequenciapercurso { get; set; }
        public double latitude { get; set; }
        public double longitude { get; set; }
    }
}
