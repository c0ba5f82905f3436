namespace Repositorio.Entidades.SolreZo.Mapas
{
    public class GoogleMapsApi
    {
    }
}
