/*
 * Request body wrapping the carrier registrations under transportadoras.
 */
using System.Collections.Generic;

namespace Repositorio.Entidades.SolreZo.IntegracaoEvneRa.Cadastro
{
    public class JsonEnvioTransportadora
    {
        public List<TagTransportadora> transportadoras { get; set; }
    }
}
