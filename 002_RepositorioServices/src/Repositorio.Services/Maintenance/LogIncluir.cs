using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Diagnostics;
using System.Net;

using Repositorio.DAL.Repositorios;
using Repositorio.DAL.Funcoes;
using Repositorio.Entidades.Repositorios;
using Repositorio.Util;

namespace Repositorio.Services.Maintenance
{
    /// <summary>
    /// Metodo para incluir as tabelas de logservico e gerenciamentoservico
    /// </summary>
    public class LogIncluir : Services.Maintenance.Enums
    {
        private bool bLogArquivo;
        /// <summary>
        /// Each flag enables one enuTipoLog value, and a type whose flag is off never produces a
        /// row.
        /// </summary>
        private bool bLogServicoDebug;
        private bool bLogServicoError;
        private bool bLogServicoWarning;
        private bool bLogServicoSQL;

        private string cNomeArquivo;
        private string cCaminhoLog;
        private string cHostName;
        /// <summary>
        /// This service code is stored on each row unless a call passes pCodigoServico.
        /// </summary>
        private Enums.enuCodigoServico nCodigoServico;
        private System.Data.Entity.DbContext ctxExterno;

        /// <summary>
        /// Inicia a biblioteca com ou sem os parametros atualizados
        /// As categorias manutencao, comunicacao, coleta, processamento e log, que a distribuição de XML desliga (false), são aceitas sem efeito:
        /// esta classe não grava nenhuma delas, só o logservico pelos tipos de logDebug, logError, logWarning e logSQL.
        /// </summary>
        /// <param name="pCodigoServico">Codigo do serviço</param>
        /// <param name="pEventoWindowsLog">Path do evento</param>
        /// <param name="pEventoWindowsFonte">Orígem da informação</param>
        /// <param name="pCtxExterno">Contexto criado no serviço, opcional</param>
        /// <param name="pCarregarParametro">Verifica se os parametros serão carregados ao iniciar</param>
        /// <param name="pLogDebug">Parametro de Debug</param>
        /// <param name="pLogError">Parametro de Erro</param>
        /// <param name="pLogWarning">Parametro de Aviso</param>
        /// <param name="pLogSQL">Parametro de Log do SQL</param>
        public LogIncluir(Services.Maintenance.Enums.enuCodigoServico pCodigoServico, string pEventoWindowsLog, string pEventoWindowsFonte
            , System.Data.Entity.DbContext pCtxExterno = null
            , bool pCarregarParametro = false
            , bool pLogDebug = false
            , bool pLogError = false
            , bool pLogWarning = false
            , bool pLogSQL = false
            , bool manutencao = true, bool comunicacao = true, bool coleta = true, bool processamento = true, bool log = true)
        {
            this.nCodigoServico = pCodigoServico;
            // ctxExterno must be set before CarregarParametros runs below, since the parameter
            // repository is built on it when it is given.
            this.ctxExterno = pCtxExterno;

            //Se o parametro estiver true, seta os parametros de acordo com os valores passados, se estiver false carrega da Tabela
            if (pCarregarParametro)
            {
                bLogServicoDebug = pLogDebug;
                bLogServicoError = pLogError;
                bLogServicoWarning = pLogWarning;
                bLogServicoSQL = pLogSQL;
            }
            else
                CarregarParametros();
        }

        /// <summary>
        /// Carrega os parametros da tabela de gerenciamento
        /// </summary>
        public void CarregarParametros()
        {
            gerenciamentoservico_parametroRepositorio _gerenciamentoservico_parametroRepositorio = null;

            try
            {
                if (ctxExterno == null)
                {
                    _gerenciamentoservico_parametroRepositorio = new gerenciamentoservico_parametroRepositorio();
                }
                else
                {
                    _gerenciamentoservico_parametroRepositorio = new gerenciamentoservico_parametroRepositorio(ctxExterno);
                }

                // Each flag is read in its own try, so any failure reading one parameter turns off
                // just that flag while the others still load.
                try
                { bLogServicoDebug = Convert.ToBoolean(_gerenciamentoservico_parametroRepositorio.Find((int)nCodigoServico, "logDebug").valorparametro); }
                catch { bLogServicoDebug = false; }

                try
                { bLogServicoError = Convert.ToBoolean(_gerenciamentoservico_parametroRepositorio.Find((int)nCodigoServico, "logError").valorparametro); }
                catch (Exception ex)
                { bLogServicoError = false; }

                try
                { bLogServicoWarning = Convert.ToBoolean(_gerenciamentoservico_parametroRepositorio.Find((int)nCodigoServico, "logWarning").valorparametro); }
                catch { bLogServicoWarning = false; }

                try
                { bLogServicoSQL = Convert.ToBoolean(_gerenciamentoservico_parametroRepositorio.Find((int)nCodigoServico, "logSQL").valorparametro); }
                catch { bLogServicoSQL = false; }
            }
            catch (Exception ex)
            { throw ex; }
            finally
            { _gerenciamentoservico_parametroRepositorio.Dispose(); }

            if (!String.IsNullOrEmpty(this.cNomeArquivo))
            { this.cNomeArquivo = this.cNomeArquivo + "_" + DateTime.Now.ToString("yyyyMMdd_HHmm") + ".txt"; }
        }

