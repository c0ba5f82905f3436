/*
 * Tells whether authentication is OAuth2 and carries the token to use with it.
 */
namespace Repositorio.Entidades.TaltaRix.Exportacao
{
    public class retValidaAutenticacaoOauth2
    {
        public bool EhOauth2 { get; set; }
        public string Token { get; set; }
    }
}
