/*
 * Query payload holding a single text field named data.
 */
namespace Repositorio.Entidades.SolreZo.DocumentoEmitidoTerceiro.WebServiceUpdocs
{
    public class dataConsulta
    {
        public string data { get; set; }
    }
}
