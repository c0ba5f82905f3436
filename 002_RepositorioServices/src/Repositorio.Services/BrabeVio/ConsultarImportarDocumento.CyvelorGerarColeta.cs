/*
 * Processes queued JSON orders returned by the CYVELOR integration into coleta records through
 * database functions, and holds the HTTP calls used to talk to that web service.
 * ProcessarIntegracaoCYVELOR_GerarColeta walks recent return rows, resolves the active filial from
 * the sender's CNPJ and, by the row's action code I, A or C, calls database functions that import
 * the order, attach its billing XML documents, or process the order with its detail arguments
 * null, all inside the shared pTransacao. Each failure branch writes situacao 3 and a message back
 * onto the return row and moves to the next row. TransmitirGetPedidos and
 * TransmitirPostProcessarFila block on WebServiceCyvelorConsumir, which reports success or failure
 * inside a retornoWSCyvelor instead of throwing.
 */
using Repositorio.DAL;
using Repositorio.DAL.Repositorios;
using Repositorio.DAL.Funcoes;
using static Repositorio.Services.Maintenance.Enums;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using Repositorio.Entidades.BrabeVio.CYVELOR;
using Newtonsoft.Json;
using Repositorio.Entidades.Funcoes;
using System.Xml;
using Repositorio.Entidades.Repositorios;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Xml.Serialization;

