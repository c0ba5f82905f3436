using System.Collections.Generic;

namespace Repositorio.Entidades.SolreZo.Mapas
{
    public class SolicitacaoRoteirizacaoTrajetoV2
    {
        public string origem { get; set; }
        public bool retornarpontosorientacao { get; set; }
        public string destino { get; set; }
        public List<object> pontos { get; set; }
    }
}
