namespace Services.WS.DMSe
{
    public class RetornoWSDMSe
    {
        public string SituacaoLoteDmse { get; set; }
        public string Mensagem { get; set; }
    }
}
