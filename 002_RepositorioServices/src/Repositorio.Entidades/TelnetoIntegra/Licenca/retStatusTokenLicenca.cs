/*
 * License token status reply: an error flag with its message, and whether access is authorized.
 */
namespace Repositorio.Entidades.TelnetoIntegra.Licenca
{
    public class retStatusTokenLicenca
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
        public bool autorizado { get; set; }
    }
}
