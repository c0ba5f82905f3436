/*
 * Reply to a driver registration, carrying only a list of errors.
 */
using System.Collections.Generic;

namespace Repositorio.Entidades.SolreZo.IntegracaoEvneRa.Cadastro
{
    public class JsonRetornoMotorista
    {
        public List<TagErro> erros { get; set; }
    }
}
