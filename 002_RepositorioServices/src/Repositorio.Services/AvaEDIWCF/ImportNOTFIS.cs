namespace Repositorio.Services.AvaEDIWCF
{
    public class ImportNOTFIS
    {
        public ImportNOTFIS()
        {
        }

        public ImportNOTFIS(Repositorio.Services.Maintenance.LogIncluir pLog)
        {
        }
    }
}
