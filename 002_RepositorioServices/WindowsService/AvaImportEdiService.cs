namespace Repositorio.Services.WindowsService
{
    /// <summary>
    /// Serviço AvaImportEdi (serviço 18): importa os arquivos de EDI das programações ativas (de pastas ou FTP) pelo leiaute
    /// da sua importação EDI e processa os arquivos importados.
    /// </summary>
    public class AvaImportEdiService : ServicoBase
    {
        private AvaImportEdi.AvaImportEdi avaImportEdi;

        public AvaImportEdiService()
            : base("AvaImportEdi")
        {
        }

        protected override int Executar()
        {
            // Criado no primeiro turno: a classe lê os seus parâmetros do banco ao ser criada
            avaImportEdi = avaImportEdi ?? new AvaImportEdi.AvaImportEdi();
            avaImportEdi.executaAgendamentos();
            avaImportEdi.executaProcessamento();
            return avaImportEdi.ParametroSistema.TempoPadraoProcessamento;
        }
    }
}
