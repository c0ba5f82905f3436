/*
 * Token request body with the requester id and password.
 */
namespace Repositorio.Entidades.SolreZo.AvaImportacao.ImportacaoOcorrencia.Plataforma
{
    public class EnvToken
    {
        public long solicitante_id { get; set; }
        public string solicitante_senha { get; set; }
    }
}
