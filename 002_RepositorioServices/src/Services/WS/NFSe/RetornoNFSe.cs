namespace Services.WS.NFSe
{
    public class RetornoNFSe
    {
        public SituacaoProcessamento SituacaoProcessamento { get; set; }
        public string Mensagem { get; set; }
        public SituacaoArquivo SituacaoNFSe { get; set; }
    }
}
