using System.Collections.Generic;

namespace Repositorio.Entidades.SolreZo.Mapas
{
    public class RetornoRoteirizacaoTrajetoV2
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
        public List<object> pontos { get; set; }
        public string origem { get; set; }
        public string destino { get; set; }
    }
}
