using System.Collections.Generic;

namespace Repositorio.Entidades.SolreZo.IntegracaoEvneRa.Veiculo
{
    public class JsonRetornoEnvioVeiculo
    {
        public List<object> erros { get; set; }
    }
}
