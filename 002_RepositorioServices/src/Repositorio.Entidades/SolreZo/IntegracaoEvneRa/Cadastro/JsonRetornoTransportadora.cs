/*
 * Reply to a carrier registration, carrying only a list of errors.
 */
using System.Collections.Generic;

namespace Repositorio.Entidades.SolreZo.IntegracaoEvneRa.Cadastro
{
    public class JsonRetornoTransportadora
    {
        public List<TagErro> erros { get; set; }
    }
}
