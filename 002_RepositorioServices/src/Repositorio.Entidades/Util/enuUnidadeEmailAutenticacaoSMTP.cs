namespace Repositorio.Entidades.Util
{
    /// <summary>
    /// Autenticação SMTP da conta de e-mail da unidade (unidade.autenticacaosmtp): 1 = autenticar antes de enviar.
    /// </summary>
    public enum enuUnidadeEmailAutenticacaoSMTP
    {
        /// <summary>
        /// Any other stored value has no named member in this enum.
        /// </summary>
        AutenticarAntesEnviar = 1
    }
}
