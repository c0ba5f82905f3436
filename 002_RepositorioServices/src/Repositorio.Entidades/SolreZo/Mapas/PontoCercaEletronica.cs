namespace Repositorio.Entidades.SolreZo.Mapas
{
    public class PontoCercaEletronica
    {
        public string latitude { get; set; }
        public string longitude { get; set; }
    }
}
