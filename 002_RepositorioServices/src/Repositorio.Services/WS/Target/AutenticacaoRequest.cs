namespace Repositorio.Services.WS.Target
{
    public class AutenticacaoRequest
    {
        public string Usuario { get; set; }
        public string Senha { get; set; }
    }
}
