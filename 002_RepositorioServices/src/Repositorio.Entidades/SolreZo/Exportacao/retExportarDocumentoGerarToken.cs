/*
 * Result of token generation: an error flag and message, the token, its type, and creation and
 * expiry dates as text.
 */
namespace Repositorio.Entidades.SolreZo.Exportacao
{
    public class retExportarDocumentoGerarToken
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
        public string token { get; set; }
        public string tipo { get; set; }
        public string dtGerador { get; set; }
        public string dtValidade { get; set; }
    }
}
