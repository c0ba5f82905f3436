/*
 * Web service result: an error flag, a message and the returned XML text.
 */
namespace Repositorio.Entidades.SolreZo.Exportacao.AconKN
{
    public class RetornoWs
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
        public string xml { get; set; }
    }
}
