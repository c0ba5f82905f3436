namespace Repositorio.Util
{
    /// <summary>
    /// Situação do arquivo de uma exportação: 1 = aguardando envio.
    /// </summary>
    public enum enuArquivoBinarioSituacao
    {
        Ativo = 1
    }
}
