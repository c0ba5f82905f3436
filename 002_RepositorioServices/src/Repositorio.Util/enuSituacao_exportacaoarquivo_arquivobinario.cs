namespace Repositorio.Util
{
    public enum enuSituacao_exportacaoarquivo_arquivobinario
    {
        Novo = 0
    }
}