        /// <summary>
        /// Grava o log do serviço de acordo com o tipo de log
        /// </summary>
        /// <param name="pTipoLog">Tipo de Log</param>
        /// <param name="pRotina">Nome da rotina que esta sendo executada</param>
        /// <param name="ex">Exception do erro ocorrido</param>
        /// <param name="pGravarEvento">Valor para habilitar o gravar evento ou não</param>
        /// <param name="pEventoWindowsLog">Nome da chave do log, será usado o nome do serviço</param>
        /// <param name="pEventoWindowsFonte">Fonte de origem do evento, será usado p nome do serviço</param>
        public string GravarLog(Services.Maintenance.Enums.enuTipoLog pTipoLog, string pRotina, Exception ex
            , bool pGravarEvento = false, string pEventoWindowsLog = null, string pEventoWindowsFonte = null
            , bool? cGravarEventoLog = null, string EventoWindowsLog = null, string EventoWindowsFonte = null)
        {
            // The nullable alias can override pGravarEvento because the bool itself cannot show
            // whether it was passed. For the names, the p-prefixed value wins.
            pGravarEvento = cGravarEventoLog ?? pGravarEvento;
            pEventoWindowsLog = pEventoWindowsLog ?? EventoWindowsLog;
            pEventoWindowsFonte = pEventoWindowsFonte ?? EventoWindowsFonte;

            //Garantindo que a transaction sera criada através da ação do LogServico
            ctxExterno = null;
            // ex must not be null. Clearing ctxExterno above lasts for the whole instance, so
            // every later write builds its own repository or function object, including
            // GravarLogDocumentoAutomatico and CarregarParametros.
            string cMensagemErro = ex.Message == null ? "" : ex.Message.ToString();
            string cInnerExceptionErro = ex.InnerException == null ? "" : ex.InnerException.ToString();
            string cStackTraceErro = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
            // The password value is masked before the connection string goes into the event,
            // keeping the key as it was written. For example, "Server=db;PWD = abc;" becomes
            // "Server=db;PWD=****;". A missing ConnDB entry throws here, before anything is
            // written.
            string conexao = Regex.Replace(System.Configuration.ConfigurationManager.ConnectionStrings["ConnDB"].ConnectionString
                , @"(password|pwd)\s*=[^;]*", "$1=****", RegexOptions.IgnoreCase);

            string mensagemLog = String.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2}"
                , cMensagemErro, cInnerExceptionErro, cStackTraceErro);

            // The row gets only the message, the inner exception and the stack trace, without the
            // connection string. ex is not passed on, so that overload writes no event of its own,
            // and only pGravarEvento below decides whether one is written.
            GravarLog(pTipoLog, pRotina, mensagemLog, null);

