/*
 * Access token with its expires_in value held as an integer.
 */
namespace Repositorio.Entidades.SolreZo.AvaImportacao.IntegracaoMercadoLivre
{
    public class retToken
    {
        public string access_token { get; set; }
        public int expires_in { get; set; }
    }
}
