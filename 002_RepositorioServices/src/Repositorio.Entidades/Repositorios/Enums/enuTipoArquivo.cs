namespace Repositorio.Entidades.Repositorios.Enums
{
    public enum enuTipoArquivo
    {
        Principal = 0
    }
}
