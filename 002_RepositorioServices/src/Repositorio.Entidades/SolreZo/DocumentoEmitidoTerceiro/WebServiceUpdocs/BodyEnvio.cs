/*
 * Request body that wraps a dataConsulta under the key data.
 */
namespace Repositorio.Entidades.SolreZo.DocumentoEmitidoTerceiro.WebServiceUpdocs
{
    public class BodyEnvio
    {
        public dataConsulta data { get; set; }
    }
}
