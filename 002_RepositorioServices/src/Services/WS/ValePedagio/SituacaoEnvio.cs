namespace Services.WS.ValePedagio
{
    public enum SituacaoEnvio
    {
        Item2 = 0
    }
}
