/*
 * Input for getting an access token: token URL, client id and secret, scope, and numeric type and
 * grant type codes.
 */
namespace Repositorio.Entidades.SolreZo.Exportacao
{
    public class envExportarDocumentoGerarToken
    {
        public int tipo { get; set; }
        public string access_token_url { get; set; }
        public int grant_type { get; set; }
        public string client_id { get; set; }
        public string cliente_secret { get; set; }
        public string scope { get; set; }
    }
}
