/*
 * Result of validating the EDIWS URL: error flag, message, the validation URL and the EDIWS
 * version.
 */
namespace Repositorio.Entidades.SolreZo.Interno
{
    public class retValidarUrlEDIWSServico
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
        public string urlvalidacaows { get; set; }
        public string versaoediws { get; set; }
    }
}
