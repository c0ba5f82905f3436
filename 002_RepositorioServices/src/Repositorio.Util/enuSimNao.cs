namespace Repositorio.Util
{
    public enum enuSimNao
    {
        Nao = 0,
        Sim = 1
    }
}
