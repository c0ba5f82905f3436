namespace Repositorio.Entidades
{
    /// <summary>
    /// Situação do envio do arquivo por e-mail ou FTP (ediautomatico_log.situacaoemail/situacaoftp; 0 pendente).
    /// </summary>
    public enum enuSituacaoEnvioArquivoECommerce
    {
        /// <summary>
        /// Pending is 0 and has no named member. Only 1 and 2 are named.
        /// </summary>
        Sucesso = 1,
        SemArquivoDigital = 2
    }
}
