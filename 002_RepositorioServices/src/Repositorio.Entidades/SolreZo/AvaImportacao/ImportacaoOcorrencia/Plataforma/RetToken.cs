/*
 * Token response: token_detail typed as object, plus the msg and verify text.
 */
namespace Repositorio.Entidades.SolreZo.AvaImportacao.ImportacaoOcorrencia.Plataforma
{
    public class RetToken
    {
        public object token_detail { get; set; }
        public string msg { get; set; }
        public string verify { get; set; }
    }
}
