namespace Repositorio.Services.Maintenance
{
    public class Enums
    {
        public enum enuRotinaEmissaoAutomatica
        {
            GerarConhecimento = 1,
            GerarNotaFiscalServiço = 2,
            GerarRedespachoRecebido = 3,
            GerarManifesto = 4,
            GerarRedespachoContratado = 5,
            GerarProgramaCaoEmbarque = 6,
            GerarTransporte = 7,
            GerarAfretamento = 8,
            GerarPagamentoEletronico = 9,
            GerarManifestoEletronico = 10,
            GerarGerenciamentoRisco = 11,
            TrocarNumeroDefinitivo = 12,
            Transmitir = 13,
            GerarMic = 14,
            GerarRecibo = 15,
            GerarGerenciamentoTemperatura = 16
        }

        public enum enuTipoLog
        {
            Debug = 1,
            Error = 2,
            Warning = 3,
            SQL = 4,

            // Outros nomes usados pelas rotinas para os mesmos tipos
            Erro = Error, erro = Error, ERRO = Error, error = Error, ERROR = Error, ErroTratado = Error, Critico = Error, ExceptionController = Error,
            Alerta = Warning, Aviso = Warning, aviso = Warning, AVISO = Warning, ATENCAO = Warning,
            Info = Debug, Information = Debug, information = Debug, Informacao = Debug, informacao = Debug, debug = Debug,
            Trace = Debug, Starter = Debug, Log = Debug, NaoCategorizado = Debug, DocumentoAutomatico = Debug,
            Sql = SQL
        }

        public enum enuCodigoServico
        {
            MDService = 1,
            CleanService = 2,
            AverbacaoService = 3,
            APDAService = 4,
            IDEEService = 5,
            ElteDor4Service = 6,
            EDIWS = 7,
            Ava_XMLDISTRIBUICAOService = 8,
            Pelvivio_XMLDISTRIBUICAOService = Ava_XMLDISTRIBUICAOService,
            ServicoProcessarNotaFiscalServico = 9,
            FensaBex = 10,
            AvaMobile = 11,
            AvaNotaFiscalSimples = 12,
            AvaCont = 13,
            ZaldeTor = 14,
            AvaProcessarNumeracao = 15,
            AvaOmnilink_IAS = 16,
            AvaImportaNotaFiscalSImples = 17,
            AvaImportaNotaFiscalSimples = AvaImportaNotaFiscalSImples,
            AvaImportEdi = 18,
            DravoDor = 19,
            AvaProc = 20,
            AvaWebRPT = 21,
            WebRPT = AvaWebRPT,
            AvaImpressao = 22,
            AvaTracert = 23,
            MelbeLixAutomatico = 24,
            AvaImportacao = 25,
            AvaExportacao = 27,
            KnLogin = 28,
            AvaExportacaoDocumento = 29,
            AvaRastreamento = 30,
            AvaIntegracao = 32,
            SolreZo = 33,
            TaltaRix = 35,
            AvaTools = 36
        }

        public enum enuFormatoCampo
        {
            Varchar = 1,
            Integer = 2,
            Boolean = 3,
            Numeric = 4,
            DateTime = 5,
            BigInt = 6
        }

        public enum enumFormatoPermissaoUsuario
        {
            Administrador = 2
        }

        /// <summary>
        /// Tipo da importação de uma programação de EDI (ediprogramacao.tipoimportacao).
        /// </summary>
        public enum enuTipodeImportacao
        {
            NotFis = 1,
            NFSimples = 2,
            NFSimplesISS = 3
        }
    }
}
