namespace Repositorio.Services.Maintenance
{
    /// <summary>
    /// Services derive from this class so the nested enums can be used without qualification, as
    /// with enuFormatoCampo.Boolean inside FensaBex.
    /// </summary>
    public class Enums
    {
        /// <summary>
        /// Several names share one value, so parsing any alias gives the same routine number.
        /// ToString on that value returns only one of the names, and which one is not specified, so
        /// compare values, not names.
        /// </summary>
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
            GerarGerenciamentoTemperatura = 16,

            // Outros nomes usados pelas rotinas do FensaBex para as mesmas rotinas
            GerarCTe = GerarConhecimento, Processar = GerarConhecimento, DataHora = GerarConhecimento,
            ExecutarGerarDocumentos = GerarProgramaCaoEmbarque, N_GerarDocumentoAutomatico = GerarTransporte,
            F08_ProcessaAfretamento = GerarAfretamento, busca_pefAvaliar_rotina = GerarPagamentoEletronico,
            Rot_GerarDoc = GerarManifestoEletronico, EmitirDocumentoAutomatica = GerarManifestoEletronico,
            F14_ProcessaMic = GerarMic, F10_ProcessarMic_Erro = GerarMic,

            // Outros nomes usados pelas rotinas do ZaldeTor para as mesmas rotinas
            TrocarNumerosDocumentosNaImpressao = TrocarNumeroDefinitivo, Nota_Fiscal_Servico_TrocarNumero = TrocarNumeroDefinitivo,
            ProcessarDocumentos = TrocarNumeroDefinitivo, emitirDocEletronico = Transmitir, DocumentoAutomaticoEletronico = Transmitir,
            NotaFiscalTipoLoteProcessamento = Transmitir, ZaldeTor = Transmitir, Envio_VALE_PEDAGIO = Transmitir, IntegracaoNNKote = Transmitir,
            Rotina_Recibo = GerarRecibo, ZaldeTor_Recibo = GerarRecibo, PEF = GerarPagamentoEletronico
        }

        /// <summary>
        /// Tipo da mensagem do log da emissão automática (os valores de enuTipoLog).
        /// </summary>
        public enum enuTipoLogDocumentoAutomatico
        {
            Sucesso = 1,
            Erro = 2
        }

        /// <summary>
        /// Tipo de documento do registro de geração automática.
        /// </summary>
        public enum enuTipoDocumentoGerarDoc
        {
            Carregamento = 23
        }

        /// <summary>
        /// Tipo do gerenciamento de risco incluído.
        /// </summary>
        public enum enuGerenciamentoRiscoTipo
        {
            Consulta = 1
        }

        /// <summary>
        /// Transação (tela ou rotina) de origem de um documento.
        /// </summary>
        public enum enuTransacao
        {
            GerarCTe = 6,
            DocumentoAutomatico = 27
        }

        /// <summary>
        /// Aliases that differ only by case, such as Erro, erro and ERRO, are distinct members. A
        /// case-sensitive Enum.Parse accepts each spelling, and all of them reduce to the four
        /// values 1 to 4.
        /// </summary>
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

        /// <summary>
        /// Values are the codigoservico key of the service row and its parameters, so existing
        /// numbers must not change. FensaBex uses the literal 10 for its member. Alias members
        /// reuse a number rather than add a service.
        /// </summary>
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
            Ava_C = 26,
            AvaExportacao = 27,
            KnLogin = 28,
            AvaExportacaoDocumento = 29,
            AvaRastreamento = 30,
            AvaIntegracao = 32,
            SolreZo = 33,
            TaltaRix = 35,
            AvaTools = 36
        }

        /// <summary>
        /// Selects the type RetornaValor converts to. The caller's cast must match: Boolean with
        /// bool, Integer with int, Varchar with string, or the cast throws.
        /// </summary>
        public enum enuFormatoCampo
        {
            Varchar = 1,
            Integer = 2,
            Boolean = 3,
            Numeric = 4,
            DateTime = 5,
            BigInt = 6
        }

        /// <summary>
        /// Tipo do documento emitido (código gravado em tipodocumento).
        /// </summary>
        public enum enuTipoDocEmissao
        {
            CTe = 6,
            NFS = 10,
            RateioCRT = 13
        }

        /// <summary>
        /// Modelo do documento na emissão automática.
        /// </summary>
        public enum enuModeloDocumento
        {
            RomaneioCargas = 23
        }

        /// <summary>
        /// Documento fiscal na configuração de impressão (fnc_verifica_dados_imprimir).
        /// </summary>
        public enum enuImpressaoDocumentoFiscal
        {
            Afretamento = 24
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
            /// <summary>
            /// Stored in ediprogramacao.tipoimportacao, so these numbers are persisted and must
            /// stay as they are.
            /// </summary>
            NotFis = 1,
            NFSimples = 2,
            NFSimplesISS = 3
        }
    }
}
