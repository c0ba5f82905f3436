namespace Repositorio.Util
{
    public enum enumFilaCancelamentoSituacao
    {
        Aberto = 0
    }
}
