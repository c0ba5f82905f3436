/*
 * Geographic point in latitude and longitude, optionally tagged with a route sequence and a
 * distance to a reference point.
 */
namespace Repositorio.Entidades.SolreZo.Mapas
{
    public class Coordinates
    {
        public Coordinates(double pLatitude, double pLongitude)
        {
            latitude = pLatitude;
            longitude = pLongitude;
        }

        /// <summary>
        /// Overload for route points; the two-argument constructor leaves sequenciapercurso null,
        /// and both leave distanciapontoorigem at 0 until it is set.
        /// </summary>
        public Coordinates(int? pSequenciapercurso, double pLatitude, double pLongitude)
        {
            sequenciapercurso = pSequenciapercurso;
            latitude = pLatitude;
            longitude = pLongitude;
        }

        /// <summary>
        /// Distância (km) até o ponto de referência do cálculo.
        /// </summary>
        public double distanciapontoorigem { get; set; }
        public int? sequenciapercurso { get; set; }
        public double latitude { get; set; }
        public double longitude { get; set; }
    }
}
