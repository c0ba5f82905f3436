namespace Repositorio.Entidades.Repositorios.Enums
{
    public enum enuAvailable
    {
        Yes = 0
    }
}
