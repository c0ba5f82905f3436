namespace Repositorio.Util
{
    public enum enuNao
    {
        Nao = 0
    }
}
