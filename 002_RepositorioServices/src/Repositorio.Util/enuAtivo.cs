namespace Repositorio.Util
{
    public enum enuAtivo
    {
        ativo = 0
    }
}
