/*
 * Reply from the association web service: error flag, message, and whether the integration took
 * place.
 */
namespace Repositorio.Entidades.SolreZo.ApiDocumento
{
    public class RetornoWSAssociacao
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
        public bool integrou { get; set; }
    }
}
