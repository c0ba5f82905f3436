namespace Repositorio.Services.AvaImportaNotaFiscalSimples
{
    /// <summary>
    /// Importação de notas fiscais simples (e de serviço municipal) de uma programação de EDI: a mesma carga pelo leiaute
    /// da ImportNOTFIS, com as tabelas notafiscalsimples_* do leiaute.
    /// </summary>
    public class AvaImportaNotaFiscalSimples : AvaEDIWCF.ImportNOTFIS
    {
        public AvaImportaNotaFiscalSimples(Repositorio.Services.Maintenance.LogIncluir pLog)
            : base(pLog)
        {
        }
    }
}
