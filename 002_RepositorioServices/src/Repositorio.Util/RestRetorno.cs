/*
 * Result of a REST call: SituacaoRetorno outcome, description and response value text.
 */
namespace Repositorio.Util
{
    public class RestRetorno
    {
        public SituacaoRetorno situacao { get; set; }
        public string descricaoRetorno { get; set; }
        public string responseValue { get; set; }
    }
}
