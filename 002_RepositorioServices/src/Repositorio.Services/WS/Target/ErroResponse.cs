namespace Repositorio.Services.WS.Target
{
    public class ErroResponse
    {
        public string MensagemErro { get; set; }
    }
}
