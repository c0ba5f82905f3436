/*
 * Reply to a pickup order, carrying only a list of errors.
 */
using System.Collections.Generic;

namespace Repositorio.Entidades.SolreZo.IntegracaoEvneRa.Coleta
{
    public class JsonRetornoEnvioColeta
    {
        public List<TagErro> erros { get; set; }
    }
}
