namespace Repositorio.Entidades.SolreZo.Mapas
{
    public class PontoRoteirizacaoTrajeto
    {
        public int ordem { get; set; }
        public string origem { get; set; }
        public double latitude { get; set; }
        public double longitude { get; set; }
    }
}
