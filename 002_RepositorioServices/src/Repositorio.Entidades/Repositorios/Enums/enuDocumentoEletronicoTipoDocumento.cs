namespace Repositorio.Entidades.Repositorios.Enums
{
    public enum enuDocumentoEletronicoTipoDocumento
    {
        nfce = 0,
        eventocce = 1
    }
}
