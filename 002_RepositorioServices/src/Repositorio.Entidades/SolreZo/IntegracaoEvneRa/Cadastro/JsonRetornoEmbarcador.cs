/*
 * Reply to a shipper registration, carrying only a list of errors.
 */
using System.Collections.Generic;

namespace Repositorio.Entidades.SolreZo.IntegracaoEvneRa.Cadastro
{
    public class JsonRetornoEmbarcador
    {
        public List<TagErro> erros { get; set; }
    }
}
