namespace Services.WS.PEF
{
    public enum SituacaoEnvio
    {
        Item2 = 0,
        SOk = 1
    }
}
