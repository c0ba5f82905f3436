namespace Services.WS.BelnenorPreFatura
{
    public class DT_RecebePreFaturaDados
    {
        public string itens { get; set; }
        public string mensagem { get; set; }
    }
}
