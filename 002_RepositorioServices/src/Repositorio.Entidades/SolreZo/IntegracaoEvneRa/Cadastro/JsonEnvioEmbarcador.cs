/*
 * Request body wrapping the shipper registrations under embarcadores.
 */
using System.Collections.Generic;

namespace Repositorio.Entidades.SolreZo.IntegracaoEvneRa.Cadastro
{
    public class JsonEnvioEmbarcador
    {
        public List<TagEmbarcador> embarcadores { get; set; }
    }
}
