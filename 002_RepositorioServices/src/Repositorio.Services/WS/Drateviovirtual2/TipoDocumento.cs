namespace Repositorio.Services.WS.Drateviovirtual2
{
    public enum TipoDocumento
    {
        Item6 = 0
    }
}
