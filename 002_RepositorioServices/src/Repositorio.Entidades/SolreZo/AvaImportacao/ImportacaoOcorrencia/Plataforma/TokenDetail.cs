/*
 * Access token with its expires_in lifetime held as a double.
 */
namespace Repositorio.Entidades.SolreZo.AvaImportacao.ImportacaoOcorrencia.Plataforma
{
    public class TokenDetail
    {
        public double expires_in { get; set; }
        public string access_token { get; set; }
    }
}
