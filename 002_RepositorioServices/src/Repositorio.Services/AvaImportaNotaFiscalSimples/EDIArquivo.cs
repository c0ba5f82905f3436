namespace Repositorio.Services.AvaImportaNotaFiscalSimples
{
    public class EDIArquivo
    {
    }
}
