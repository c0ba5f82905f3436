/*
 * Request body wrapping one pickup order under coleta.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoEvneRa.Coleta
{
    public class JsonEnvioColeta
    {
        public ColetaJson coleta { get; set; }
    }
}
