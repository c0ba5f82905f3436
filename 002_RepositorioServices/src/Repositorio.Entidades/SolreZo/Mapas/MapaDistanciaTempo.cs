namespace Repositorio.Entidades.SolreZo.Mapas
{
    public class MapaDistanciaTempo
    {
        public object distancia { get; set; }
        public int tempo { get; set; }
        public object erro { get; set; }
    }
}
