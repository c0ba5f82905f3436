using System.Collections.Generic;

namespace Repositorio.Entidades.SolreZo.IntegracaoEvneRa.Coleta
{
    public class JsonRetornoEnvioColeta
    {
        public List<object> erros { get; set; }
    }
}
