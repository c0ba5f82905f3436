namespace Services.WS.Smartec
{
    public class retIntegracaoVeiculo
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
        public int IdErro { get; set; }
    }
}
