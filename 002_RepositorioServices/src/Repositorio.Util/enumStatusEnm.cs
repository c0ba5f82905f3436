namespace Repositorio.Util
{
    public enum enumStatusEnm
    {
        Iniciado = 0,
        Concluido = 1
    }
}
