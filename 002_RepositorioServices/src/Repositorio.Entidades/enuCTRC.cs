namespace Repositorio.Entidades
{
    public enum enuCTRC
    {
        Manifesto = 0,
        Afretamento = 1
    }
}