            if (pGravarEvento)
            {
                EventoWindows.GravarEvento(pEventoWindowsLog, pEventoWindowsFonte,
                    String.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n Conexao: {3}",
                    cMensagemErro, cInnerExceptionErro, cStackTraceErro, conexao),
                    EventLogEntryType.Error);
            }


            // Only the exception's Message is returned, for the caller to show.
            return cMensagemErro;
        }

        /// <summary>
        /// Grava o log do erro e o evento do Windows na fonte informada.
        /// </summary>
        public string GravarLog(Services.Maintenance.Enums.enuTipoLog pTipoLog, string pRotina, Exception ex
            , string pEventoWindowsLog, string pEventoWindowsFonte)
        {
            // This one always writes the event, while the other overload defaults pGravarEvento to
            // false.
            return GravarLog(pTipoLog, pRotina, ex, true, pEventoWindowsLog, pEventoWindowsFonte);
        }

        /// <summary>
        /// Grava o log do serviço de acordo com o tipo de log
        /// </summary>
        /// <param name="pTipoLog">Tipo de Log</param>
        /// <param name="pRotina">Nome da rotina que esta sendo executada</param>
        /// <param name="pMensagem">Mensagem que deverá ser armazenada no log</param>
        public void GravarLog(Services.Maintenance.Enums.enuTipoLog pTipoLog, string pRotina, string pMensagem
            , string pContexto)
        {
            // The (int?) cast keeps the call away from the overload whose fifth parameter is an
            // Exception.
            GravarLog(pTipoLog, pRotina, pMensagem, pContexto, (int?)null, null, null, null, null
                , null, null, null, null, null, null, null
                , null, null, null, null);
        }

        /// <summary>
        /// Grava o log do serviço com as informações que as rotinas informam pelo nome: a exceção, o log de eventos
        /// do Windows e os dados do documento vão para os campos do log; as demais são acrescentadas à mensagem.
        /// </summary>
        /// <param name="pTipoLog">Tipo de Log</param>
        /// <param name="pRotina">Nome da rotina que esta sendo executada</param>
        /// <param name="pMensagem">Mensagem que deverá ser armazenada no log</param>
        public void GravarLog(Services.Maintenance.Enums.enuTipoLog pTipoLog, string pRotina, string pMensagem = null, string pContexto = null
            // Exceção
            , System.Exception pException = null, System.Exception ex = null, System.Exception exception = null, System.Exception Exception = null
            , System.Exception excecao = null, System.Exception excessao = null, System.Exception exe = null, System.Exception erro = null
            , System.Exception cExcecao = null, System.Exception erroNoBanco = null
            // Log de eventos do Windows
            , string pEventoWindowsLog = null, string EventoWindowsLog = null, string eventoWindowsLog = null, string eventoWindowsLogName = null
            , string eventoLog = null, string evento = null, string Log = null, string logEventoWindow = null, string LogActionClass = null
            , string CodigoWindows = null, string EventLogName = null, string informacaoAdicional = null, string nomeervico = null
            , string origemWindowsLogMSG = null, string pEventLog = null
            , string pEventoWindowsFonte = null, string EventoWindowsFonte = null, string eventoWindowsFonte = null, string eventoFonte = null
            , string Fonte = null, string fonte = null, string logEventoWindowFonte = null, string LogActionSource = null, string FonteWindows = null
            , string EventLogSource = null, string parametroInformacaoAdicional = null, string nomearquivo = null
            , string origemWindowsLogOrigem = null, string pSource = null
            // Documento
            , object tipodocumento = null, object canal = null, object modulo = null, object documentoeletronicoentradaevento = null
            , object pGrupo = null, object grupo = null, object CodigoGrupoEconomico = null, object idGrupoEmpresa = null, object documentoeletronicoeventogrupo = null
            , object pEmpresa = null, object empresa = null, object CodigoEmpresa = null, object idEmpresa = null, object documentoeletronicoeventoempresa = null
            , object filial = null, object idFilial = null, object documentoeletronicoeventofilial = null
            , object unidade = null, object documentoeletronicoeventounidade = null
            , object diferenciadornumero = null, object diferenciador = null, object serie = null
            , object numero = null, object numeroi = null, object documentoeletronicoentradasequenciaevento = null
            , string chaveacesso = null, string chaveacessocte = null, string cnpjcpfcodigo = null, DateTime? datahora = null
            , object sequencia = null, object idorigem = null
            , object codigoServico = null, object codigoservico = null, object idServico = null
            , string mensagem = null, string mensagemLog = null
            // Acrescentadas à mensagem
            , object processo = null, object controle = null, object descricao = null, object descricaoerro = null, object observacao = null
            , object informacoes1 = null, object log = null, object mensagemRetorno = null, object pTipoEvento = null, object situacaoProcessamentoXML = null
            , object status = null, object vlcontroleexecucao = null, object vstatuscontroleexecucao = null, object plseqagendamentodelecaoregistro = null
            , object chaveEnvio = null, object codigorecurso = null, object codigoriscoreese = null, object dadosEx = null, object diferenciadorlog = null
            , object diferenciadorNumeroOrdemCompra = null, object diferenciadorprogramacaoembarque = null, object documento = null
            , object empresadocumentoorigem = null, object fl_proc = null, object grupodocumentoorigem = null, object identificacaothread = null
            , object idgerenciamentotemperatura = null, object idgerenciamentotemperatura_evento = null, object idIntegracaoFusionCarga = null
            , object idIntegracaoMercadoLivre = null, object idIntegracaoMercadoLivreDetalheDocumento = null, object idIntegracaoxmlemitidoterceiro = null
            , object integracaomercadolivre = null, object itemnumero = null, object Linha = null, object numeroBD = null, object numeroOrdemCompra = null
            , object numeroprogramacaoembarque = null, object pIdGerenciadoraRisco = null, object sequenciaentrada = null, object sequenciafila = null
            , object xmlintegracao = null)
        {
            // The pairs are appended in the order listed here, so processo always comes before
            // status in the text. mensagem and mensagemLog are used only when pMensagem is null.
            pMensagem = Complementar(pMensagem ?? mensagem ?? mensagemLog
                , "processo", processo, "controle", controle, "descricao", descricao, "descricaoerro", descricaoerro, "observacao", observacao
                , "informacoes1", informacoes1, "log", log, "mensagemRetorno", mensagemRetorno, "pTipoEvento", pTipoEvento, "situacaoProcessamentoXML", situacaoProcessamentoXML
                , "status", status, "vlcontroleexecucao", vlcontroleexecucao, "vstatuscontroleexecucao", vstatuscontroleexecucao, "seqagendamentodelecaoregistro", plseqagendamentodelecaoregistro
                , "chaveEnvio", chaveEnvio, "codigorecurso", codigorecurso, "codigoriscoreese", codigoriscoreese, "dadosEx", dadosEx, "diferenciadorlog", diferenciadorlog
                , "diferenciadorNumeroOrdemCompra", diferenciadorNumeroOrdemCompra, "diferenciadorprogramacaoembarque", diferenciadorprogramacaoembarque, "documento", documento
                , "empresadocumentoorigem", empresadocumentoorigem, "fl_proc", fl_proc, "grupodocumentoorigem", grupodocumentoorigem, "identificacaothread", identificacaothread
                , "idgerenciamentotemperatura", idgerenciamentotemperatura, "idgerenciamentotemperatura_evento", idgerenciamentotemperatura_evento, "idIntegracaoFusionCarga", idIntegracaoFusionCarga
                , "idIntegracaoMercadoLivre", idIntegracaoMercadoLivre, "idIntegracaoMercadoLivreDetalheDocumento", idIntegracaoMercadoLivreDetalheDocumento, "idIntegracaoxmlemitidoterceiro", idIntegracaoxmlemitidoterceiro
                , "integracaomercadolivre", integracaomercadolivre, "itemnumero", itemnumero, "Linha", Linha, "numeroBD", numeroBD, "numeroOrdemCompra", numeroOrdemCompra
                , "numeroprogramacaoembarque", numeroprogramacaoembarque, "pIdGerenciadoraRisco", pIdGerenciadoraRisco, "sequenciaentrada", sequenciaentrada, "sequenciafila", sequenciafila
                , "xmlintegracao", xmlintegracao);

            // Complementar and the ParaInt and ParaLong conversions run here, outside the guarded
            // write, so they can throw to the caller. Text that is not a number, or a value
            // outside int range for grupo, does that instead of being dropped. Among the aliases
            // of one field, the first non-null in the listed order wins. sequencia or idorigem
            // fills seq_gerardocumentoautomatico, and codigoServico replaces the service code of
            // the instance.
            GravarLog(pTipoLog, pRotina, pMensagem, pContexto
                , ParaInt(tipodocumento ?? canal ?? modulo ?? documentoeletronicoentradaevento)
                , ParaInt(pGrupo ?? grupo ?? CodigoGrupoEconomico ?? idGrupoEmpresa ?? documentoeletronicoeventogrupo)
                , ParaInt(pEmpresa ?? empresa ?? CodigoEmpresa ?? idEmpresa ?? documentoeletronicoeventoempresa)
                , ParaInt(filial ?? idFilial ?? documentoeletronicoeventofilial)
                , ParaInt(unidade ?? documentoeletronicoeventounidade)
                , ParaInt(diferenciadornumero ?? diferenciador)
                , ParaInt(serie)
                , ParaLong(numero ?? numeroi ?? documentoeletronicoentradasequenciaevento)
                , cnpjcpfcodigo, datahora, chaveacesso ?? chaveacessocte
                , ParaLong(sequencia ?? idorigem)
                , pException ?? ex ?? exception ?? Exception ?? excecao ?? excessao ?? exe ?? erro ?? cExcecao ?? erroNoBanco
                , pEventoWindowsLog ?? EventoWindowsLog ?? eventoWindowsLog ?? eventoWindowsLogName ?? eventoLog ?? evento ?? Log ?? logEventoWindow
                    ?? LogActionClass ?? CodigoWindows ?? EventLogName ?? informacaoAdicional ?? nomeervico ?? origemWindowsLogMSG ?? pEventLog
                , pEventoWindowsFonte ?? EventoWindowsFonte ?? eventoWindowsFonte ?? eventoFonte ?? Fonte ?? fonte ?? logEventoWindowFonte
                    ?? LogActionSource ?? FonteWindows ?? EventLogSource ?? parametroInformacaoAdicional ?? nomearquivo ?? origemWindowsLogOrigem ?? pSource
                , ParaInt(codigoServico ?? codigoservico ?? idServico));
        }

        /// <summary>
        /// Grava o log do serviço com os dados do documento informados em ordem (a partir da filial, opcionais)
        /// e as demais informações pelo nome.
        /// </summary>
        public void GravarLog(Services.Maintenance.Enums.enuTipoLog pTipoLog, string pRotina, string pMensagem
            , string pContexto
            , int? pTipoDocumento
            , int? pGrupo
            , int? pEmpresa
            , int? pFilial
            , int? pUnidade = null
            , int? pDiferenciadorNumero = null
            , int? pSerie = null
            , long? pNumeroSequencia = null
            , string pCnpjCpfCodigoEmissor = null
            , object idorigem = null
            , System.Exception pexception = null
            , System.Exception log_exception = null
            , System.Exception ex = null
            , object pidintegracaoxmlemitido_terceiro_xml = null
            , string pnomesite = null
            , string pnomepagina = null
            , string eventoWindowsLog = null
            , string eventoWindowsFonte = null)
        {
            // pidintegracaoxmlemitido_terceiro_xml only reaches the message text. idorigem fills
            // seq_gerardocumentoautomatico. When given, pnomesite and pnomepagina take the place
            // of the Windows event log name and source.
            GravarLog(pTipoLog, pRotina, Complementar(pMensagem, "idintegracaoxmlemitido_terceiro_xml", pidintegracaoxmlemitido_terceiro_xml), pContexto
                , pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorNumero, pSerie, pNumeroSequencia, pCnpjCpfCodigoEmissor, null, null
                , ParaLong(idorigem), pexception ?? log_exception ?? ex, pnomesite ?? eventoWindowsLog, pnomepagina ?? eventoWindowsFonte, null);
        }

        /// <summary>
        /// Acrescenta à mensagem os pares nome/valor informados (os valores nulos são ignorados).
        /// </summary>
        private static string Complementar(string pMensagem, params object[] pNomeValor)
        {
            // pNomeValor must hold name/value pairs, because an odd count makes the last name read
            // past the end and throw. For example, ("Falha", "status", 2, "log", null) gives
            // "Falha | status: 2", and with a null or empty message it gives "status: 2". When no
            // value is non-null, the message comes back unchanged, even if it is null.
            var lstComplemento = new System.Collections.Generic.List<string>();
            for (int i = 0; i < pNomeValor.Length; i += 2)
            {
                if (pNomeValor[i + 1] != null)
                    lstComplemento.Add(pNomeValor[i] + ": " + pNomeValor[i + 1]);
            }

            if (lstComplemento.Count == 0)
                return pMensagem;

            string cComplemento = String.Join(" | ", lstComplemento);
            return String.IsNullOrEmpty(pMensagem) ? cComplemento : pMensagem + " | " + cComplemento;
        }

        private static int? ParaInt(object pValor)
        {
            // Convert.ToInt32 rounds fractional numbers to the nearest even integer, so 2.5 gives
            // 2. It throws on text that is not a number and on values outside int range.
            return pValor == null ? (int?)null : Convert.ToInt32(pValor);
        }

        private static long? ParaLong(object pValor)
        {
            // Same rules as ParaInt, with the long range.
            return pValor == null ? (long?)null : Convert.ToInt64(pValor);
        }

        /// <summary>
        /// Grava o log do serviço de acordo com o tipo de log
        /// </summary>
        /// <param name="pTipoLog">Tipo de Log</param>
        /// <param name="pRotina">Nome da rotina que esta sendo executada</param>
        /// <param name="pMensagem">Mensagem que deverá ser armazenada no log</param>
        public void GravarLog(Services.Maintenance.Enums.enuTipoLog pTipoLog, string pRotina, string pMensagem
            , string pContexto
            , int? pTipoDocumento
            , int? pGrupo
            , int? pEmpresa
            , int? pFilial
            , int? pUnidade
            , int? pDiferenciadorNumero
            , int? pSerie
            , long? pNumeroSequencia
            , string pCnpjCpfCodigoEmissor
            , DateTime? pDtEmissao)
        {
            GravarLog(pTipoLog, pRotina, pMensagem, pContexto, pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade
                , pDiferenciadorNumero, pSerie, pNumeroSequencia, pCnpjCpfCodigoEmissor, pDtEmissao, null
                , null
                , null, null, null, null);
        }

        /// <summary>
        /// Grava o log do serviço de acordo com o tipo de log
        /// </summary>
        /// <param name="pTipoLog">Tipo de Log</param>
        /// <param name="pRotina">Nome da rotina que esta sendo executada</param>
        /// <param name="pMensagem">Mensagem que deverá ser armazenada no log</param>
        public void GravarLog(Services.Maintenance.Enums.enuTipoLog pTipoLog, string pRotina, string pMensagem
            , string pContexto
            , int? pTipoDocumento
            , int? pGrupo
            , int? pEmpresa
            , int? pFilial
            , int? pUnidade
            , int? pDiferenciadorNumero
            , int? pSerie
            , long? pNumeroSequencia
            , string pCnpjCpfCodigoEmissor
            , DateTime? pDtEmissao
            , string pChaveAcesso)
        {
            GravarLog(pTipoLog, pRotina, pMensagem, pContexto, pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade
                , pDiferenciadorNumero, pSerie, pNumeroSequencia, pCnpjCpfCodigoEmissor, pDtEmissao, pChaveAcesso
                , null
                , null, null, null, null);
        }

        /// <summary>
        /// Grava o log do serviço de acordo com o tipo de log
        /// </summary>
        /// <param name="pTipoLog">Tipo de Log</param>
        /// <param name="pRotina">Nome da rotina que esta sendo executada</param>
        /// <param name="pMensagem">Mensagem que deverá ser armazenada no log</param>
        public void GravarLog(Services.Maintenance.Enums.enuTipoLog pTipoLog, string pRotina, string pMensagem
            , string pContexto
            , int? pTipoDocumento
            , long? pNumeroSequencia = null
            , int? pCodigoServico = null)
        {
            // Only the document type, the number and an optional service code are passed; all
            // other document fields stay null.
            GravarLog(pTipoLog, pRotina, pMensagem, pContexto, pTipoDocumento, null, null, null, null, null
                , null, pNumeroSequencia, null, null, null, null, null, null, null, pCodigoServico);
        }

        /// <summary>
        /// Insere o log do servico na tabela
        /// </summary>
        /// <param name="pTipoLog">Tipo de Log</param>
        /// <param name="pRotina">Rotina que esta sendo executada</param>
        /// <param name="pMensagem">Mensagem que deverá ser armazenada no log</param>
        public void GravarLog(Services.Maintenance.Enums.enuTipoLog pTipoLog, string pRotina, string pMensagem
            , string pContexto
            , int? pTipoDocumento
            , int? pGrupo
            , int? pEmpresa
            , int? pFilial
            , int? pUnidade
            , int? pDiferenciadorNumero
            , int? pSerie
            , long? pNumeroSequencia
            , string pCnpjCpfCodigoEmissor
            , DateTime? pDtEmissao
            , string pChaveAcesso
            , long? pSeq_GerarDocumentoAutomatico
            , Exception ex = null
            , string pEventoWindowsLog = null
            , string pEventoWindowsFonte = null
            , int? pCodigoServico = null
            , Exception exception = null
            , string parEventoWindowsLog = null
            , string parEventoWindowsFonte = null
            , string pArquivoExecao = null
            , string pArquivoFonte = null)
        {
            // The first non-null value of each group wins, in the order written.
            ex = ex ?? exception;
            pEventoWindowsLog = pEventoWindowsLog ?? parEventoWindowsLog ?? pArquivoExecao;
            pEventoWindowsFonte = pEventoWindowsFonte ?? parEventoWindowsFonte ?? pArquivoFonte;

            // Nothing raised inside reaches the caller. A failed file, event or database write is
            // dropped silently, and the rest of the call is skipped.
            try
            {
                //Grava o log no arquivo
                if (bLogArquivo == true)
                { Arquivo.GravarArquivo(cCaminhoLog, cNomeArquivo, "Data: " + System.DateTime.Now.ToString("dd/MM/yyyy - HH:mm:ss") + " - " + pMensagem); }

                //Verifica se o log esta habilitado para grava
                if ((pTipoLog == Enums.enuTipoLog.Debug && bLogServicoDebug == true) || (pTipoLog == Enums.enuTipoLog.Error && bLogServicoError == true)
                    || (pTipoLog == Enums.enuTipoLog.SQL && bLogServicoSQL == true) || (pTipoLog == Enums.enuTipoLog.Warning && bLogServicoWarning == true))
                {
                    // SQL rows are stored but never echoed to the console.
                    if ((pTipoLog == Enums.enuTipoLog.Debug && bLogServicoDebug == true) || (pTipoLog == Enums.enuTipoLog.Error && bLogServicoError == true)
                        || (pTipoLog == Enums.enuTipoLog.Warning && bLogServicoWarning == true))
                    {
                        Console.Write(pMensagem);
                    }

                    try
                    {
                        // The host name is looked up once per instance and kept. If the lookup
                        // fails it stays unset, the row is saved without it, and the lookup is
                        // tried again on the next write.
                        if (String.IsNullOrEmpty(cHostName))
                            cHostName = Dns.GetHostName().ToString();
                    }
                    catch { }

                    logservicoRepositorio _logservicoRepositorio = null;
                    try
                    {

                        // When an exception is given, the Windows event is written before the row
                        // is built, and only if this log type is enabled. A later failure to save
                        // the row leaves the event in place. The event carries the masked
                        // connection string and the row does not.
                        if (ex != null)
                        {
                            string cMensagemErro = ex.Message == null ? "" : ex.Message.ToString();
                            string cInnerExceptionErro = ex.InnerException == null ? "" : ex.InnerException.ToString();
                            string cStackTraceErro = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                            // If ConnDB is missing this throws and is caught below, and neither
                            // the event nor the row is written for this call.
                            string conexao = Regex.Replace(System.Configuration.ConfigurationManager.ConnectionStrings["ConnDB"].ConnectionString
                                , @"(password|pwd)\s*=[^;]*", "$1=****", RegexOptions.IgnoreCase);

                            EventoWindows.GravarEvento(pEventoWindowsLog, pEventoWindowsFonte,
                                        String.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n Conexao: {3}",
                                        cMensagemErro, cInnerExceptionErro, cStackTraceErro, conexao),
                                        EventLogEntryType.Error);

                            // For example, "Falha" becomes "Falha", a line break, then "Message:
                            // ...". A null or empty message becomes only the exception block.
                            if (String.IsNullOrEmpty(pMensagem))
                                pMensagem = "";
                            else
                                pMensagem += Environment.NewLine;

                            pMensagem += String.Format("Message: {0}," + Environment.NewLine + " InnerException: {1}," + Environment.NewLine + " StackTrace: {2}"
                                        , cMensagemErro, cInnerExceptionErro, cStackTraceErro);
                        }


                        // The external context is reused only for Debug, Error and Warning rows
                        // without an exception. SQL rows and rows carrying an exception always get
                        // a repository built without it.
                        if (ctxExterno != null && pTipoLog != enuTipoLog.SQL && ex == null)
                        { _logservicoRepositorio = new logservicoRepositorio(ctxExterno); }
                        else
                        { _logservicoRepositorio = new logservicoRepositorio(); }

                        logservico _Logservico = new logservico();


                        //Cria uma nova sequencia para o log
                        if (Repositorio.Entidades.Helpers.Enums.Global.tipoBancoDados == Repositorio.Entidades.Helpers.Enums.TipoBancoDados.Oracle)
                        { _Logservico.sequencia = (long)_logservicoRepositorio.NextVal("logservico_seq", "manutencao"); }
                        else
                        { _Logservico.sequencia = (long)_logservicoRepositorio.NextVal("logservico_seq", "public"); }

                        //Atualiza o parametro apenas caso seja passado, caso contrario pega o da classe
                        if (pCodigoServico == null)
                            _Logservico.codigoservico = (int)this.nCodigoServico;
                        else
                            _Logservico.codigoservico = pCodigoServico.Value;

                        // This is the time of the save, not of the event being logged.
                        _Logservico.datahora = DateTime.Now;
                        _Logservico.tipolog = (int)pTipoLog;
                        _Logservico.rotina = pRotina;
                        _Logservico.mensagem = pMensagem;
                        // contexto falls back to the full message, exception text included.
                        if (String.IsNullOrEmpty(pContexto))
                            _Logservico.contexto = pMensagem;
                        else
                            _Logservico.contexto = pContexto;

                        _Logservico.tipodocumento = pTipoDocumento;
                        _Logservico.grupo = pGrupo;
                        _Logservico.empresa = pEmpresa;
                        _Logservico.filial = pFilial;
                        _Logservico.unidade = pUnidade;
                        _Logservico.diferenciadornumero = pDiferenciadorNumero;
                        _Logservico.serie = pSerie;
                        _Logservico.numerosequencia = pNumeroSequencia;
                        _Logservico.cnpjcpfcodigoemissor = pCnpjCpfCodigoEmissor;
                        _Logservico.dtemissao = pDtEmissao;
                        _Logservico.chaveacesso = pChaveAcesso;

                        _Logservico.computador = cHostName;
                        _Logservico.seq_gerardocumentoautomatico = pSeq_GerarDocumentoAutomatico;

                        _logservicoRepositorio.Adicionar(_Logservico);
                        _logservicoRepositorio.SaveAll();
                    }
                    catch (Exception ey)
                    { }
                    finally
                    {
                        if (_logservicoRepositorio != null)
                        { _logservicoRepositorio.Dispose(); }
                    }
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Grava o comando SQL no log
        /// </summary>
        /// <param name="sql">Comando SQL que será armazenado</param>
        public void GravaLog(string sql)
        {
            // Any occurrence of these words counts, in any case, so a name such as UPDATED_AT also
            // passes. sql must not be null.
            if (sql.ToUpper().IndexOf("SELECT", 0) >= 0 || sql.ToUpper().IndexOf("INSERT", 0) >= 0 || sql.ToUpper().IndexOf("DELETE", 0) >= 0 || sql.ToUpper().IndexOf("UPDATE", 0) >= 0)
            {
                // These two statements insert into logservico or fetch its sequence. Skipping them
                // keeps the log's own writes from being logged again as SQL, which would repeat
                // without end. The match is exact and case-sensitive, so the same statement with
                // other quoting or spacing is not skipped.
                if (sql.Contains("INSERT INTO \"manutencao\".\"logservico\"(\"sequencia\""))
                    return;

                if (sql.Contains("SELECT fnc_sequence('public.logservico',null,null,null,null,null,null)"))
                    return;

                GravarLog(enuTipoLog.SQL, this.ToString(), sql, null);
            }
        }

        /// <summary>
        /// Grava informações referente a emissão automática de documentos
        /// </summary>
        /// <param name="pRotina">Rotina atual</param>
        /// <param name="pException">Exception ocorrido</param>
        /// <param name="pUsuario">Codigo do Usuario.</param>
        /// <param name="pGrupo">Grupo do Documento</param>
        /// <param name="pEmpresa">Empresa do Documento</param>
        /// <param name="pFilial">Filial do Documento</param>
        /// <param name="pUnidade">Unidade do Documento</param>
        /// <param name="pDiferenciadorNumero">Diferenciador do Documento</param>
        /// <param name="pSerie">Serie do Documento</param>
        /// <param name="pNumeroSequencia">Sequencia do Documento</param>
        /// <param name="pCnpjCpfCodigoEmissor">Cnpj do Documento</param>
        /// <param name="pDtEmissao">Data de Emissão do Documento</param>
        public void GravarLogDocumentoAutomatico(int pTipolog, int pCodigoServico, long pSequenciaAutomatica, enuRotinaEmissaoAutomatica pRotinaEmissaoAutomatica
            , string pRotina, Exception pException, int pUsuario, int? pTipoDocumento, int? pGrupo, int? pEmpresa, int? pFilial, int? pUnidade, int? pDiferenciadorNumero
            , int? pSerie, long? pNumeroSequencia, string pCnpjCpfCodigoEmissor = null, DateTime? pDtEmissao = null)
        {
            GravarLogDocumentoAutomatico(pTipolog, pCodigoServico, pSequenciaAutomatica, pRotinaEmissaoAutomatica, pRotina, null, pException, pUsuario, pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorNumero
                , pSerie, pNumeroSequencia, pCnpjCpfCodigoEmissor, pDtEmissao);
        }

        /// <summary>
        /// Grava informações referente a emissão automática de documentos
        /// </summary>
        /// <param name="pRotina">Rotina atual</param>
        /// <param name="pMensagem">Mensagem a ser gravada</param>
        /// <param name="pUsuario">Codigo do Usuario.</param>
        /// <param name="pGrupo">Grupo do Documento</param>
        /// <param name="pEmpresa">Empresa do Documento</param>
        /// <param name="pFilial">Filial do Documento</param>
        /// <param name="pUnidade">Unidade do Documento</param>
        /// <param name="pDiferenciadorNumero">Diferenciador do Documento</param>
        /// <param name="pSerie">Serie do Documento</param>
        /// <param name="pNumeroSequencia">Sequencia do Documento</param>
        /// <param name="pCnpjCpfCodigoEmissor">Cnpj do Documento</param>
        /// <param name="pDtEmissao">Data de Emissão do Documento</param>
        public void GravarLogDocumentoAutomatico(int pTipolog, int pCodigoServico, long pSequenciaAutomatica, enuRotinaEmissaoAutomatica pRotinaEmissaoAutomatica
            , string pRotina, string pMensagem, int pUsuario, int? pTipoDocumento, int? pGrupo, int? pEmpresa, int? pFilial, int? pUnidade, int? pDiferenciadorNumero
            , int? pSerie, long? pNumeroSequencia, string pCnpjCpfCodigoEmissor = null, DateTime? pDtEmissao = null)
        {
            GravarLogDocumentoAutomatico(pTipolog, pCodigoServico, pSequenciaAutomatica, pRotinaEmissaoAutomatica, pRotina, pMensagem, null, pUsuario, pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorNumero
                , pSerie, pNumeroSequencia, pCnpjCpfCodigoEmissor, pDtEmissao);
        }

        /// <summary>
        /// Grava informações referente a emissão automática de documentos, com a mensagem ou a exceção e os dados do
        /// documento informados em ordem (opcionais) ou pelo nome que as rotinas usam.
        /// </summary>
        /// <param name="pTipolog">Tipo do log (int) ou a operação (enuDigEmiAutomaticaTipoOperacaoDocAut)</param>
        /// <param name="pMensagem">Mensagem (string) ou exceção ocorrida</param>
        public void GravarLogDocumentoAutomatico(object pTipolog, int pCodigoServico, long pSequenciaAutomatica, enuRotinaEmissaoAutomatica pRotinaEmissaoAutomatica
            , string pRotina, object pMensagem, int pUsuario, object pTipoDocumento = null, object pGrupo = null, object pEmpresa = null, object pFilial = null
            , object pUnidade = null, object pDiferenciadorNumero = null, object pSerie = null, object pNumeroSequencia = null
            , object tipodocumento = null, object pTipoRegistro = null, object grupo = null, object empresa = null, object filial = null, object unidade = null
            , object diferenciadornumero = null, object pDiferencaNumero = null, object diferenciadorprogramacaoembarque = null, object serie = null
            , object numero = null, object pNumero = null, object numeroprogramacaoembarque = null, object diferenciadorlog = null)
        {
            // pTipolog may be an int or an enum whose value fits in int. pMensagem is used as text
            // when it is a string and as the exception when it is an Exception; any other type
            // leaves both null. The emitter CNPJ and the emission date are always null on this
            // path.
            GravarLogDocumentoAutomatico(Convert.ToInt32(pTipolog), pCodigoServico, pSequenciaAutomatica, pRotinaEmissaoAutomatica, pRotina
                , Complementar(pMensagem as string, "diferenciadorlog", diferenciadorlog), pMensagem as Exception, pUsuario
                , ParaInt(pTipoDocumento ?? tipodocumento ?? pTipoRegistro), ParaInt(pGrupo ?? grupo), ParaInt(pEmpresa ?? empresa), ParaInt(pFilial ?? filial)
                , ParaInt(pUnidade ?? unidade), ParaInt(pDiferenciadorNumero ?? diferenciadornumero ?? pDiferencaNumero ?? diferenciadorprogramacaoembarque)
                , ParaInt(pSerie ?? serie), ParaLong(pNumeroSequencia ?? numero ?? pNumero ?? numeroprogramacaoembarque), null, null);
        }

        /// <summary>
        /// Grava informações referente a emissão automática de documentos
        /// </summary>
        /// <param name="pTipolog">Tipolog do log a gerar</param>
        /// <param name="pCodigoServico">Servico Origem da solicitação do log</param>
        /// <param name="pSequenciaAutomatica">Sequencia do documento Automatico</param>
        /// <param name="pRotinaEmissaoAutomatica">Sequencia rotina emissao automatica que ocorreu o erro</param>
        /// <param name="pRotina">Rotina atual</param>
        /// <param name="pMensagem">Mensagem a ser gravada</param>
        /// <param name="pException">Exception ocorrido</param>
        /// <param name="pUsuario">Codigo do Usuario.</param>
        /// <param name="pGrupo">Grupo do Documento</param>
        /// <param name="pEmpresa">Empresa do Documento</param>
        /// <param name="pFilial">Filial do Documento</param>
        /// <param name="pUnidade">Unidade do Documento</param>
        /// <param name="pDiferenciadorNumero">Diferenciador do Documento</param>
        /// <param name="pSerie">Serie do Documento</param>
        /// <param name="pNumeroSequencia">Sequencia do Documento</param>
        /// <param name="pCnpjCpfCodigoEmissor">Cnpj do Documento</param>
        /// <param name="pDtEmissao">Data de Emissão do Documento</param>
        public void GravarLogDocumentoAutomatico(int pTipolog, int pCodigoServico, long pSequenciaAutomatica, enuRotinaEmissaoAutomatica pRotinaEmissaoAutomatica
            , string pRotina, string pMensagem, Exception pException, int pUsuario, int? pTipoDocumento, int? pGrupo, int? pEmpresa, int? pFilial, int? pUnidade, int? pDiferenciadorNumero
            , int? pSerie, long? pNumeroSequencia, string pCnpjCpfCodigoEmissor, DateTime? pDtEmissao)
        {
            // This writes through the database function on every call, with no check of the log
            // flags, and never writes a Windows event. Any failure is dropped silently.
            fnc_gerardocumentoautomatico_log_processarFuncao fncGDALog = null;
            try
            {
                if (pException != null)
                {
                    string cMensagemErro = pException.Message == null ? "" : pException.Message.ToString();
                    string cInnerExceptionErro = pException.InnerException == null ? "" : pException.InnerException.ToString();
                    string cStackTraceErro = pException.StackTrace == null ? "" : pException.StackTrace.ToString();

                    if (String.IsNullOrEmpty(pMensagem))
                        pMensagem = "";
                    else
                        pMensagem += Environment.NewLine;

                    pMensagem += String.Format("Message: {0}," + Environment.NewLine + " InnerException: {1}," + Environment.NewLine + " StackTrace: {2}"
                                , cMensagemErro, cInnerExceptionErro, cStackTraceErro);
                }

                // Because the exception overload of GravarLog clears ctxExterno, the external
                // context is used here only until such a call is made.
                if (ctxExterno != null)
                    fncGDALog = new fnc_gerardocumentoautomatico_log_processarFuncao(ctxExterno);
                else
                    fncGDALog = new fnc_gerardocumentoautomatico_log_processarFuncao();

                fncGDALog.Executar(pSequenciaAutomatica, (int)pRotinaEmissaoAutomatica, pCodigoServico, pTipolog, pRotina, pMensagem, pUsuario
                    , pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorNumero
                    , pSerie, pNumeroSequencia, pCnpjCpfCodigoEmissor, pDtEmissao);
            }
            catch { }
            finally
            {
                if (fncGDALog != null)
                    fncGDALog.Dispose();
            }
        }
    }
}
