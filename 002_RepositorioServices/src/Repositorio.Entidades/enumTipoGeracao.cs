namespace Repositorio.Entidades
{
    public enum enumTipoGeracao
    {
        Normal = 0
    }
}
