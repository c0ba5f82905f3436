/*
 * OAuth 2 token reply fields. expires_in is nullable, so an absent value stays null instead of 0.
 */
namespace Repositorio.Entidades.SolreZo.Exportacao
{
    public class retJSONOAuth2
    {
        public string access_token { get; set; }
        public string token_type { get; set; }
        public int? expires_in { get; set; }
    }
}
