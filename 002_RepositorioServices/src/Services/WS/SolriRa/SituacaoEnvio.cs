namespace Services.WS.SolriRa
{
    public enum SituacaoEnvio
    {
        Item2 = 0
    }
}
