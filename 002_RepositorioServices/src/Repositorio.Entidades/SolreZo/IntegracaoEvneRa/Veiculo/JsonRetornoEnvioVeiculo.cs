/*
 * Response body for a vehicle send, holding a list of TagErro code and description entries.
 */
using System.Collections.Generic;

namespace Repositorio.Entidades.SolreZo.IntegracaoEvneRa.Veiculo
{
    public class JsonRetornoEnvioVeiculo
    {
        public List<TagErro> erros { get; set; }
    }
}
