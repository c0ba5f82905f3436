namespace Repositorio.Entidades.Arquivo
{
    /// <summary>
    /// Situação de envio devolvida pelos web services do EDIWS (gerenciadora de risco).
    /// </summary>
    public static class enuSituacaoEnvioWS
    {
        public const global::Services.WS.SolriRa.SituacaoEnvio Sucesso = global::Services.WS.SolriRa.SituacaoEnvio.Item1;
    }
}
