namespace Repositorio.Util
{
    public enum enuAtivoInativo2
    {
        Inativo = 0
    }
}
