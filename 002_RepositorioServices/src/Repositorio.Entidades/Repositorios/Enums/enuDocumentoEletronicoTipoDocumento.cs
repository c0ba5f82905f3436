namespace Repositorio.Entidades.Repositorios.Enums
{
    /// <summary>
    /// Tipo de documento eletrônico transmitido direto à SEFAZ (nfce: o CT-e, tipo 6) e o lote de eventos (143).
    /// </summary>
    public enum enuDocumentoEletronicoTipoDocumento
    {
        nfce = 6,
        eventocce = 143
    }
}
