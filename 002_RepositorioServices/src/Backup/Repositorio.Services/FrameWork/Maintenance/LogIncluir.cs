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
        private bool bLogServicoDebug;
        private bool bLogServicoError;
        private bool bLogServicoWarning;
        private bool bLogServicoSQL;

        private string cNomeArquivo;
        private string cCaminhoLog;
        private string cHostName;
        private Enums.enuCodigoServico nCodigoServico;
        private System.Data.Entity.DbContext ctxExterno;

        /// <summary>
        /// Inicia a biblioteca com ou sem os parametros atualizados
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
            , bool pLogSQL = false)
        {
            this.nCodigoServico = pCodigoServico;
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
            , bool pGravarEvento = false, string pEventoWindowsLog = null, string pEventoWindowsFonte = null)
        {
            //Garantindo que a transaction sera criada através da ação do LogServico
            ctxExterno = null;
            string cMensagemErro = ex.Message == null ? "" : ex.Message.ToString();
            string cInnerExceptionErro = ex.InnerException == null ? "" : ex.InnerException.ToString();
            string cStackTraceErro = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
            string conexao = Regex.Replace(System.Configuration.ConfigurationManager.ConnectionStrings["ConnDB"].ConnectionString
                , @"(password|pwd)\s*=[^;]*", "$1=****", RegexOptions.IgnoreCase);

            string mensagemLog = String.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2}"
                , cMensagemErro, cInnerExceptionErro, cStackTraceErro);

            GravarLog(pTipoLog, pRotina, mensagemLog, null);

            if (pGravarEvento)
            {
                EventoWindows.GravarEvento(pEventoWindowsLog, pEventoWindowsFonte,
                    String.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n Conexao: {3}",
                    cMensagemErro, cInnerExceptionErro, cStackTraceErro, conexao),
                    EventLogEntryType.Error);
            }


            return cMensagemErro;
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
            GravarLog(pTipoLog, pRotina, pMensagem, pContexto, null, null, null, null, null
                , null, null, null, null, null, null, null
                , null, null, null, null);
        }

        /// <summary>
        /// Grava o log do serviço com as informações complementares informadas pelo nome
        /// (controle de execução das threads, agendamento de exclusão), acrescentadas à mensagem.
        /// </summary>
        /// <param name="pTipoLog">Tipo de Log</param>
        /// <param name="pRotina">Nome da rotina que esta sendo executada</param>
        /// <param name="pMensagem">Mensagem que deverá ser armazenada no log</param>
        /// <param name="pException">Exception do erro ocorrido</param>
        public void GravarLog(Services.Maintenance.Enums.enuTipoLog pTipoLog, string pRotina, string pMensagem = null
            , string pContexto = null
            , string vlcontroleexecucao = null
            , string vstatuscontroleexecucao = null
            , long? plseqagendamentodelecaoregistro = null
            , Exception pException = null)
        {
            string cComplemento = String.Join(" | ", new string[] {
                    vlcontroleexecucao == null ? null : "vlcontroleexecucao: " + vlcontroleexecucao,
                    vstatuscontroleexecucao == null ? null : "vstatuscontroleexecucao: " + vstatuscontroleexecucao,
                    plseqagendamentodelecaoregistro == null ? null : "seqagendamentodelecaoregistro: " + plseqagendamentodelecaoregistro }
                .Where(x => x != null));

            if (cComplemento != "")
                pMensagem = String.IsNullOrEmpty(pMensagem) ? cComplemento : pMensagem + " | " + cComplemento;

            GravarLog(pTipoLog, pRotina, pMensagem, pContexto, null, null, null, null, null
                , null, null, null, null, null, null, null
                , pException, null, null, null);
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
            , long? pNumeroSequencia
            , int? pCodigoServico = null)
        {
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
            , int? pCodigoServico = null)
        {
            try
            {
                //Grava o log no arquivo
                if (bLogArquivo == true)
                { Arquivo.GravarArquivo(cCaminhoLog, cNomeArquivo, "Data: " + System.DateTime.Now.ToString("dd/MM/yyyy - HH:mm:ss") + " - " + pMensagem); }

                //Verifica se o log esta habilitado para grava
                if ((pTipoLog == Enums.enuTipoLog.Debug && bLogServicoDebug == true) || (pTipoLog == Enums.enuTipoLog.Error && bLogServicoError == true)
                    || (pTipoLog == Enums.enuTipoLog.SQL && bLogServicoSQL == true) || (pTipoLog == Enums.enuTipoLog.Warning && bLogServicoWarning == true))
                {
                    if ((pTipoLog == Enums.enuTipoLog.Debug && bLogServicoDebug == true) || (pTipoLog == Enums.enuTipoLog.Error && bLogServicoError == true)
                        || (pTipoLog == Enums.enuTipoLog.Warning && bLogServicoWarning == true))
                    {
                        Console.Write(pMensagem);
                    }

                    try
                    {
                        if (String.IsNullOrEmpty(cHostName))
                            cHostName = Dns.GetHostName().ToString();
                    }
                    catch { }

                    logservicoRepositorio _logservicoRepositorio = null;
                    try
                    {

                        if (ex != null)
                        {
                            string cMensagemErro = ex.Message == null ? "" : ex.Message.ToString();
                            string cInnerExceptionErro = ex.InnerException == null ? "" : ex.InnerException.ToString();
                            string cStackTraceErro = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                            string conexao = Regex.Replace(System.Configuration.ConfigurationManager.ConnectionStrings["ConnDB"].ConnectionString
                                , @"(password|pwd)\s*=[^;]*", "$1=****", RegexOptions.IgnoreCase);

                            EventoWindows.GravarEvento(pEventoWindowsLog, pEventoWindowsFonte,
                                        String.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n Conexao: {3}",
                                        cMensagemErro, cInnerExceptionErro, cStackTraceErro, conexao),
                                        EventLogEntryType.Error);

                            if (String.IsNullOrEmpty(pMensagem))
                                pMensagem = "";
                            else
                                pMensagem += Environment.NewLine;

                            pMensagem += String.Format("Message: {0}," + Environment.NewLine + " InnerException: {1}," + Environment.NewLine + " StackTrace: {2}"
                                        , cMensagemErro, cInnerExceptionErro, cStackTraceErro);
                        }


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

                        _Logservico.datahora = DateTime.Now;
                        _Logservico.tipolog = (int)pTipoLog;
                        _Logservico.rotina = pRotina;
                        _Logservico.mensagem = pMensagem;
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
            if (sql.ToUpper().IndexOf("SELECT", 0) >= 0 || sql.ToUpper().IndexOf("INSERT", 0) >= 0 || sql.ToUpper().IndexOf("DELETE", 0) >= 0 || sql.ToUpper().IndexOf("UPDATE", 0) >= 0)
            {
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
            , int? pSerie, long? pNumeroSequencia, string pCnpjCpfCodigoEmissor, DateTime? pDtEmissao)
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
            , int? pSerie, long? pNumeroSequencia, string pCnpjCpfCodigoEmissor, DateTime? pDtEmissao)
        {
            GravarLogDocumentoAutomatico(pTipolog, pCodigoServico, pSequenciaAutomatica, pRotinaEmissaoAutomatica, pRotina, pMensagem, null, pUsuario, pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorNumero
                , pSerie, pNumeroSequencia, pCnpjCpfCodigoEmissor, pDtEmissao);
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
                fncGDALog.Dispose();
            }
        }
    }
}
