namespace Services.WS.NFSe
{
    public enum SituacaoProcessamento
    {
        Item2 = 0,
        Item0 = 1
    }
}
