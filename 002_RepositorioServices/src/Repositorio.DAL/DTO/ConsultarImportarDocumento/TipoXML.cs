namespace Repositorio.DAL.DTO.ConsultarImportarDocumento
{
    public enum TipoXML
    {
        Autorizacao = 0,
        Cancelamento = 1
    }
}
