/*
 * Request body for an occurrence-event query: requester id and token, supplier id, the client
 * document or an optional client id, the credentials, and a filter.
 */
namespace Repositorio.Entidades.SolreZo.AvaImportacao.ImportacaoOcorrencia.Plataforma
{
    public class EnvOcorrenciaEvento
    {
        public long solicitante_id { get; set; }
        public string solicitante_token { get; set; }
        public int fornecedor_id { get; set; }
        public string cliente_documento { get; set; }
        public long? cliente_id { get; set; }
        public string usuario { get; set; }
        public string senha { get; set; }
        public Filtro filtro { get; set; }
    }
}
