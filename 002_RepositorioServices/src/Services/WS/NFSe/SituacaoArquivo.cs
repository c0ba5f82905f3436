namespace Services.WS.NFSe
{
    public enum SituacaoArquivo
    {
        Item2 = 0,
        OK = 1
    }
}
