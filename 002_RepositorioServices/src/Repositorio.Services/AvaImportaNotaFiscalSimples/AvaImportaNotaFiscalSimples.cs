namespace Repositorio.Services.AvaImportaNotaFiscalSimples
{
    public class AvaImportaNotaFiscalSimples
    {
        public AvaImportaNotaFiscalSimples()
        {
        }

        public AvaImportaNotaFiscalSimples(Repositorio.Services.Maintenance.LogIncluir pLog)
        {
        }
    }
}
