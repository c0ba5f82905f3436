/*
 * Reply of autenticar: a numeric code, a message and a session id.
 */
namespace Repositorio.Services.WS.Unidocs.Autenticacao
{
    public class respostaAutenticacao
    {
        public int codigo { get; set; }
        public string mensagem { get; set; }
        public string idSessao { get; set; }
    }
}
