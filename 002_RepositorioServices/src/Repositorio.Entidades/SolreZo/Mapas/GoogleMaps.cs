namespace Repositorio.Entidades.SolreZo.Mapas
{
    public class GoogleMaps
    {
        public static string Directions { get; set; }
    }
}
