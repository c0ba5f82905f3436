/*
 * Request body wrapping the driver registrations under motoristas.
 */
using System.Collections.Generic;

namespace Repositorio.Entidades.SolreZo.IntegracaoEvneRa.Cadastro
{
    public class JsonEnvioMotorista
    {
        public List<TagMotorista> motoristas { get; set; }
    }
}
