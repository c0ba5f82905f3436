/*
 * Document kinds: service invoice 0, Conhecimento 1, Recibo 2.
 */
namespace Repositorio.Services.ServicosWindows.Security.Classes
{
    public enum TipoDocumento
    {
        NotaFiscalServico = 0,
        Conhecimento = 1,
        Recibo = 2
    }
}
