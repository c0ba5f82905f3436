/*
 * Distance and travel time between points, with an erro text for a failed calculation.
 */
namespace Repositorio.Entidades.SolreZo.Mapas
{
    public class MapaDistanciaTempo
    {
        /// <summary>
        /// Quilômetros.
        /// </summary>
        public double distancia { get; set; }

        /// <summary>
        /// Segundos.
        /// </summary>
        public int tempo { get; set; }
        public string erro { get; set; }
    }
}
