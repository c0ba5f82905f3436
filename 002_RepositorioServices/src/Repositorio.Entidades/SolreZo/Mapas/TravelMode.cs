namespace Repositorio.Entidades.SolreZo.Mapas
{
    public class TravelMode
    {
        public static string Driving { get; set; }
    }
}
