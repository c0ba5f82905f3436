/*
 * Route planning result: an error flag and message, the origin, the ordered intermediate points
 * and the destination. Points and destination inherit latitude, longitude and sequenciapercurso
 * from the origin type, so any stop can be read through that base type; each adds a description,
 * distance and time from the previous stop and an optional list of driver guidance steps.
 */
using System.Collections.Generic;

namespace Repositorio.Entidades.SolreZo.Mapas
{
    public class RetornoRoteirizacaoTrajetoV2
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
        public List<RetornoRoteirizacaoTrajetoV2Ponto> pontos { get; set; }
        public RetornoRoteirizacaoTrajetoV2Origem origem { get; set; }
        public RetornoRoteirizacaoTrajetoV2Destino destino { get; set; }

        /// <summary>
        /// Base type for every stop; sequenciapercurso is the same field carried by
        /// SolicitacaoRoteirizacaoTrajetoV2Ponto in the request.
        /// </summary>
        public class RetornoRoteirizacaoTrajetoV2Origem
        {
            public int sequenciapercurso { get; set; }
            public double latitude { get; set; }
            public double longitude { get; set; }
        }

        /// <summary>
        /// Ponto na ordem do percurso, com a distância (metros) e o tempo (minutos) desde o ponto anterior.
        /// </summary>
        public class RetornoRoteirizacaoTrajetoV2Ponto : RetornoRoteirizacaoTrajetoV2Origem
        {
            public int ordem { get; set; }
            public string descricao { get; set; }
            public double distancia { get; set; }
            public double tempo { get; set; }
            public List<RetornoRoteirizacaoTrajetoV2PontoOrientacao> pontosorientacao { get; set; }
        }

        /// <summary>
        /// Mirrors the point type without ordem.
        /// </summary>
        public class RetornoRoteirizacaoTrajetoV2Destino : RetornoRoteirizacaoTrajetoV2Origem
        {
            public string descricao { get; set; }
            public double distancia { get; set; }
            public double tempo { get; set; }
            public List<RetornoRoteirizacaoTrajetoV2PontoOrientacao> pontosorientacao { get; set; }
        }

        /// <summary>
        /// Orientação ao motorista num passo do trecho.
        /// </summary>
        public class RetornoRoteirizacaoTrajetoV2PontoOrientacao
        {
            public int ordem { get; set; }
            public string orientacao { get; set; }
            public double latitude { get; set; }
            public double longitude { get; set; }
            public double distancia { get; set; }
            public double tempo { get; set; }
        }
    }
}
