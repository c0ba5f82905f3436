namespace Repositorio.Services.WS.Unidocs.Autenticacao
{
    public class respostaAutenticacao
    {
        public int codigo { get; set; }
        public object mensagem { get; set; }
        public string idSessao { get; set; }
    }
}
