namespace Repositorio.Entidades.SolreZo.Mapas
{
    public class PontoRoteirizacaoTrajeto
    {
        public int ordem { get; set; }
        public PontoRoteirizacaoTrajetoOrigem origem { get; set; }
        public double latitude { get; set; }
        public double longitude { get; set; }

        /// <summary>
        /// Origem da rota; com destino = true ela é o fim e a rota começa na primeira entrega.
        /// </summary>
        public class PontoRoteirizacaoTrajetoOrigem
        {
            public double latitude { get; set; }
            public double longitude { get; set; }
            public bool destino { get; set; }
        }
    }
}
