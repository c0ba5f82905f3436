namespace Services.WS.ValePedagio
{
    /// <summary>
    /// Situação de envio que a integração de vale-pedágio devolve quando a administradora recusou.
    /// </summary>
    public static class enumSituacaoEnvio
    {
        public const SituacaoEnvio Erro = SituacaoEnvio.Item2;
    }
}
