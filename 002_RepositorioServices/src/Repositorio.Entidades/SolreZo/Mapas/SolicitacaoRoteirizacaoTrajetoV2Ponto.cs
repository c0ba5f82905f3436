namespace Repositorio.Entidades.SolreZo.Mapas
{
    public class SolicitacaoRoteirizacaoTrajetoV2Ponto
    {
        public string sequenciapercurso { get; set; }
        public string latitude { get; set; }
        public string longitude { get; set; }
    }
}
