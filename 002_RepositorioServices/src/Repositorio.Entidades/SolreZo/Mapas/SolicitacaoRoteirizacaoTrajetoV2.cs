using System.Collections.Generic;

namespace Repositorio.Entidades.SolreZo.Mapas
{
    public class SolicitacaoRoteirizacaoTrajetoV2
    {
        public SolicitacaoRoteirizacaoTrajetoV2Ponto origem { get; set; }
        public bool retornarpontosorientacao { get; set; }

        /// <summary>
        /// Sem destino, o ponto mais distante da origem fica como destino.
        /// </summary>
        public SolicitacaoRoteirizacaoTrajetoV2Ponto destino { get; set; }

        public List<SolicitacaoRoteirizacaoTrajetoV2Ponto> pontos { get; set; }
    }
}
