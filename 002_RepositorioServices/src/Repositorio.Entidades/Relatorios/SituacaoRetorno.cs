namespace Repositorio.Entidades.Relatorios
{
    public enum SituacaoRetorno
    {
        Erro = 0
    }
}
