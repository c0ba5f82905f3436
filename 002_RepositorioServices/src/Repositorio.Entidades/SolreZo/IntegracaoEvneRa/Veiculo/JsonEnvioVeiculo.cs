/*
 * Request body holding a list of vehicles, each a plate with a carrier CNPJ.
 */
using System.Collections.Generic;

namespace Repositorio.Entidades.SolreZo.IntegracaoEvneRa.Veiculo
{
    public class JsonEnvioVeiculo
    {
        public List<TagVeiculo> veiculos { get; set; }
    }
}
