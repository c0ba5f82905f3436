/*
 * One vertex of an electronic fence, as latitude and longitude.
 */
namespace Repositorio.Entidades.SolreZo.Mapas
{
    public class PontoCercaEletronica
    {
        public double latitude { get; set; }
        public double longitude { get; set; }
    }
}
