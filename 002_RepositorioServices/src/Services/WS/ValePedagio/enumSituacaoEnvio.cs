namespace Services.WS.ValePedagio
{
    public enum enumSituacaoEnvio
    {
        Erro = 0
    }
}