namespace Repositorio.Services.BrabeVio
{
    public partial class ConsultarImportarDocumento
    {
        /// <summary>
        /// Takes the caller's transaction wrapper and logger; the transaction is begun and then
        /// committed or rolled back once per row that reaches the action stage, so the caller
        /// should not hold an open transaction on it. Errors do not escape this method: they are
        /// logged through plog.
        /// </summary>
        public void ProcessarIntegracaoCYVELOR_GerarColeta(DAL.Contexto.Transacao pTransacao, Maintenance.LogIncluir plog)
        {
            try
            {
                // Only rows created within the last ParametroSistema.DiaAnteriorGerarDocumento
                // days are considered; with a value of 7, a row inserted eight days ago is no
                // longer picked up even if it is still pending.
                DateTime dDataFiltro = DateTime.Now.AddDays(-ParametroSistema.DiaAnteriorGerarDocumento);
                // This repository is built from plog.GravaLog, not from pTransacao.getContext() as
                // the other repositories here are, and its status updates are issued after
                // pTransacao.Rollback() in the failure branches.
                using (integracaocyvelor_retornoRepositorio _integracaocyvelor_retornoRepositorio = new integracaocyvelor_retornoRepositorio(plog.GravaLog))
                {
                    // Rows with situacao 1 are loaded with ToList and then sorted in memory by
                    // idintegsilv and fl_proc_id, so several returns for the same order are
                    // handled in their fl_proc_id sequence; the A branch relies on that order when
                    // it checks for earlier unfinished rows.
                    foreach (var integSilvRet in _integracaocyvelor_retornoRepositorio.Get(x => x.situacao == 1 && x.dtinc >= dDataFiltro).ToList().OrderBy(x => x.idintegsilv).ThenBy(x => x.fl_proc_id))
                    {
                        // Errors here that are outside the inner try, such as a retornows that
                        // cannot be deserialized, are only logged by the catch below; the row
                        // keeps its situacao and is read again on the next run while it stays
                        // inside the date window.
                        try
                        {
                            System.Web.Script.Serialization.JavaScriptSerializer ser = new System.Web.Script.Serialization.JavaScriptSerializer();
                            // The stored web-service response in retornows is expected to be one
                            // serialized pedido; a null result skips the row without touching its
                            // status.
                            pedido _pedido = ser.Deserialize<pedido>(integSilvRet.retornows);
                            if (_pedido != null)
                            {
                                // The CNPJ is left-padded with zeros to 14 characters to match the
                                // filial.cnpj format; a 12-digit value gains two leading zeros.
                                string cCNPJRemetente = _pedido.remetente.cnpj.ToString().PadLeft(14, '0');
                                filial _filial = new filial();
                                integracaocyvelor _integracaocyvelor = new integracaocyvelor();
                                using (integracaocyvelorRepositorio _repisitorio_integracaocyvelor_2 = new integracaocyvelorRepositorio(pTransacao.getContext()))
                                    _integracaocyvelor = _repisitorio_integracaocyvelor_2.Find(integSilvRet.idintegsilv);
                                using (filialRepositorio _filialRepositorio = new filialRepositorio(pTransacao.getContext()))
                                {
                                    // Only an active filial (ativoinativo == 1) with the sender's
                                    // CNPJ qualifies; when several match, the first one returned
                                    // is used.
                                    _filial = _filialRepositorio.Get(x => x.cnpj == cCNPJRemetente && x.ativoinativo == 1).FirstOrDefault();
                                }                           
                                // Without a filial there is nothing to import into, so the row is
                                // marked with situacao 3 and a message naming the order number,
                                // and processing moves to the next row before any transaction is
                                // begun.
                                if (_filial == null)
                                {
                                    var updRetorno_interno = _integracaocyvelor_retornoRepositorio.Find(integSilvRet.id);
                                    updRetorno_interno.situacao = 3;
                                    updRetorno_interno.mensagemimportacao = string.Format("Processo Abortado! Não foi possível definir a filial para o número de pedido {0}.", _integracaocyvelor.num_pedido.ToString());
                                    _integracaocyvelor_retornoRepositorio.Atualizar(updRetorno_interno, new string[] { "situacao", "mensagemimportacao" });
                                    _integracaocyvelor_retornoRepositorio.SaveAll();
                                    continue;
                                }
                                // Action codes other than I, A and C are rejected the same way,
                                // again before the transaction starts.
                                List<string> lAcoesHomolagadas = new List<string>() { "I", "A", "C" };
                                if (!lAcoesHomolagadas.Contains(integSilvRet.acao))
                                {
                                    var updRetorno_interno = _integracaocyvelor_retornoRepositorio.Find(integSilvRet.id);
                                    updRetorno_interno.situacao = 3;
                                    updRetorno_interno.mensagemimportacao = string.Format("Processo Abortado! Ação {0} não foi homologada.", integSilvRet.acao);
                                    _integracaocyvelor_retornoRepositorio.Atualizar(updRetorno_interno, new string[] { "situacao", "mensagemimportacao" });
                                    _integracaocyvelor_retornoRepositorio.SaveAll();
                                    continue;
                                }
                                try
                                {
                                    // Everything from here to Commit runs in one transaction so
                                    // the import, the XML documents and the coleta link are rolled
                                    // back together when any step fails.
                                    pTransacao.Begin();
                                    if (integSilvRet.acao == "I")
                                    {
                                        using (fnc_importarpedidocyvelor_processarFuncao _funcao = new fnc_importarpedidocyvelor_processarFuncao(pTransacao.getContext()))
                                        {
                                            var _remetente = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(_pedido.remetente);
                                            var _destinatario = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(_pedido.destinatario);
                                            var _itens = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(_pedido.itens);

                                            // Both dates stay null unless they parse exactly; a
                                            // value with day/month/four-digit year and hour:minute
                                            // matches the first format, a bare day/month/year
                                            // matches the second and yields midnight, and any
                                            // other text is passed on as null rather than failing
                                            // the row.
                                            DateTime? _dt_entrega = null, _dt_hr_coleta = null;
                                            DateTime _datahora;
                                            string[] lFormatos = new string[] { "dd/MM/yyyy HH:mm", "dd/MM/yyyy" };
                                            // The pt-BR culture fixes the slash separator and
                                            // day-first reading, so the parse does not depend on
                                            // the server's regional settings.
                                            if (DateTime.TryParseExact(_pedido.dt_entrega, lFormatos, new System.Globalization.CultureInfo("pt-BR"), System.Globalization.DateTimeStyles.None, out _datahora))
                                                _dt_entrega = _datahora;
                                            if (DateTime.TryParseExact(_pedido.dt_hr_coleta, lFormatos, new System.Globalization.CultureInfo("pt-BR"), System.Globalization.DateTimeStyles.None, out _datahora))
                                                _dt_hr_coleta = _datahora;

                                            // Arguments are the filial keys, the integration and
                                            // return row ids, the order number, the two optional
                                            // dates, the three JSON payloads and a final constant
                                            // 1 whose meaning lies in the database function.
                                            fnc_importarpedidocyvelor_processar _fnc_importarpedidocyvelor_processar = _funcao.Executar(
                                                                          _filial.grupo
                                                                        , _filial.empresa
                                                                        , _filial.codigo
                                                                        , integSilvRet.idintegsilv
                                                                        , integSilvRet.id
                                                                        , _pedido.num_pedido.ToString()
                                                                        , _dt_entrega
                                                                        , _dt_hr_coleta
                                                                        , _remetente
                                                                        , _destinatario
                                                                        , _itens
                                                                        , 1
                                                                        );
                                            // When the function reports an error, its own message
                                            // is stored on the return row as the reason.
                                            if (_fnc_importarpedidocyvelor_processar.erro)
                                            {
                                                pTransacao.Rollback();
                                                var updRetorno_interno = _integracaocyvelor_retornoRepositorio.Find(integSilvRet.id);
                                                updRetorno_interno.situacao = 3;
                                                updRetorno_interno.mensagemimportacao = _fnc_importarpedidocyvelor_processar.mensagem;
                                                _integracaocyvelor_retornoRepositorio.Atualizar(updRetorno_interno, new string[] { "situacao", "mensagemimportacao" });
                                                _integracaocyvelor_retornoRepositorio.SaveAll();
                                                continue;
                                            }
                                            // Copies the keys produced by the import into the
                                            // in-memory header so the billing step below works on
                                            // the coleta that was just created.
                                            _integracaocyvelor.grupo = _fnc_importarpedidocyvelor_processar.grupo;
                                            _integracaocyvelor.empresa = _fnc_importarpedidocyvelor_processar.empresa;
                                            _integracaocyvelor.filial = _fnc_importarpedidocyvelor_processar.filial;
                                            _integracaocyvelor.unidade = _fnc_importarpedidocyvelor_processar.unidade;
                                            _integracaocyvelor.diferenciadornumero = _fnc_importarpedidocyvelor_processar.diferenciadornumero;
                                            _integracaocyvelor.serie = _fnc_importarpedidocyvelor_processar.serie;
                                            _integracaocyvelor.numero = _fnc_importarpedidocyvelor_processar.numero;
                                        }
                                    }
                                    if (integSilvRet.acao == "A" || integSilvRet.acao == "I")
                                    {
                                        if (integSilvRet.acao == "A")
                                        {
                                            // An A row waits while an earlier row of the same
                                            // order (lower fl_proc_id) is still at situacao 1 or
                                            // 3; it is rolled back and skipped without a status
                                            // change, so later runs retry it once the earlier row
                                            // has moved on.
                                            var _numero_anterior = _integracaocyvelor_retornoRepositorio.Get(x => x.idintegsilv == integSilvRet.idintegsilv && x.id != integSilvRet.id && x.fl_proc_id < integSilvRet.fl_proc_id && (x.situacao == 1 || x.situacao == 3)).FirstOrDefault();
                                            if (_numero_anterior != null)
                                            {
                                                pTransacao.Rollback();
                                                continue;
                                            }
                                        }
                                        if (_integracaocyvelor.numero == null)
                                        {
                                            pTransacao.Rollback();
                                            var updRetorno_interno = _integracaocyvelor_retornoRepositorio.Find(integSilvRet.id);
                                            updRetorno_interno.situacao = 3;
                                            updRetorno_interno.mensagemimportacao = string.Format("Processo Abortado! Não foi encontrada coleta com o número de pedido {0}.", _integracaocyvelor.num_pedido.ToString());
                                            _integracaocyvelor_retornoRepositorio.Atualizar(updRetorno_interno, new string[] { "situacao", "mensagemimportacao" });
                                            _integracaocyvelor_retornoRepositorio.SaveAll();
                                            continue;
                                        }
                                        List<string> lColeta = new List<string>();
                                        // Each billing entry carries an XML document that is
                                        // registered and then linked to the coleta; the first
                                        // failure rolls back, records situacao 3 on the row and
                                        // leaves the loop with break.
                                        foreach (var _fatura in _pedido.faturamento)
                                        {
                                            // An empty XML aborts the row with a message naming
                                            // the order and coleta numbers.
                                            if (String.IsNullOrEmpty(_fatura.xml))
                                            {
                                                pTransacao.Rollback();
                                                var updRetorno_interno = _integracaocyvelor_retornoRepositorio.Find(integSilvRet.id);
                                                updRetorno_interno.situacao = 3;
                                                updRetorno_interno.mensagemimportacao = string.Format("Processo Abortado! Não foi possível incluir os itens de faturamento, número de pedido {0}, coleta número {1}.", _integracaocyvelor.num_pedido.ToString(), _integracaocyvelor.numero);
                                                _integracaocyvelor_retornoRepositorio.Atualizar(updRetorno_interno, new string[] { "situacao", "mensagemimportacao" });
                                                _integracaocyvelor_retornoRepositorio.SaveAll();
                                                break;
                                            }

                                            XmlDocument xmlDocEnviar = new XmlDocument();
                                            // LoadXml throws on malformed XML; since this line is
                                            // outside the inner try, such an exception reaches the
                                            // outer catch, which rolls back and records the
                                            // exception text on the row.
                                            xmlDocEnviar.LoadXml(_fatura.xml);

                                            // Registers the XML as an electronic document for the
                                            // header's grupo, empresa and filial with the order
                                            // number and the constant 14; an empty or null return
                                            // string is treated as failure.
                                            string _xmlretorno = IncluirXmlDocumentoEletronico(pTransacao, plog
                                                                                            , (int)_integracaocyvelor.grupo
                                                                                            , (int)_integracaocyvelor.empresa
                                                                                            , (int)_integracaocyvelor.filial
                                                                                            , xmlDocEnviar
                                                                                            , _pedido.num_pedido.ToString()
                                                                                            , 14
                                            );
                                            if (String.IsNullOrEmpty(_xmlretorno))
                                            {
                                                pTransacao.Rollback();
                                                var updRetorno_interno = _integracaocyvelor_retornoRepositorio.Find(integSilvRet.id);
                                                updRetorno_interno.situacao = 3;
                                                updRetorno_interno.mensagemimportacao = string.Format("Processo Abortado! Não foi possível incluir os itens de faturamento, número de pedido {0}, coleta número {1}.", _integracaocyvelor.num_pedido.ToString(), _integracaocyvelor.numero);
                                                _integracaocyvelor_retornoRepositorio.Atualizar(updRetorno_interno, new string[] { "situacao", "mensagemimportacao" });
                                                _integracaocyvelor_retornoRepositorio.SaveAll();
                                                break;
                                            }
                                            // The returned string is also the XML passed to the
                                            // coleta import function below.
                                            lColeta.Add(_xmlretorno);
                                            try
                                            {
                                                // Links the registered document to the coleta
                                                // identified by the seven header keys; the trailing
                                                // constants 1, true, true, 0 and 2 are passed as
                                                // given to the database function.
                                                using (fnc_coleta_importarxmlFuncao _fnc_coleta_importarxml = new fnc_coleta_importarxmlFuncao(pTransacao.getContext()))
                                                {
                                                    fnc_coleta_importarxml _fc = _fnc_coleta_importarxml.Executar((int)_integracaocyvelor.grupo, (int)_integracaocyvelor.empresa, (int)_integracaocyvelor.filial
                                                                                             , (int)_integracaocyvelor.unidade, (int)_integracaocyvelor.diferenciadornumero, (int)_integracaocyvelor.serie
                                                                                             , (int)_integracaocyvelor.numero
                                                                                             , 1
                                                                                             , _xmlretorno
                                                                                             , true
                                                                                             , true
                                                                                             , 0
                                                                                             , 2);
                                                    // A function-reported error stores the function's
                                                    // message on the row and stops processing further
                                                    // billing entries.
                                                    if (_fc.erro)
                                                    {
                                                        pTransacao.Rollback();
                                                        var updRetorno_interno = _integracaocyvelor_retornoRepositorio.Find(integSilvRet.id);
                                                        updRetorno_interno.situacao = 3;
                                                        updRetorno_interno.mensagemimportacao = _fc.mensagem;
                                                        _integracaocyvelor_retornoRepositorio.Atualizar(updRetorno_interno, new string[] { "situacao", "mensagemimportacao" });
                                                        _integracaocyvelor_retornoRepositorio.SaveAll();
                                                        break;
                                                    }
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                // Exceptions from the link step are logged, rolled
                                                // back and stored on the row as Message,
                                                // InnerException and StackTrace text, with any null
                                                // part written as an empty string.
                                                pTransacao.Rollback();
                                                plog.GravarLog(enuTipoLog.ERRO, this.ToString() + ".ProcessarIntegracaoCYVELOR_GerarColeta", null, null, null, null, null, null, null, null, null, null, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte, null);
                                                var _Message = ex.Message == null ? "" : ex.Message.ToString();
                                                var _InnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                                                var _StackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                                                var updRetorno_interno = _integracaocyvelor_retornoRepositorio.Find(integSilvRet.id);
                                                updRetorno_interno.situacao = 3;
                                                updRetorno_interno.mensagemimportacao = string.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};", _Message, _InnerException, _StackTrace);
                                                _integracaocyvelor_retornoRepositorio.Atualizar(updRetorno_interno, new string[] { "situacao", "mensagemimportacao" });
                                                _integracaocyvelor_retornoRepositorio.SaveAll();
                                                break;
                                            }
                                        }
                                    }
                                    // C needs an existing coleta on the stored header and calls
                                    // the same processing function with the dates and JSON
                                    // payloads null, so only the keys and order number are
                                    // supplied.
                                    if (integSilvRet.acao == "C")
                                    {
                                        if (_integracaocyvelor.numero == null)
                                        {
                                            pTransacao.Rollback();
                                            var updRetorno_interno = _integracaocyvelor_retornoRepositorio.Find(integSilvRet.id);
                                            updRetorno_interno.situacao = 3;
                                            updRetorno_interno.mensagemimportacao = string.Format("Processo Abortado! Não foi encontrada coleta com o número de pedido {0}.", _integracaocyvelor.num_pedido.ToString());
                                            _integracaocyvelor_retornoRepositorio.Atualizar(updRetorno_interno, new string[] { "situacao", "mensagemimportacao" });
                                            _integracaocyvelor_retornoRepositorio.SaveAll();
                                            continue;
                                        }
                                        using (fnc_importarpedidocyvelor_processarFuncao _funcao = new fnc_importarpedidocyvelor_processarFuncao(pTransacao.getContext()))
                                        {
                                            fnc_importarpedidocyvelor_processar _fnc_importarpedidocyvelor_processar = _funcao.Executar(
                                                                          (int)_integracaocyvelor.grupo
                                                                        , (int)_integracaocyvelor.empresa
                                                                        , (int)_integracaocyvelor.filial
                                                                        , integSilvRet.idintegsilv
                                                                        , integSilvRet.id
                                                                        , _pedido.num_pedido.ToString()
                                                                        , null, null, null, null, null
                                                                        , 1
                                                                        );
                                            if (_fnc_importarpedidocyvelor_processar.erro)
                                            {
                                                pTransacao.Rollback();
                                                var updRetorno_interno = _integracaocyvelor_retornoRepositorio.Find(integSilvRet.id);
                                                updRetorno_interno.situacao = 3;
                                                updRetorno_interno.mensagemimportacao = _fnc_importarpedidocyvelor_processar.mensagem;
                                                _integracaocyvelor_retornoRepositorio.Atualizar(updRetorno_interno, new string[] { "situacao", "mensagemimportacao" });
                                                _integracaocyvelor_retornoRepositorio.SaveAll();
                                                continue;
                                            }
                                        }
                                    }
                                    // Reached after the action branches finish; the branches that
                                    // end in continue roll back before leaving and do not get
                                    // here.
                                    pTransacao.Commit();
                                }
                                catch (Exception ex)
                                {
                                    // Any exception inside the transaction, including XML parse
                                    // errors, rolls everything back and then records the exception
                                    // details on the return row with situacao 3.
                                    pTransacao.Rollback();
                                    plog.GravarLog(enuTipoLog.ERRO, this.ToString() + ".ProcessarIntegracaoCYVELOR_GerarColeta", null, null, null, null, null, null, null, null, null, null, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte, null);
                                    var _Message = ex.Message == null ? "" : ex.Message.ToString();
                                    var _InnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                                    var _StackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                                    var updRetorno_interno = _integracaocyvelor_retornoRepositorio.Find(integSilvRet.id);
                                    updRetorno_interno.situacao = 3;
                                    updRetorno_interno.mensagemimportacao = string.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};", _Message, _InnerException, _StackTrace);
                                    _integracaocyvelor_retornoRepositorio.Atualizar(updRetorno_interno, new string[] { "situacao", "mensagemimportacao" });
                                    _integracaocyvelor_retornoRepositorio.SaveAll();
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Logs and swallows the error so one bad row does not stop the
                            // remaining rows.
                            plog.GravarLog(enuTipoLog.ERRO, this.ToString() + ".ProcessarIntegracaoCYVELOR_GerarColeta", null, null, null, null, null, null, null, null, null, null, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte, null);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches failures outside the per-row handling, such as the initial query, so the
                // method itself does not throw.
                plog.GravarLog(enuTipoLog.ERRO, this.ToString() + ".ProcessarIntegracaoCYVELOR_GerarColeta", null, null, null, null, null, null, null, null, null, null, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte, null);
            }
        }

        /// <summary>
        /// Synchronous wrapper for a GET of the pending orders; the caller gets a retornoWSCyvelor
        /// whose erro flag must be checked before using jsonRetorno.
        /// </summary>
        public retornoWSCyvelor TransmitirGetPedidos(string pToken, string pUrlWebService)
        {
            var task = WebServiceCyvelorConsumir(enuTipoMetodo.GET, pToken, pUrlWebService, null);
            // Spins until the asynchronous call completes and then reads Result; because
            // WebServiceCyvelorConsumir catches its own exceptions, the result normally carries
            // the error instead of Result throwing.
            while (!task.IsCompleted) { /* Aguarda o término do método assíncrono...*/ }
            return task.Result;
        }

        /// <summary>
        /// Synchronous wrapper that POSTs the order identifiers in pEnvio.orders back to the
        /// service, using the same spin-and-wait as the GET wrapper.
        /// </summary>
        public retornoWSCyvelor TransmitirPostProcessarFila(string pToken, string pUrlWebService, envPostProcessaFila pEnvio)
        {
            var task = WebServiceCyvelorConsumir(enuTipoMetodo.POST, pToken, pUrlWebService, pEnvio);
            while (!task.IsCompleted) { /* Aguarda o término do método assíncrono...*/ }
            return task.Result;
        }

        /// <summary>
        /// Sends one request and folds every outcome into retornoWSCyvelor: erro false with the raw
        /// body in jsonRetorno on a success status, erro true with a message on a failure status or
        /// exception.
        /// </summary>
        public async Task<retornoWSCyvelor> WebServiceCyvelorConsumir(enuTipoMetodo pTipoMetodo, string pToken, string pUrlWebService, object pXmlEnvio)
        {
            retornoWSCyvelor retornoWS = new retornoWSCyvelor();
            try
            {
                var urlAcaoValidarDocumento = pUrlWebService;
                // The token is sent as a custom header named token on every request made by this
                // client.
                HttpClient client = new HttpClient();
                client.DefaultRequestHeaders.Add("token", pToken);
                // 300000 milliseconds gives each request a five-minute timeout; exceeding it
                // surfaces as an exception handled by the catch below.
                client.Timeout = TimeSpan.FromMilliseconds((double)300000);

                HttpResponseMessage response = null;
                if (pTipoMetodo == enuTipoMetodo.POST)
                {
                    // For POST, pXmlEnvio must be an envPostProcessaFila; anything else makes the
                    // cast throw, which the catch turns into an error result. Orders 10 and 20
                    // become "10,20".
                    string stringOrders = string.Join(",", ((envPostProcessaFila)pXmlEnvio).orders);
                    // jsonEnvio keeps a readable copy of what was sent, such as orders=[10,20],
                    // while the wire body is form-encoded.
                    retornoWS.jsonEnvio = string.Format("orders=[{0}]", stringOrders);
                    // The identifiers travel as a single form field named orders holding the
                    // comma-joined list.
                    var content = new FormUrlEncodedContent(new[]
                    {
                            new KeyValuePair<string, string>(
                                    "orders", stringOrders)
                        });
                    response = await client.PostAsync(urlAcaoValidarDocumento, content);
                }
                else
                {
                    // Only the GET asks for application/json through the Accept header; the POST
                    // relies on the service's default.
                    client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    response = await client.GetAsync(urlAcaoValidarDocumento);
                }
                // A non-success status returns early with erro true and a message built from the
                // URL and the request message, leaving jsonRetorno unset.
                if (!response.IsSuccessStatusCode)
                {
                    retornoWS.erro = true;
                    retornoWS.mensagem = string.Format("Não foi possível consumir o Web Service {0}: {1}.", pUrlWebService, response.RequestMessage);
                    return retornoWS;
                }
                retornoWS.erro = false;
                // The body is returned as text; parsing it is left to the caller.
                retornoWS.jsonRetorno = await response.Content.ReadAsStringAsync();
            }
            catch (Exception ex)
            {
                // Each part of the exception text falls back to an empty string when null so the
                // formatted message can still be built.
                var _Message = ex.Message == null ? "" : ex.Message.ToString();
                var _InnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                var _StackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                var connectionString = ConfigurationManager.ConnectionStrings["ConnDB"].ConnectionString;

                retornoWS.erro = true;
                // The message lists Message, InnerException and StackTrace on separate lines using
                // the platform newline.
                retornoWS.mensagem = string.Format("Message: {0},"
                                                    + System.Environment.NewLine + " InnerException: {1}," + System.Environment.NewLine + " StackTrace: {2}.", _Message, _InnerException, _StackTrace);
            }
            // Reached after a success or after the catch; the failure-status path has already
            // returned above.
            return retornoWS;
        }

    }
}
