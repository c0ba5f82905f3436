namespace Repositorio.Services.Maintenance.Queue
{
    public enum enuTipoDocumento
    {
        Fatura = 0
    }
}
