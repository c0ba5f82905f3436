namespace Services.WS.SolriRa
{
    /// <summary>
    /// Situação de envio que a gerenciadora de risco devolve quando recebeu a solicitação.
    /// </summary>
    public static class EnviadoSucesso
    {
        public const SituacaoEnvio Sim = SituacaoEnvio.Item1;
    }
}
