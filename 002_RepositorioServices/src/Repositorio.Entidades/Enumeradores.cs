namespace Repositorio.Entidades
{
    public enum Enumeradores
    {
        enuTipoDocumento = 0,
        Manifesto = 1,
        TransporteSIGEFI = 2
    }
}
