namespace Repositorio.Util
{
    /// <summary>
    /// Situação do arquivo de uma exportação (exportacaoarquivo_arquivobinario.situacao): 1 = aguardando envio.
    /// </summary>
    public enum enuSituacao_exportacaoarquivo_arquivobinario
    {
        Novo = 1
    }
}
