namespace Services.WS.CotacaoEletronica
{
    public enum SituacaoEnvio
    {
        Item2 = 0
    }
}
