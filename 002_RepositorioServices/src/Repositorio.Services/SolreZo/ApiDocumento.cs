/*
 * Serves a web API that reads fiscal documents, moves pickup orders ("coleta") through
 * association, pass, perform and finalize steps, records occurrences with optional
 * proof-of-delivery files against transport documents, and registers suppliers, drivers and
 * vehicles. Each public entry point opens its own Transacao, hooks the shared LogIncluir into it,
 * validates the input, then calls database functions and repositories through that one context.
 * Query and association entry points first check the API licence and return early on failure,
 * while the three registration entry points skip that check. Errors come back to the caller as
 * erro/mensagem fields on the response object rather than as exceptions.
 */
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Funcoes;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.SolreZo.ApiDocumento;
using Repositorio.Entidades.SolreZo.ApiDocumento.AssociacaoColeta;
using Repositorio.Entidades.SolreZo.ApiDocumento.AssociacaoOcorrencia;
using Repositorio.Entidades.SolreZo.ApiDocumento.Cadastro;
using Repositorio.Entidades.TelnetoIntegra.Licenca;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.Helpers.Licenca;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Repositorio.Services.SolreZo {

    /// <summary>
    /// Holds no per-request state: the four fields are set once in the constructor and shared by
    /// every call, while each public method builds its own Transacao, so one instance can serve
    /// calls one after another without state carrying over between them.
    /// </summary>
    public class ApiDocumento
    {
        /// <summary>
        /// Event log name passed to LogIncluir, LicencaAPI and every GravarLog call, so log entries
        /// from all methods of this class land in the same Windows event log.
        /// </summary>
        private string EventoWindowsLog;
        /// <summary>
        /// Event source name paired with EventoWindowsLog in every log call and in the default
        /// parameter object built when none is supplied.
        /// </summary>
        private string EventoWindowsFonte;
        /// <summary>
        /// System parameters whose logDebug, logError, logWarning and logSQL flags configure the
        /// logger, and which are also handed to LicencaAPI for each licence check.
        /// </summary>
        private Repositorio.Services.Maintenance.SolreZo ParametroSistema;
        /// <summary>
        /// Logger created once in the constructor; its GravaLog method is attached to each
        /// Transacao as the procedure log, and GravarLog records every caught error.
        /// </summary>
        private LogIncluir log;

        /// <summary>
        /// The two event log strings are stored before the parameter object is resolved because the
        /// fallback constructor call reads them, and the logger must come last because it reads the
        /// log flags from whichever parameter object ended up in ParametroSistema.
        /// </summary>
        public ApiDocumento(Repositorio.Services.Maintenance.SolreZo pParametroSistema, string pEventoWindowsLog, string pEventoWindowsFonte)
        {
            this.EventoWindowsLog = pEventoWindowsLog;
            this.EventoWindowsFonte = pEventoWindowsFonte;
            // With no parameter object supplied, a default one is built from the event log names,
            // so ParametroSistema is never null afterwards and the logger line below can read its
            // flags.
            if (pParametroSistema == null)
            {
                this.ParametroSistema = new Repositorio.Services.Maintenance.SolreZo(EventoWindowsLog, EventoWindowsFonte, null, false, null);
            }
            else
            {
                this.ParametroSistema = pParametroSistema;
            }

            //instanciando a csrlog para a gravação do log
            log = new LogIncluir(enuCodigoServico.SolreZo, this.EventoWindowsLog, this.EventoWindowsFonte, null, true, ParametroSistema.logDebug, ParametroSistema.logError, ParametroSistema.logWarning, ParametroSistema.logSQL);
        }


        /// <summary>
        /// Returns the documents matching the filter, each enriched with taxes, costs and items;
        /// every failure is reported through retorno.erro and retorno.mensagem instead of being
        /// thrown.
        /// </summary>
        public retornoWsDocumento ConsultaDocumentos(int pGrupo,
                                                     int pEmpresa,
                                                     BuscarDocumentos pRequestData)
        {
            retornoWsDocumento retorno = new retornoWsDocumento();

            Repositorio.Services.Helpers.Licenca.LicencaAPI licencaAPI = new Helpers.Licenca.LicencaAPI(log,
                                                                                                        this.EventoWindowsLog,
                                                                                                        this.EventoWindowsFonte,
                                                                                                        ParametroSistema);

            // The licence check runs before the try block, so an exception raised inside
            // ValidaLicencaAPI is not caught here; only its erro flag is turned into a response,
            // and that path writes nothing to the log.
            retStatusTokenLicenca statusTokenLicenca = licencaAPI.ValidaLicencaAPI(7, null);
            if (statusTokenLicenca.erro)
            {
                retorno.erro = true;
                retorno.mensagem = statusTokenLicenca.mensagem;
                return retorno;
            }

            // Everything from here on is caught below: ArgumentException gives the bare message
            // without logging, any other exception is logged and returns a message that includes
            // inner exception and stack trace.
            try
            {
                // Missing unidade, filial or tipodocumento become 0 before being passed to the
                // database function; a null pRequestData makes these lines throw
                // NullReferenceException, which ends in the generic catch.
                int lUnidade = pRequestData.unidade.HasValue ? pRequestData.unidade.Value : 0;
                int lFilial = pRequestData.filial.HasValue ? pRequestData.filial.Value : 0;
                int lTipoDocumento = pRequestData.tipodocumento.HasValue ? pRequestData.tipodocumento.Value : 0;
                // Empty or null date strings become null; a non-empty string that cannot be parsed
                // throws FormatException, which is not an ArgumentException and therefore reaches
                // the logged generic catch, not the plain validation message.
                DateTime? lDataInicial = this.ConvertDate(pRequestData.datainicial);
                DateTime? lDataFinal = this.ConvertDate(pRequestData.datafinal);

                // Must run before the Transacao is opened, so a request with neither access keys
                // nor a full date range is rejected without touching the database.
                this.ValidaParametros(pGrupo,
                                      pEmpresa,
                                      lUnidade,
                                      lFilial,
                                      lDataInicial,
                                      lDataFinal,
                                      lTipoDocumento,
                                      pRequestData.chaveacesso);

                // One context serves the main query and every per-document cost and item query, so
                // all of them read through the same connection and transaction.
                using (Transacao contexto = new Transacao())
                {
                    // Routes procedure logging of this context into the shared logger; each entry
                    // point in this class repeats this right after opening its Transacao.
                    contexto.SetProcedureLog(log.GravaLog);

                    using (fnc_api_documentoFuncao fnc = new fnc_api_documentoFuncao(contexto.getContext()))
                    {
                        // faz a chamada da função para geração
                        List<Repositorio.Entidades.Funcoes.fnc_api_documento> documentos = fnc.Executar(pGrupo,
                                                                                                        pEmpresa,
                                                                                                        lFilial,
                                                                                                        lUnidade,
                                                                                                        lDataInicial,
                                                                                                        lDataFinal,
                                                                                                        lTipoDocumento,
                                                                                                        pRequestData.chaveacesso);

                        // Each returned row costs two further database calls (costs and items), so
                        // a result of n documents makes 2n extra calls on the same context.
                        foreach (Repositorio.Entidades.Funcoes.fnc_api_documento documento in documentos)
                        {
                            // The lote object is created only when the first document arrives, so
                            // an empty result returns retorno.lote as null rather than an empty
                            // list, and callers must test for null.
                            if (retorno.lote == null)
                            {
                                retorno.lote = new LayoutLote();
                                retorno.lote.documentos = new List<Documento>();
                            }

                            Documento documentoRetorno = new Documento();
                            documentoRetorno.grupo = documento.grupo;
                            documentoRetorno.empresa = documento.empresa;
                            documentoRetorno.filial = documento.filial;
                            documentoRetorno.unidade = documento.unidade;
                            documentoRetorno.cnpjcpfcodigoemissor = documento.cnpjcpfcodigoemissor;
                            documentoRetorno.cnpjcpfcodigo = documento.cnpjcpfcodigo;
                            documentoRetorno.diferenciadornumero = documento.diferenciadornumero;
                            documentoRetorno.serie = documento.serie;
                            documentoRetorno.numero = documento.numero;
                            documentoRetorno.tipodocumento = documento.tipodocumento;
                            documentoRetorno.chaveacesso = documento.chaveacesso;
                            // Issue date is rendered as ISO day only, for example 2024-03-05,
                            // dropping any time part; entry date below uses the same format but
                            // stays null when absent.
                            documentoRetorno.dtemissao = documento.dtemissao.ToString("yyyy-MM-dd");
                            documentoRetorno.dtentrada = (documento.dtentrada == null ? (string)null : documento.dtentrada.Value.ToString("yyyy-MM-dd"));
                            documentoRetorno.situacaodocumento = documento.situacaodocumento;
                            documentoRetorno.dtcancelamento = documento.dtcancelamento.ToString();
                            documentoRetorno.modelo = documento.modelo;
                            documentoRetorno.naturezaoperacao = documento.naturezaoperacao;
                            documentoRetorno.valortotalmercadoria = documento.valortotalmercadoria;
                            documentoRetorno.valortotaldocumento = documento.valortotaldocumento;
                            documentoRetorno.ufdocumento = documento.ufdocumento;
                            documentoRetorno.usuarioemissor = documento.usuarioemissor;
                            documentoRetorno.nomeusuarioemissor = documento.nomeusuarioemissor;
                            documentoRetorno.tipooperacao = documento.tipooperacao;
                            documentoRetorno.descricaotipooperacao = documento.descricaotipooperacao;

                            // Taxes need no extra query: every tax column already arrives on the
                            // document row and is copied into a nested Imposto object.
                            documentoRetorno.imposto = this.ConsultaDocumentosImposto(documento);
                            // Costs and items are fetched per document with the document's
                            // composite key; both helpers return null, not an empty list, when
                            // nothing is found.
                            documentoRetorno.custo = this.ConsultaDocumentosCusto(contexto, documento);
                            documentoRetorno.itens = this.ConsultaDocumentosItens(contexto, documento);

                            retorno.lote.documentos.Add(documentoRetorno);
                        }                                
                    }
                }

            }
            catch (ArgumentException err)
            {
                // ArgumentException comes from ValidaParametros, so its message is already meant
                // for the caller and is returned as is, without logging or stack trace.
                retorno.erro = true;
                retorno.mensagem = err.Message;
            }
            catch (Exception err)
            {
                // Unexpected failures are logged as errors with the method name, and the reply
                // carries message, inner exception and stack trace joined with CRLF separators.
                log.GravarLog(enuTipoLog.Error, this.ToString() + ".ConsultaDocumentos", err, true, this.EventoWindowsLog, EventoWindowsFonte);
                string lMenssage = err.Message == null ? "" : err.Message.ToString();
                string lInnerException = err.InnerException == null ? "" : err.InnerException.ToString();
                string lStackTrace = err.StackTrace == null ? "" : err.StackTrace.ToString();
                retorno.erro = true;
                retorno.mensagem = string.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2}", lMenssage, lInnerException, lStackTrace);
            }

            return retorno;
        }

        /// <summary>
        /// Pure field-by-field copy of the ICMS, ISS, INSS, IRRF, PIS, COFINS, CSLL, IPI and
        /// approximate-tax columns of one document row into the Imposto response object; no
        /// conversion or rounding happens, so values keep whatever precision the database function
        /// returned.
        /// </summary>
        private Imposto ConsultaDocumentosImposto(Repositorio.Entidades.Funcoes.fnc_api_documento pDocumento)
        {
            Imposto retorno = new Imposto();
            retorno.percbasecalculoicms = pDocumento.percbasecalculoicms;
            retorno.valorbasecalculoicms = pDocumento.valorbasecalculoicms;
            retorno.valorbasereduzidaicms = pDocumento.valorbasereduzidaicms;
            retorno.percaliquotaicms = pDocumento.percaliquotaicms;
            retorno.valoricms = pDocumento.valoricms;
            retorno.valoricmsoutros = pDocumento.valoricmsoutros;
            retorno.valoricmsisento = pDocumento.valoricmsisento;
            retorno.percbasecalculoicmssubstituicaotributaria = pDocumento.percbasecalculoicmssubstituicaotributaria;
            retorno.valorbasecalculoicmssubstituicaotributaria = pDocumento.valorbasecalculoicmssubstituicaotributaria;
            retorno.percaliquotaicmssubstituicaotributaria = pDocumento.percaliquotaicmssubstituicaotributaria;
            retorno.valoricmssubstituicaotributaria = pDocumento.valoricmssubstituicaotributaria;
            retorno.valoricmssubstituicaotributariaobservacaoicms = pDocumento.valoricmssubstituicaotributariaobservacaoicms;
            retorno.valorbaseicmsretido = pDocumento.valorbaseicmsretido;
            retorno.valoricmsretido = pDocumento.valoricmsretido;
            retorno.situacaotributariaicms = pDocumento.situacaotributariaicms;
            retorno.valorbaseicmsdiferencaaliquotaestado = pDocumento.valorbaseicmsdiferencaaliquotaestado;
            retorno.valoricmsdiferencaaliquotaestado = pDocumento.valoricmsdiferencaaliquotaestado;
            retorno.percbasecalculoicmssubstituicaotributariarepetidasprestacoes = pDocumento.percbasecalculoicmssubstituicaotributariarepetidasprestacoes;
            retorno.valorbasecalculoicmssubstituicaotributariarepetidasprestacoes = pDocumento.valorbasecalculoicmssubstituicaotributariarepetidasprestacoes;
            retorno.percaliquotaicmssubstituicaotributariarepetidasprestacoes = pDocumento.percaliquotaicmssubstituicaotributariarepetidasprestacoes;
            retorno.valoricmssubstituicaotributariarepetidasprestacoes = pDocumento.valoricmssubstituicaotributariarepetidasprestacoes;
            retorno.valorbasecalculoicmscreditopresumido = pDocumento.valorbasecalculoicmscreditopresumido;
            retorno.percaliquotaicmscreditopresumido = pDocumento.percaliquotaicmscreditopresumido;
            retorno.valoricmscreditopresumido = pDocumento.valoricmscreditopresumido;
            retorno.valorbasecalculoaproveitamentocreditoicms = pDocumento.valorbasecalculoaproveitamentocreditoicms;
            retorno.percaliquotaaproveitamentocreditoicms = pDocumento.percaliquotaaproveitamentocreditoicms;
            retorno.valoraproveitamentocreditoicms = pDocumento.valoraproveitamentocreditoicms;
            retorno.valordesoneracaoicms = pDocumento.valordesoneracaoicms;
            retorno.valoricmsclienteregimedistintoobservacaoicms = pDocumento.valoricmsclienteregimedistintoobservacaoicms;
            retorno.percreducaobasecalculoicmsoutrauf = pDocumento.percreducaobasecalculoicmsoutrauf;
            retorno.valorbasecalculoicmsoutrauf = pDocumento.valorbasecalculoicmsoutrauf;
            retorno.percaliquotaicmsoutrauf = pDocumento.percaliquotaicmsoutrauf;
            retorno.valoricmsoutrauf = pDocumento.valoricmsoutrauf;
            retorno.valorbasecalculoicmsufterminoprestacao = pDocumento.valorbasecalculoicmsufterminoprestacao;
            retorno.percaliquotaicmsinternaufterminoprestacao = pDocumento.percaliquotaicmsinternaufterminoprestacao;
            retorno.valoricmsufinternaterminoprestacao = pDocumento.valoricmsufinternaterminoprestacao;
            retorno.valoricmspartilha = pDocumento.valoricmspartilha;
            retorno.percpartilhaicmsufterminoprestacao = pDocumento.percpartilhaicmsufterminoprestacao;
            retorno.valoricmsufterminoprestacao = pDocumento.valoricmsufterminoprestacao;
            retorno.valoricmsufinicioprestacao = pDocumento.valoricmsufinicioprestacao;
            retorno.percaliquotaicmsfundocombatepobrezaufterminoprestacao = pDocumento.percaliquotaicmsfundocombatepobrezaufterminoprestacao;
            retorno.valoricmsfundocombatepobrezaufterminoprestacao = pDocumento.valoricmsfundocombatepobrezaufterminoprestacao;
            retorno.valorbasecalculoiss = pDocumento.valorbasecalculoiss;
            retorno.percaliquotaiss = pDocumento.percaliquotaiss;
            retorno.valoriss = pDocumento.valoriss;
            retorno.valorbaseissretido = pDocumento.valorbaseissretido;
            retorno.percaliquotaissretido = pDocumento.percaliquotaissretido;
            retorno.valorissretido = pDocumento.valorissretido;
            retorno.valorbaseissdevidomunicipioincidenciaimposto = pDocumento.valorbaseissdevidomunicipioincidenciaimposto;
            retorno.percaliquotaissdevidomunicipioincidenciaimposto = pDocumento.percaliquotaissdevidomunicipioincidenciaimposto;
            retorno.valorissdevidomunicipioincidenciaimposto = pDocumento.valorissdevidomunicipioincidenciaimposto;
            retorno.percbaseinss = pDocumento.percbaseinss;
            retorno.valorbaseinss = pDocumento.valorbaseinss;
            retorno.percaliquotainss = pDocumento.percaliquotainss;
            retorno.valorinss = pDocumento.valorinss;
            retorno.valorbaseinssretido = pDocumento.valorbaseinssretido;
            retorno.percaliquotainssretido = pDocumento.percaliquotainssretido;
            retorno.valorinssretido = pDocumento.valorinssretido;
            retorno.valorbaseirrf = pDocumento.valorbaseirrf;
            retorno.percaliquotairrf = pDocumento.percaliquotairrf;
            retorno.valorirrf = pDocumento.valorirrf;
            retorno.valorbaseirrfretido = pDocumento.valorbaseirrfretido;
            retorno.percaliquotairrfretido = pDocumento.percaliquotairrfretido;
            retorno.valorirrfretido = pDocumento.valorirrfretido;
            retorno.valorbaseimpostoexterior = pDocumento.valorbaseimpostoexterior;
            retorno.valorimpostoexterior = pDocumento.valorimpostoexterior;
            retorno.valoriof = pDocumento.valoriof;
            retorno.valorbasecalculoaproximadotributos = pDocumento.valorbasecalculoaproximadotributos;
            retorno.percaliquotavaloraproximadotributos = pDocumento.percaliquotavaloraproximadotributos;
            retorno.valoraproximadotributos = pDocumento.valoraproximadotributos;
            retorno.percaliquotavaloraproximadotributosmunicipal = pDocumento.percaliquotavaloraproximadotributosmunicipal;
            retorno.valoraproximadotributosmunicipal = pDocumento.valoraproximadotributosmunicipal;
            retorno.percaliquotavaloraproximadotributosestadual = pDocumento.percaliquotavaloraproximadotributosestadual;
            retorno.valoraproximadotributosestadual = pDocumento.valoraproximadotributosestadual;
            retorno.percaliquotavaloraproximadotributosfederal = pDocumento.percaliquotavaloraproximadotributosfederal;
            retorno.valoraproximadotributosfederal = pDocumento.valoraproximadotributosfederal;
            retorno.valorbasepis = pDocumento.valorbasepis;
            retorno.percaliquotapis = pDocumento.percaliquotapis;
            retorno.valorpis = pDocumento.valorpis;
            retorno.situacaotributariapis = pDocumento.situacaotributariapis;
            retorno.valorbasecalculopisretido = pDocumento.valorbasecalculopisretido;
            retorno.percaliquotapisretido = pDocumento.percaliquotapisretido;
            retorno.valorpisretido = pDocumento.valorpisretido;
            retorno.valorbasecofins = pDocumento.valorbasecofins;
            retorno.percaliquotacofins = pDocumento.percaliquotacofins;
            retorno.valorcofins = pDocumento.valorcofins;
            retorno.situacaotributariacofins = pDocumento.situacaotributariacofins;
            retorno.valorbasecalculocofinsretido = pDocumento.valorbasecalculocofinsretido;
            retorno.percaliquotacofinsretido = pDocumento.percaliquotacofinsretido;
            retorno.valorcofinsretido = pDocumento.valorcofinsretido;
            retorno.valorbasecsll = pDocumento.valorbasecsll;
            retorno.percaliquotacsll = pDocumento.percaliquotacsll;
            retorno.valorcsll = pDocumento.valorcsll;
            retorno.valorbasecalculocsllretido = pDocumento.valorbasecalculocsllretido;
            retorno.percaliquotacsllretido = pDocumento.percaliquotacsllretido;
            retorno.valorcsllretido = pDocumento.valorcsllretido;
            retorno.valorbasepiscofinscsll = pDocumento.valorbasepiscofinscsll;
            retorno.percaliquotapiscofinscsll = pDocumento.percaliquotapiscofinscsll;
            retorno.valorpiscofinscsll = pDocumento.valorpiscofinscsll;
            retorno.valorbasepiscofinscsllretido = pDocumento.valorbasepiscofinscsllretido;
            retorno.percaliquotapiscofinscsllretido = pDocumento.percaliquotapiscofinscsllretido;
            retorno.valorpiscofinscsllretido = pDocumento.valorpiscofinscsllretido;
            retorno.valorbasecontribuicaoprevidenciaria = pDocumento.valorbasecontribuicaoprevidenciaria;
            retorno.percaliquotacontribuicaoprevidenciaria = pDocumento.percaliquotacontribuicaoprevidenciaria;
            retorno.valorcontribuicaoprevidenciaria = pDocumento.valorcontribuicaoprevidenciaria;
            retorno.valorbasecalculoirretido = pDocumento.valorbasecalculoirretido;
            retorno.percaliquotairretido = pDocumento.percaliquotairretido;
            retorno.valorirretido = pDocumento.valorirretido;
            retorno.valorbaseipi = pDocumento.valorbaseipi;
            retorno.valorbasereduzidaipi = pDocumento.valorbasereduzidaipi;
            retorno.valoripi = pDocumento.valoripi;
            retorno.valoripiisento = pDocumento.valoripiisento;
            retorno.valoripioutros = pDocumento.valoripioutros;
            retorno.valoripidevolvido = pDocumento.valoripidevolvido;
            return retorno;
        }

        /// <summary>
        /// Loads the costs of one document by grupo, empresa, filial, unidade, diferenciadornumero,
        /// serie, numero and tipodocumento through the caller's transaction, mapping each row to a
        /// Custo.
        /// </summary>
        private List<Custo> ConsultaDocumentosCusto(Transacao pTransacao, Repositorio.Entidades.Funcoes.fnc_api_documento pDocumento)
        {
            // Stays null until the first row is read, so a document without costs serialises its
            // custo field as null instead of an empty array.
            List<Custo> retorno = null;

            // The function object is disposed after each document, while pTransacao stays open and
            // is reused by the next call.
            using (fnc_api_documento_custosFuncao fnc = new fnc_api_documento_custosFuncao(pTransacao.getContext()))
            {
                // faz a chamada da função para geração
                List<Repositorio.Entidades.Funcoes.fnc_api_documento_custos> custos = fnc.Executar(pDocumento.grupo,
                                                                                                    pDocumento.empresa,
                                                                                                    pDocumento.filial,
                                                                                                    pDocumento.unidade,
                                                                                                    pDocumento.diferenciadornumero,
                                                                                                    pDocumento.serie,
                                                                                                    pDocumento.numero,
                                                                                                    pDocumento.tipodocumento);

                foreach (Repositorio.Entidades.Funcoes.fnc_api_documento_custos custo in custos)
                {
                    if (retorno == null)
                    {
                        retorno = new List<Custo>();
                    }

                    Custo custoRetorno = new Custo();
                    // Inclusion date is reduced to yyyy-MM-dd text; the other cost fields are
                    // copied without change.
                    custoRetorno.dtinc = custo.dtinc.ToString("yyyy-MM-dd");
                    custoRetorno.tipocusto = custo.tipocusto;
                    custoRetorno.descricao = custo.descricao;
                    custoRetorno.valor = custo.valor;
                    custoRetorno.tipooperacao = custo.tipooperacao;
                    custoRetorno.identificacaolivrofiscal = custo.identificacaolivrofiscal;
                    custoRetorno.numerosequenciadocumentoorigem = custo.numerosequenciadocumentoorigem;
                    custoRetorno.filialdocumentoorigem = custo.filialdocumentoorigem;
                    custoRetorno.unidadedocumentoorigem = custo.unidadedocumentoorigem;
                    custoRetorno.cnpjcpfcodigofornecedor = custo.cnpjcpfcodigofornecedor;
                    custoRetorno.razaosocialfornecedor = custo.razaosocialfornecedor;
                    custoRetorno.observacao = custo.observacao;
                    custoRetorno.sequencia = custo.sequencia;
                    custoRetorno.percsobrereceita = custo.percsobrereceita;
                    custoRetorno.percsobredespesa = custo.percsobredespesa;
                    retorno.Add(custoRetorno);
                }
            }

            return retorno;
        }

        /// <summary>
        /// Loads the items of one document; unlike costs, the lookup also passes both party
        /// identifiers and the issue date, so all of those must match the document row for items to
        /// be found.
        /// </summary>
        private List<Itens> ConsultaDocumentosItens(Transacao pTransacao, Repositorio.Entidades.Funcoes.fnc_api_documento pDocumento)
        {
            List<Itens> retorno = null;

            using (Repositorio.DAL.Funcoes.fnc_api_documento_itensFuncao fnc = new fnc_api_documento_itensFuncao(pTransacao.getContext()))
            {
                // faz a chamada da função para geração
                List<Repositorio.Entidades.Funcoes.fnc_api_documento_itens> itens = fnc.Executar(pDocumento.grupo,
                                                                                                    pDocumento.empresa,
                                                                                                    pDocumento.filial,
                                                                                                    pDocumento.unidade,
                                                                                                    pDocumento.diferenciadornumero,
                                                                                                    pDocumento.cnpjcpfcodigo,
                                                                                                    pDocumento.cnpjcpfcodigoemissor,
                                                                                                    pDocumento.dtemissao,
                                                                                                    pDocumento.serie,
                                                                                                    pDocumento.numero,
                                                                                                    pDocumento.tipodocumento);

                // Same lazy creation as the cost list: an item list is only created on the first
                // row, leaving null for documents without items.
                foreach (Repositorio.Entidades.Funcoes.fnc_api_documento_itens item in itens)
                {
                    if (retorno == null)
                    {
                        retorno = new List<Itens>();
                    }

                    Itens itemRetorno = new Itens();
                    itemRetorno.sequencia = item.sequencia;
                    // Item inclusion date is text in yyyy-MM-dd form, matching the date format
                    // used for the document and its costs.
                    itemRetorno.dtinc = item.dtinc.ToString("yyyy-MM-dd");
                    itemRetorno.descricao = item.descricao;
                    itemRetorno.quantidade = item.quantidade;
                    itemRetorno.valorunitario = item.valorunitario;
                    itemRetorno.valordesconto = item.valordesconto;
                    itemRetorno.valortotal = item.valortotal;
                    itemRetorno.cfop = item.cfop;
                    itemRetorno.tipooperacao = item.tipooperacao;
                    itemRetorno.descricaotipooperacao = item.descricaotipooperacao;
                    retorno.Add(itemRetorno);
                }
            }

            return retorno;
        }

        /// <summary>
        /// Enforces the single filter rule of the document query: access keys alone are enough,
        /// otherwise both dates are required; group, company, branch, unit and document type are
        /// accepted with any value, including the 0 used for missing ones.
        /// </summary>
        private void ValidaParametros(int pGrupo,
                                       int pEmpresa,
                                       int pFilial,
                                       int pUnidade,
                                       DateTime? pDataInicial,
                                       DateTime? pDataFinal,
                                       int pTipoDocumento,
                                       List<string> pChaveacesso)
        {
            // A null list and an empty list are treated alike, so sending chaveacesso as [] still
            // demands both dates.
            if (pChaveacesso == null || pChaveacesso.Count == 0)
            {
                if (!pDataInicial.HasValue || !pDataFinal.HasValue)
                {
                    // ArgumentException is chosen so ConsultaDocumentos can tell this expected
                    // rejection apart from real failures and answer with this text alone.
                    throw new ArgumentException("Processo Abortado! Data inicial/final é obrigatório quando não informado chave de acesso");
                }
            }

        }

        /// <summary>
        /// Turns an optional request date string into a nullable DateTime for the database
        /// function.
        /// </summary>
        private DateTime? ConvertDate(string pData)
        {
            if (string.IsNullOrEmpty(pData))
            {
                return null;
            }

            // Convert.ToDateTime parses with the current thread culture, so a string such as
            // 05/03/2024 is read day-first or month-first depending on the server's culture
            // settings.
            return Convert.ToDateTime(pData);
        }    
        
        /// <summary>
        /// Validates the pickup request and then runs the needed steps on the pickup, returning a
        /// RetornoWSAssociacao whose integrou tells whether any step was applied and erro whether
        /// something failed.
        /// </summary>
        public RetornoWSAssociacao ProcessarAcaoColeta(JsonAssociacaoColeta pJsonAssociarColeta)
        {
            RetornoWSAssociacao retorno = new RetornoWSAssociacao();
            Helpers.Licenca.LicencaAPI licencaAPI = new Helpers.Licenca.LicencaAPI(log,
                                                                                   this.EventoWindowsLog,
                                                                                   this.EventoWindowsFonte,
                                                                                   ParametroSistema);

            // Licence check with code 6 happens before any database work; on failure the caller
            // gets the licence message with integrou left at its default.
            retStatusTokenLicenca statusTokenLicenca = licencaAPI.ValidaLicencaAPI(6, null);
            if (statusTokenLicenca.erro)
            {
                retorno.erro = true;
                retorno.mensagem = statusTokenLicenca.mensagem;
                return retorno;
            }
            try
            {
                // Validation and processing share this one context, so the pickup read during
                // validation and the one read again in ProcessarAssociacao come through the same
                // transaction.
                using (Transacao contexto = new Transacao())
                {
                    contexto.SetProcedureLog(log.GravaLog);

                    try
                    {
                        // Validation failures are all plain Exception with readable messages; they
                        // are logged, integrou is set false, and only the message text goes back
                        // to the caller.
                        this.ValidarDadosAssociacaoVeiculo(contexto, pJsonAssociarColeta);
                    }
                    catch (Exception ex)
                    {
                        log.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarAcaoColeta", ex, true, this.EventoWindowsLog, this.EventoWindowsFonte);
                        string lMenssage = ex.Message == null ? "" : ex.Message.ToString();
                        string lInnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                        string lStackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                        retorno.integrou = false;
                        retorno.erro = true;
                        retorno.mensagem = string.Format("Erro solitação de associciação da coleta, Mensagem: {0}", lMenssage);
                        return retorno;
                    }

                    try
                    {
                        // The returned object comes straight from ProcessarAssociacao; the
                        // Transacao is disposed after that value is produced and before the caller
                        // receives it.
                        return ProcessarAssociacao(contexto, pJsonAssociarColeta);
                    }
                    catch (Util.Excecao.ProcessaFncIntegracaoEvneRaException ex)
                    {
                        // A failed database step raises this specific exception, which is not
                        // logged; integrou is set true while erro is also true, and the message
                        // from the database function is returned.
                        retorno.integrou = true;
                        retorno.erro = true;
                        retorno.mensagem = string.Format("Erro solitação de associciação da coleta, Mensagem: {0}", ex.Message.ToString());
                        return retorno;
                    }
                    catch (Exception ex)
                    {
                        // Any other failure inside processing is logged and reported with integrou
                        // false.
                        log.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarAcaoColeta", ex, true, this.EventoWindowsLog, this.EventoWindowsFonte);
                        string lMenssage = ex.Message == null ? "" : ex.Message.ToString();
                        string lInnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                        string lStackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                        retorno.integrou = false;
                        retorno.erro = true;
                        retorno.mensagem = string.Format("Erro solitação de associciação da coleta, Mensagem: {0}", lMenssage);
                        return retorno;
                    }
                }
            }
            catch (Exception ex)
            {
                // Outer guard for failures raised outside the two inner blocks, such as while
                // creating or disposing the Transacao or attaching the procedure log.
                log.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarAcaoColeta", ex, true, this.EventoWindowsLog, this.EventoWindowsFonte);
                string lMenssage = ex.Message == null ? "" : ex.Message.ToString();
                string lInnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string lStackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                retorno.integrou = false;
                retorno.erro = true;
                retorno.mensagem = string.Format("Erro solitação de associciação da coleta, Mensagem: {0}", lMenssage);
                return retorno;
            }
        }

        /// <summary>
        /// Throws a plain Exception with a caller-facing message at the first failed rule; checks
        /// run in this order: action range, pickup key, event date, driver, pickup existence, state
        /// against action, semaphore, cancellation, then vehicles.
        /// </summary>
        public void ValidarDadosAssociacaoVeiculo(Transacao pTransacao, JsonAssociacaoColeta pJsonAssociarVeiculo)
        {
            // Only actions 1 to 4 are accepted, matching the steps Associar, Passar, Realizar and
            // Finalizar named in the message.
            if (pJsonAssociarVeiculo.acao != 1 && pJsonAssociarVeiculo.acao != 2 && pJsonAssociarVeiculo.acao != 3 && pJsonAssociarVeiculo.acao != 4)
            {
                throw new Exception("Ação deve ser 1: Associar; 2: Passar; 3: Realizar; 4: Finalizar. Tag: acao");
            }
            if(string.IsNullOrEmpty(pJsonAssociarVeiculo.chavedocumentocoleta))
            {
                throw new Exception("Deve ser informado a Chave de coleta. Tag: chaveDocumentoColeta");
            }
            // Only the presence of dataevento is checked here; its value is not passed on by
            // ProcessarAssociacao.
            if(pJsonAssociarVeiculo.dataevento == null)
            {
                throw new Exception("Data do evento deve ser informado. Tag: dataevento");
            }

            // A driver is optional; when given it must exist in the registration table by codigo,
            // otherwise the request stops here.
            if(!string.IsNullOrEmpty(pJsonAssociarVeiculo.motorista))
            {
                using(cadastroRepositorio rep = new cadastroRepositorio(pTransacao.getContext()))
                {
                    if(rep.Get(x => x.codigo == pJsonAssociarVeiculo.motorista).FirstOrDefault() == null)
                    {
                        throw new Exception("Cadastro do motorista com código " + pJsonAssociarVeiculo.motorista + " não localizado.");
                    }
                }
            }

            // The key string is split into seven numeric parts; malformed parts become 0, which
            // then simply finds no pickup and produces the not-found message below.
            ParametrosChaveColeta chavaColeta = this.PreencheChaveDocumento(pJsonAssociarVeiculo);

            Repositorio.Entidades.Repositorios.coleta coleta = null;
            // FirstOrDefault takes one match for the seven-part key, so the composite key is
            // expected to identify a single pickup.
            using(coletaRepositorio rep = new coletaRepositorio(pTransacao.getContext()))
            {
                coleta = rep.Get(x => x.grupo == chavaColeta.Grupo
                                    && x.empresa == chavaColeta.Empresa
                                    && x.filial == chavaColeta.Filial
                                    && x.unidade == chavaColeta.Unidade
                                    && x.diferenciadornumero == chavaColeta.Diferenciador
                                    && x.serie == chavaColeta.Serie
                                    && x.numero == chavaColeta.Numero).FirstOrDefault();
            }

            // The not-found message echoes the parsed key, for example (1-2-3-4-5-6-7), which
            // shows the caller how the key string was read.
            if(coleta == null)
            {
                throw new Exception(string.Format("Coleta não localizada com a chave ({0}-{1}-{2}-{3}-{4}-{5}-{6}).",
                                                    chavaColeta.Grupo,
                                                    chavaColeta.Empresa,
                                                    chavaColeta.Filial,
                                                    chavaColeta.Unidade,
                                                    chavaColeta.Diferenciador,
                                                    chavaColeta.Serie,
                                                    chavaColeta.Numero));
            }
            else
            {
                // Rejects an action when the pickup is already at or past that step: for example
                // acao 2 with situacao 4 fails as PASSADO, while acao 3 with situacao 4 passes
                // because only situacao 5 or 6 block it.
                if(
                    (pJsonAssociarVeiculo.acao == 1 && (coleta.situacao >= 3 && coleta.situacao <= 6))
                    || (pJsonAssociarVeiculo.acao == 2 && (coleta.situacao >= 4 && coleta.situacao <= 6))
                    || (pJsonAssociarVeiculo.acao == 3 && (coleta.situacao >= 5 && coleta.situacao <= 6))
                    || (pJsonAssociarVeiculo.acao == 4 && coleta.situacao == 6))    
                {
                    // Maps the blocking state to a label for the message: 3 ASSOCIADO, 4 PASSADO,
                    // 5 REALIZADO, and anything else reaching this line, which can only be 6,
                    // FINALIZADO.
                    string lstrsituacao = coleta.situacao == 3 ? "ASSOCIADO" : (coleta.situacao == 4 ? "PASSADO" : (coleta.situacao == 5 ? "REALIZADO" : "FINALIZADO"));
                    throw new Exception(string.Format("Coleta com a chave ({0}-{1}-{2}-{3}-{4}-{5}-{6}) está com a situação {7}.",
                                                    chavaColeta.Grupo,
                                                    chavaColeta.Empresa,
                                                    chavaColeta.Filial,
                                                    chavaColeta.Unidade,
                                                    chavaColeta.Diferenciador,
                                                    chavaColeta.Serie,
                                                    chavaColeta.Numero,
                                                    lstrsituacao));
                }
                else if (coleta.semaforo == 0)
                {
                    // A pickup whose semaforo is 0 is rejected; this test only runs after the
                    // state test has passed.
                    throw new Exception(string.Format("Coleta com a chave ({0}-{1}-{2}-{3}-{4}-{5}-{6}) está com o semáforo aberto.",
                                                    chavaColeta.Grupo,
                                                    chavaColeta.Empresa,
                                                    chavaColeta.Filial,
                                                    chavaColeta.Unidade,
                                                    chavaColeta.Diferenciador,
                                                    chavaColeta.Serie,
                                                    chavaColeta.Numero));
                }
                else if (coleta.dtcancelamento != null)
                {
                    // A cancellation date of any value blocks every action on the pickup.
                    throw new Exception(string.Format("Coleta com a chave ({0}-{1}-{2}-{3}-{4}-{5}-{6}) está cancelada.",
                                                    chavaColeta.Grupo,
                                                    chavaColeta.Empresa,
                                                    chavaColeta.Filial,
                                                    chavaColeta.Unidade,
                                                    chavaColeta.Diferenciador,
                                                    chavaColeta.Serie,
                                                    chavaColeta.Numero));

                }
                else if(pJsonAssociarVeiculo.acao == 1 || coleta.situacao < 3)
                {
                    // Vehicle data is only demanded when an association step will happen, that is
                    // for action 1 or a pickup still below state 3; a pickup already in state 3 or
                    // above skips all plate checks.
                    if(string.IsNullOrEmpty(pJsonAssociarVeiculo.veiculo))
                    {
                        throw new Exception("Veiculo deve ser informado. Tag: veiculo.");
                    }
                    else
                    {
                        // One repository checks the tractor and up to three trailers by plate;
                        // empty trailer fields are skipped, but any plate that is sent must exist.
                        using(veiculoRepositorio rep = new veiculoRepositorio(pTransacao.getContext()))
                        {
                            if(rep.Get(x => x.placa == pJsonAssociarVeiculo.veiculo).FirstOrDefault() == null)
                            {
                                throw new Exception("Veículo informado não localizado " + pJsonAssociarVeiculo.veiculo + ".");
                            }
                            if(!string.IsNullOrEmpty(pJsonAssociarVeiculo.carreta1))
                            {
                                if(rep.Get(x => x.placa == pJsonAssociarVeiculo.carreta1).FirstOrDefault() == null)
                                {
                                    throw new Exception("Carreta 1 informada não localizado " + pJsonAssociarVeiculo.carreta1 + ".");
                                }
                            }
                            if(!string.IsNullOrEmpty(pJsonAssociarVeiculo.carreta2))
                            {
                                if(rep.Get(x => x.placa == pJsonAssociarVeiculo.carreta2).FirstOrDefault() == null)
                                {
                                    throw new Exception("Carreta 2 informada não localizado " + pJsonAssociarVeiculo.carreta2 + ".");
                                }
                            }
                            if(!string.IsNullOrEmpty(pJsonAssociarVeiculo.carreta3))
                            {
                                if(rep.Get(x => x.placa == pJsonAssociarVeiculo.carreta3).FirstOrDefault() == null)
                                {
                                    throw new Exception("Carreta 3 informada não localizado " + pJsonAssociarVeiculo.carreta3 + ".");
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Parses chavedocumentocoleta by position: for "1-2-3-4-5-6-7" the result is Grupo 1,
        /// Empresa 2, Filial 3, Unidade 4, Diferenciador 5, Serie 6, Numero 7.
        /// </summary>
        public ParametrosChaveColeta PreencheChaveDocumento(JsonAssociacaoColeta pJsonAssociarVeiculo)
        {
            ParametrosChaveColeta retorno = new ParametrosChaveColeta();

            // Split on '-' keeps empty parts, so "1--3" gives three parts with the middle one
            // empty; a null key would throw here, but ValidarDadosAssociacaoVeiculo rejects an
            // empty key first.
            string[] campos = pJsonAssociarVeiculo.chavedocumentocoleta.Split('-');
            int x = 0;
            int lGrupo = 0;
            int lEmpresa = 0;
            int lFilial = 0;
            int lUnidade = 0;
            int lDiferenciador = 0;
            int lSerie = 0;
            int lNumero = 0;

            // x counts parts from 1; parts beyond the seventh are ignored and missing parts leave
            // their fields at 0, so "10-20" yields Grupo 10, Empresa 20 and zeros elsewhere.
            foreach (string campo in campos)
            {
                x = x + 1;
                if (x == 1)
                {
                    // TryParse sets the out value to 0 on failure, so a part like "A1" silently
                    // becomes 0 instead of raising an error.
                    int.TryParse(campo, out lGrupo);
                }
                else if (x == 2)
                {
                    int.TryParse(campo, out lEmpresa);
                }
                else if (x == 3)
                {
                    int.TryParse(campo, out lFilial);
                }
                else if (x == 4)
                {
                    int.TryParse(campo, out lUnidade);
                }
                else if (x == 5)
                {
                    int.TryParse(campo, out lDiferenciador);
                }
                else if (x == 6)
                {
                    int.TryParse(campo, out lSerie);
                }
                else if (x == 7)
                {
                    int.TryParse(campo, out lNumero);
                }

            }

            retorno.Grupo = lGrupo;
            retorno.Empresa = lEmpresa;
            retorno.Filial = lFilial;
            retorno.Unidade = lUnidade;
            retorno.Diferenciador = lDiferenciador;
            retorno.Serie = lSerie;
            retorno.Numero = lNumero;

            return retorno;
        }

        /// <summary>
        /// Advances the pickup from its current state up to the requested action one step at a
        /// time, each step through its own database function; lacao tracks the step reached so
        /// later blocks know which steps remain.
        /// </summary>
        public RetornoWSAssociacao ProcessarAssociacao(Transacao pTransacao, JsonAssociacaoColeta pJsonAssociarVeiculo)
        {
            RetornoWSAssociacao retorno = new RetornoWSAssociacao();
            retorno.integrou = false;
            // Start value only; it is overwritten from the pickup state below before any step is
            // considered.
            int lacao = 1;

            // The key is parsed again and the pickup re-read rather than passed from validation,
            // so this method relies on ValidarDadosAssociacaoVeiculo having run first on the same
            // transaction.
            ParametrosChaveColeta chavaColeta = this.PreencheChaveDocumento(pJsonAssociarVeiculo);

            Repositorio.Entidades.Repositorios.coleta coleta = null;
            using (coletaRepositorio rep = new coletaRepositorio(pTransacao.getContext()))
            {
                coleta = rep.Get(x => x.grupo == chavaColeta.Grupo
                                    && x.empresa == chavaColeta.Empresa
                                    && x.filial == chavaColeta.Filial
                                    && x.unidade == chavaColeta.Unidade
                                    && x.diferenciadornumero == chavaColeta.Diferenciador
                                    && x.serie == chavaColeta.Serie
                                    && x.numero == chavaColeta.Numero).FirstOrDefault();
            }

            // Translates the stored state into the last completed step: states up to 3 count as
            // step 1 (associated or earlier), 4 as step 2, 5 as step 3 and 6 as step 4.
            if (coleta.situacao <= 3)
            {
                lacao = 1;
            }
            else if (coleta.situacao == 4)
            {
                lacao = 2;
            }
            else if (coleta.situacao == 5)
            {
                lacao = 3;
            }
            else if (coleta.situacao == 6)
            {
                lacao = 4;
            }

            // Every accepted action can start with association, but the association function is
            // only called for pickups still below state 3.
            if (pJsonAssociarVeiculo.acao == 1 || pJsonAssociarVeiculo.acao == 2 || pJsonAssociarVeiculo.acao == 3 || pJsonAssociarVeiculo.acao == 4)
            {
                if (coleta.situacao < 3)
                {
                    // For action 3 the association function is asked for operation 2 instead of 3,
                    // so it stops at the pass step and the perform step below does the rest; for
                    // actions 1, 2 and 4 the requested action is passed through unchanged.
                    int lOperacaMontarPasso = 0;
                    if (pJsonAssociarVeiculo.acao == 3)
                    {
                        lOperacaMontarPasso = 2;
                    }

                    // Traced for a pickup in state 2: action 4 passes 4, lacao becomes 4, and the
                    // pass, perform and finalize blocks are all skipped; action 3 passes 2, lacao
                    // becomes 2, and only the perform block runs next.
                    using (fnc_evnera_coletaassociacao_processarFuncao fnc = new fnc_evnera_coletaassociacao_processarFuncao(pTransacao.getContext()))
                    {
                        var x = fnc.Executar(coleta.grupo,
                                             coleta.empresa,
                                             coleta.filial,
                                             coleta.unidade,
                                             coleta.diferenciadornumero,
                                             coleta.serie,
                                             coleta.numero,
                                             pJsonAssociarVeiculo.veiculo,
                                             pJsonAssociarVeiculo.carreta1,
                                             pJsonAssociarVeiculo.carreta2,
                                             pJsonAssociarVeiculo.carreta3,
                                             pJsonAssociarVeiculo.motorista,
                                             (lOperacaMontarPasso == 0 ? pJsonAssociarVeiculo.acao : lOperacaMontarPasso),
                                             coleta.dtemissao.Value);

                        // A database-reported error aborts the remaining steps through
                        // ProcessaFncIntegracaoEvneRaException, which ProcessarAcaoColeta turns
                        // into an integrou true reply with the function's message.
                        if(x.Erro)
                        {
                            throw new Util.Excecao.ProcessaFncIntegracaoEvneRaException(x.Mensagem);
                        }
                    }

                    retorno.integrou = true;
                    // Records how far the association function advanced the pickup, so the
                    // following blocks only run steps beyond that point.
                    lacao = lOperacaMontarPasso == 0 ? pJsonAssociarVeiculo.acao : lOperacaMontarPasso;
                }
            }

            // The pass step runs only when the pickup is exactly at step 1, for example a pickup
            // in state 3 receiving action 2, 3 or 4.
            if (pJsonAssociarVeiculo.acao == 2 || pJsonAssociarVeiculo.acao == 3 || pJsonAssociarVeiculo.acao == 4)
            {
                if (lacao == 1)
                {
                    using (fnc_evnera_coletapassar_processarFuncao fnc = new fnc_evnera_coletapassar_processarFuncao(pTransacao.getContext()))
                    {
                        var x = fnc.Executar(coleta.grupo,
                                             coleta.empresa,
                                             coleta.filial,
                                             coleta.unidade,
                                             coleta.diferenciadornumero,
                                             coleta.serie,
                                             coleta.numero,
                                             coleta.dtemissao.Value);

                        if (x.Erro)
                        {
                            throw new Util.Excecao.ProcessaFncIntegracaoEvneRaException(x.Mensagem);
                        }
                    }

                    retorno.integrou = true;
                    // Marks the pass as done so the perform block below sees lacao 2 and continues
                    // from there.
                    lacao = 2;
                }
            }

            // Perform runs for actions 3 and 4 whenever lacao is still at or below 2; traced for
            // state 3 with action 4: pass sets lacao 2, perform sets 3, finalize sets 4, and
            // integrou ends true.
            if (pJsonAssociarVeiculo.acao == 3 || pJsonAssociarVeiculo.acao == 4)
            {
                if (lacao <= 2)
                {
                    using (fnc_evnera_coletarealizar_processarFuncao fnc = new fnc_evnera_coletarealizar_processarFuncao(pTransacao.getContext()))
                    {
                        var x = fnc.Executar(coleta.grupo,
                                             coleta.empresa,
                                             coleta.filial,
                                             coleta.unidade,
                                             coleta.diferenciadornumero,
                                             coleta.serie,
                                             coleta.numero,
                                             coleta.dtemissao.Value);

                        if (x.Erro)
                        {
                            throw new Util.Excecao.ProcessaFncIntegracaoEvneRaException(x.Mensagem);
                        }
                    }

                    retorno.integrou = true;
                    lacao = 3;
                }

            }

            // Finalize runs only for action 4 and only if no earlier step already reached 4, as
            // happens when the association function was given action 4 directly.
            if (pJsonAssociarVeiculo.acao == 4)
            {
                if (lacao <= 3)
                {
                    using (fnc_evnera_coletafinalizar_processarFuncao fnc = new fnc_evnera_coletafinalizar_processarFuncao(pTransacao.getContext()))
                    {
                        var x = fnc.Executar(coleta.grupo,
                                             coleta.empresa,
                                             coleta.filial,
                                             coleta.unidade,
                                             coleta.diferenciadornumero,
                                             coleta.serie,
                                             coleta.numero,
                                             coleta.dtemissao.Value);

                        if (x.Erro)
                        {
                            throw new Util.Excecao.ProcessaFncIntegracaoEvneRaException(x.Mensagem);
                        }
                    }

                    retorno.integrou = true;
                    lacao = 4;
                }
            }

            // integrou stays false when no block ran, for example an action equal to a step the
            // pickup had already reached; validation normally rejects that case before this method
            // is called.
            return retorno;
        }

        /// <summary>
        /// Receives a batch of occurrences and returns one RetornoWSAssociacao per processed entry,
        /// or a single-element list when the licence, validation or processing fails as a whole.
        /// </summary>
        public List<RetornoWSAssociacao> ReceberAssociacaoOcorrencia(List<JsonAssociarOcorrencia> pJsonAssociarOcorrencia)
        {
            List<RetornoWSAssociacao> retorno = new List<RetornoWSAssociacao>();
            Helpers.Licenca.LicencaAPI licencaAPI = new Helpers.Licenca.LicencaAPI(log,
                                                                                   this.EventoWindowsLog,
                                                                                   this.EventoWindowsFonte,
                                                                                   ParametroSistema);

            // Licence check with code 4; a failure returns a one-element list carrying the licence
            // message.
            retStatusTokenLicenca statusTokenLicenca = licencaAPI.ValidaLicencaAPI(4, null);
            if (statusTokenLicenca.erro)
            {
                RetornoWSAssociacao errRetorno = new RetornoWSAssociacao();
                errRetorno.erro = true;
                errRetorno.mensagem = statusTokenLicenca.mensagem;
                retorno.Add(errRetorno);
                return retorno;
            }
            try
            {
                using (Transacao contexto = new Transacao())
                {
                    contexto.SetProcedureLog(log.GravaLog);

                    try
                    {
                        // The whole batch is validated before any item is processed, so one bad
                        // entry rejects every entry and nothing is written.
                        this.ValidasDadosRecebidos(pJsonAssociarOcorrencia);
                    }
                    catch (Exception ex)
                    {
                        log.GravarLog(enuTipoLog.Error, this.ToString() + ".ReceberAssociacaoOcorrencia", ex, true, this.EventoWindowsLog, this.EventoWindowsFonte);
                        string lMenssage = ex.Message == null ? "" : ex.Message.ToString();
                        string lInnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                        string lStackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                        RetornoWSAssociacao errRetorno = new RetornoWSAssociacao();
                        errRetorno.integrou = false;
                        errRetorno.erro = true;
                        errRetorno.mensagem = string.Format("Erro associação de ocorrência, Mensagem: {0}", lMenssage);
                        retorno.Add(errRetorno);
                        return retorno;
                    }

                    try
                    {
                        // Per-item database problems are reported inside the returned list; only
                        // exceptions thrown out of ExecutaAssociacao replace it with a single
                        // error entry, losing the results of entries already processed.
                        return ExecutaAssociacao(contexto, pJsonAssociarOcorrencia);
                    }
                    catch (Exception ex)
                    {
                        log.GravarLog(enuTipoLog.Error, this.ToString() + ".ReceberAssociacaoOcorrencia", ex, true, this.EventoWindowsLog, this.EventoWindowsFonte);
                        string lMenssage = ex.Message == null ? "" : ex.Message.ToString();
                        string lInnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                        string lStackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                        RetornoWSAssociacao errRetorno = new RetornoWSAssociacao();
                        errRetorno.integrou = false;
                        errRetorno.erro = true;
                        errRetorno.mensagem = string.Format("Erro associação de ocorrência, Mensagem: {0}", lMenssage);
                        retorno.Add(errRetorno);
                        return retorno;
                    }
                }
            }                
            catch (Exception ex)
            {
                // Outer guard for failures outside the inner blocks, answered in the same
                // single-entry error format.
                log.GravarLog(enuTipoLog.Error, this.ToString() + ".ReceberAssociacaoOcorrencia", ex, true, this.EventoWindowsLog, this.EventoWindowsFonte);
                string lMenssage = ex.Message == null ? "" : ex.Message.ToString();
                string lInnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string lStackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                RetornoWSAssociacao errRetorno = new RetornoWSAssociacao();
                errRetorno.integrou = false;
                errRetorno.erro = true;
                errRetorno.mensagem = string.Format("Erro associação de ocorrência, Mensagem: {0}", lMenssage);
                retorno.Add(errRetorno);
                return retorno;
            }
        }

        /// <summary>
        /// Checks each occurrence and throws at the first invalid one; messages name the offending
        /// key, using the CT-e key when present and the NF-e key otherwise.
        /// </summary>
        private void ValidasDadosRecebidos(List<JsonAssociarOcorrencia> pJsonAssociarOcorrencia)
        {
            //Obrigatório o preenchimento de um dos campos da chave de acesso
            foreach (JsonAssociarOcorrencia associarOcorrencia in pJsonAssociarOcorrencia)
            {
                // At least one access key is required; when both are sent, messages and lookups
                // use the CT-e key to find the transport document.
                if (string.IsNullOrEmpty(associarOcorrencia.chaveacessocte) && string.IsNullOrEmpty(associarOcorrencia.chaveacessonfe))
                {
                    throw new Exception("Não informado nenhuma chave de acesso. Tag: chaveacessocte e chaveacessonfe.");
                }

                // An internal occurrence code of 0 is taken as missing.
                if(associarOcorrencia.codigoocorrenciainterna == 0)
                {
                    throw new Exception(string.Format("Código de ocorrência interna é inválido. Tag: codigoocorrenciainterna. Chave Acesso {0}: {1}", (string.IsNullOrEmpty(associarOcorrencia.chaveacessocte) ? "NF-e" : "CT-e"), (string.IsNullOrEmpty(associarOcorrencia.chaveacessocte) ? associarOcorrencia.chaveacessonfe : associarOcorrencia.chaveacessocte)));
                }

                if(string.IsNullOrEmpty(associarOcorrencia.dataocorrencia))
                {
                    throw new Exception(string.Format("Data da ocorrência não informada. Tag dataocorrencia. Chave Acesso {0}: {1}", (string.IsNullOrEmpty(associarOcorrencia.chaveacessocte) ? "NF-e" : "CT-e"), (string.IsNullOrEmpty(associarOcorrencia.chaveacessocte) ? associarOcorrencia.chaveacessonfe : associarOcorrencia.chaveacessocte)));
                }

                DateTime lData;
                // This parse uses the current thread culture, while ExecutaAssociacao later parses
                // with pt-BR, so a date string must be readable under both to get through
                // validation and processing.
                if (!DateTime.TryParse(associarOcorrencia.dataocorrencia, out lData))
                {
                    throw new Exception(string.Format("Data da ocorrência informada é inválida. Tag: dataocorrencia. Chave Acesso {0}: {1}", (string.IsNullOrEmpty(associarOcorrencia.chaveacessocte) ? "NF-e" : "CT-e"), (string.IsNullOrEmpty(associarOcorrencia.chaveacessocte) ? associarOcorrencia.chaveacessonfe : associarOcorrencia.chaveacessocte)));
                }

                // File name and content must come together: exactly one of them set is an error,
                // and the message names the missing field.
                if ((string.IsNullOrEmpty(associarOcorrencia.nomearquivo) && !string.IsNullOrEmpty(associarOcorrencia.conteudoarquivo))
                    || (!string.IsNullOrEmpty(associarOcorrencia.nomearquivo) && string.IsNullOrEmpty(associarOcorrencia.conteudoarquivo)))
                {
                    string lCampo = string.IsNullOrEmpty(associarOcorrencia.nomearquivo) ? "nomearquivo" : "conteudoarquivo";
                    throw new Exception(string.Format("Para anexar um canhoto, o nome e o conteudo do arquivo devem estar preenchidos. Tag: {0}. Chave Acesso {1}: {2}", lCampo, (string.IsNullOrEmpty(associarOcorrencia.chaveacessocte) ? "NF-e" : "CT-e"), (string.IsNullOrEmpty(associarOcorrencia.chaveacessocte) ? associarOcorrencia.chaveacessonfe : associarOcorrencia.chaveacessocte)));
                }
                if (!string.IsNullOrEmpty(associarOcorrencia.nomearquivo) && !string.IsNullOrEmpty(associarOcorrencia.conteudoarquivo))
                {
                    // Only the last five characters are searched for the extension, which fits a
                    // dot plus three or four letters, for example "recibo.pdf" gives "o.pdf" and
                    // the match ".pdf".
                    string data = associarOcorrencia.nomearquivo.Substring(associarOcorrencia.nomearquivo.Length - 5, 5);
                    Regex regex = new Regex(@"\.[a-zA-Z]{3,4}");
                    string extensao = regex.Match(data).Value;
                    // Comparison is against upper case, so ".pdf" and ".PDF" both pass; an
                    // extension such as ".jpeg" matches the pattern but is not in this list and is
                    // rejected.
                    List<string> extensoesValidas = new List<string>() { ".PDF", ".JPG", ".PNG", ".DOCX", ".DOC", ".BMP" };
                    if (!extensoesValidas.Contains(extensao.ToUpper()))
                    {
                        throw new Exception(string.Format("As extensões do arquivo permitidas são PDF, JPG, PNG, DOCX, DOC e BMP. Tag: nomearquivo. Chave Acesso {0}: {1}", (string.IsNullOrEmpty(associarOcorrencia.chaveacessocte) ? "NF-e" : "CT-e"), (string.IsNullOrEmpty(associarOcorrencia.chaveacessocte) ? associarOcorrencia.chaveacessonfe : associarOcorrencia.chaveacessocte)));
                    }
                    // Size is measured after Base64 decoding, in mebibytes: 21,000,000 bytes is
                    // about 20.03 and is rejected, while exactly 20,971,520 bytes is 20.0 and
                    // allowed; content that is not valid Base64 throws FormatException, which the
                    // caller reports as a validation error.
                    if ((Convert.FromBase64String(associarOcorrencia.conteudoarquivo).Length / 1024f / 1024f) > 20)
                    {
                        throw new Exception(string.Format("O tamanho do arquivo deve ter no máximo 20mb. Tag: conteudoarquivo.  Chave Acesso {0}: {1}", (string.IsNullOrEmpty(associarOcorrencia.chaveacessocte) ? "NF-e" : "CT-e"), (string.IsNullOrEmpty(associarOcorrencia.chaveacessocte) ? associarOcorrencia.chaveacessonfe : associarOcorrencia.chaveacessocte)));
                    }
                }
            }
        }

        /// <summary>
        /// Processes each occurrence independently and appends exactly one result entry per item on
        /// every path, so the returned list lines up with the input order.
        /// </summary>
        private List<RetornoWSAssociacao> ExecutaAssociacao(Transacao pTransacao, List<JsonAssociarOcorrencia> pJsonAssociarOcorrencia)
        {
            List<RetornoWSAssociacao> retorno = new List<RetornoWSAssociacao>();
            RetornoWSAssociacao errRetorno = null;
            bool lNFEGalnetixTag = false;
            bool lAnexarCanhoto = false;

            // A null batch is treated as empty and yields an empty result list.
            if (pJsonAssociarOcorrencia == null)
            {
                pJsonAssociarOcorrencia = new List<JsonAssociarOcorrencia>();
            }
            foreach (JsonAssociarOcorrencia associarOcorrencia in pJsonAssociarOcorrencia)
            {
                // Both per-item values are reset at the top of each iteration; the fresh
                // errRetorno starts with erro unset, which the service-document path below depends
                // on.
                lNFEGalnetixTag = false;
                errRetorno = new RetornoWSAssociacao();

                System.Globalization.CultureInfo provider = new System.Globalization.CultureInfo("pt-BR");
                
                // Parsing uses the pt-BR culture, so a string such as 05/03/2024 is read as 5
                // March, day first.
                DateTime lDataOcorrencia = DateTime.Parse(associarOcorrencia.dataocorrencia, provider);
                // This flag tells the database function whether a proof file accompanies the
                // occurrence; the file itself is stored later by
                // ProcessarIntegrarCanhotoOcorrencia.
                if(!string.IsNullOrEmpty(associarOcorrencia.nomearquivo) && !string.IsNullOrEmpty(associarOcorrencia.conteudoarquivo))
                {
                    lAnexarCanhoto = true;
                }
                else
                {
                    lAnexarCanhoto = false;
                }
                // A missing reason code is sent to the database function as 0.
                int lMotivoOcorrencia =  !associarOcorrencia.codigomotivo.HasValue ? 0 : associarOcorrencia.codigomotivo.Value;
                conhecimento conhecimentoAtual = null;
                using (conhecimentoRepositorio rep = new conhecimentoRepositorio(pTransacao.getContext()))
                {
                    // When a CT-e key is present it alone decides the transport document, even if
                    // an NF-e key is also sent.
                    if (!string.IsNullOrEmpty(associarOcorrencia.chaveacessocte))
                    {
                        conhecimentoAtual = rep.Get(x => x.chaveacessocte == associarOcorrencia.chaveacessocte).FirstOrDefault();
                    }
                    else
                    {
                        // With only an NF-e key, the note row is found first and its seven-part
                        // key then locates the transport document that carries it.
                        conhecimento_notafiscal notaChave = null;
                        using (conhecimento_notafiscalRepositorio repNF = new conhecimento_notafiscalRepositorio(pTransacao.getContext()))
                        {
                            notaChave = repNF.Get(x => x.chaveacessonfe == associarOcorrencia.chaveacessonfe).FirstOrDefault();
                        }
                        if (notaChave != null)
                        {
                            conhecimentoAtual = rep.Get(x => x.grupo == notaChave.grupo
                                                && x.empresa == notaChave.empresa
                                                && x.filial == notaChave.filial
                                                && x.unidade == notaChave.unidade
                                                && x.diferenciadornumero == notaChave.diferenciadornumero
                                                && x.serie == notaChave.serie
                                                && x.numero == notaChave.numero).FirstOrDefault();
                        }
                    }
                }
                // An unknown document records an error and moves on to the next item; the message
                // uses the CT-e key field, which is empty when only an NF-e key was sent.
                if (conhecimentoAtual == null)
                {
                    errRetorno.integrou = false;
                    errRetorno.erro = true;
                    errRetorno.mensagem = "Erro CT-e " + associarOcorrencia.chaveacessocte + ": Nenhum CT-e localizado com a chave informada.";
                    retorno.Add(errRetorno);
                    continue;
                }

                // With an NF-e key, the note must belong to the transport document already found,
                // so a CT-e key and an unrelated NF-e key produce the not-found message below.
                if(!string.IsNullOrEmpty(associarOcorrencia.chaveacessonfe))
                {
                    conhecimento_notafiscal conhNotfis = null;
                    using (conhecimento_notafiscalRepositorio rep = new conhecimento_notafiscalRepositorio(pTransacao.getContext()))
                    {
                        conhNotfis = rep.Get(x => x.grupo == conhecimentoAtual.grupo
                                            && x.empresa == conhecimentoAtual.empresa
                                            && x.filial == conhecimentoAtual.filial
                                            && x.unidade == conhecimentoAtual.unidade
                                            && x.diferenciadornumero == conhecimentoAtual.diferenciadornumero
                                            && x.serie == conhecimentoAtual.serie
                                            && x.numero == conhecimentoAtual.numero
                                            && x.chaveacessonfe == associarOcorrencia.chaveacessonfe).FirstOrDefault();
                    }

                    if (conhNotfis != null)
                    {
                        //nota remetente TAG
                        using (fnc_integracao_associarocorrenciadocumento_processarFuncao fnc = new fnc_integracao_associarocorrenciadocumento_processarFuncao(pTransacao.getContext()))
                        {
                            // Associates the occurrence with the document and that specific note;
                            // the result Erro and Mensagem come from the database function and
                            // become the item's entry.
                            var integracao = fnc.Executar(conhecimentoAtual.chaveacessocte,
                                                            conhNotfis.chaveacessonfe,
                                                            associarOcorrencia.codigoocorrenciainterna,
                                                            lMotivoOcorrencia,
                                                            (string.IsNullOrEmpty(associarOcorrencia.recebedor) ? null : associarOcorrencia.recebedor),
                                                            lDataOcorrencia,
                                                            associarOcorrencia.observacao,
                                                            lAnexarCanhoto);

                            if (integracao.Erro)
                            {
                                errRetorno.integrou = false;
                                errRetorno.erro = true;
                                errRetorno.mensagem = "Erro CT-e " + conhecimentoAtual.chaveacessocte + " e NF-e " + conhNotfis.chaveacessonfe + ": " + integracao.Mensagem + ".";
                                retorno.Add(errRetorno);
                            }
                            else
                            {
                                errRetorno.integrou = true;
                                errRetorno.erro = false;
                                errRetorno.mensagem = "CT-e " + conhecimentoAtual.chaveacessocte + " e NF-e " + conhNotfis.chaveacessonfe + ": Ocorrência associada com sucesso.";
                                retorno.Add(errRetorno);
                            }
                            // Set whether the database call succeeded or failed, so the
                            // service-document branch below never repeats this item.
                            lNFEGalnetixTag = true;
                        }
                    }
                    else
                    {
                        // The unknown note sets erro, which also keeps the service-document branch
                        // from running for this item.
                        errRetorno.integrou = false;
                        errRetorno.erro = true;
                        errRetorno.mensagem = "CT-e " + conhecimentoAtual.chaveacessocte + " e NF-e " + associarOcorrencia.chaveacessonfe + ": Nenhuma NF-e localizada com a chave informada.";
                        retorno.Add(errRetorno);
                    }

                    // The proof file is attached whenever the note exists and a file was sent,
                    // regardless of whether the association call above reported an error.
                    if (conhNotfis != null && !string.IsNullOrEmpty(associarOcorrencia.nomearquivo) && !string.IsNullOrEmpty(associarOcorrencia.conteudoarquivo))
                    {
                        ProcessarIntegrarCanhotoOcorrencia(pTransacao, conhecimentoAtual, conhNotfis.chaveacessonfe, associarOcorrencia.codigoocorrenciainterna, associarOcorrencia.nomearquivo, associarOcorrencia.conteudoarquivo);
                    }
                }

                // Runs only for items that had no NF-e key and reached this point without error,
                // that is, CT-e-only occurrences.
                if (!lNFEGalnetixTag && !errRetorno.erro)
                {
                    //Nota serviço
                    using (fnc_integracao_associarocorrenciadocumento_processarFuncao fnc = new fnc_integracao_associarocorrenciadocumento_processarFuncao(pTransacao.getContext()))
                    {
                        // Passing null for the NF-e key asks the database function to associate
                        // the occurrence with the transport document as a whole.
                        var integracao = fnc.Executar(conhecimentoAtual.chaveacessocte,
                                                            null,
                                                            associarOcorrencia.codigoocorrenciainterna,
                                                            lMotivoOcorrencia,
                                                            (string.IsNullOrEmpty(associarOcorrencia.recebedor) ? null : associarOcorrencia.recebedor),
                                                            lDataOcorrencia,
                                                            associarOcorrencia.observacao,
                                                            lAnexarCanhoto);

                        if (integracao.Erro)
                        {
                            errRetorno.integrou = false;
                            errRetorno.erro = true;
                            errRetorno.mensagem = "Erro CT-e " + conhecimentoAtual.chaveacessocte + ": " + integracao.Mensagem +".";
                            retorno.Add(errRetorno);
                        }
                        else
                        {
                            errRetorno.integrou = true;
                            errRetorno.erro = false;
                            errRetorno.mensagem = "CT-e " + conhecimentoAtual.chaveacessocte + ": Ocorrência associada com sucesso.";
                            retorno.Add(errRetorno);
                        }
                    }

                    // With no note given, the file is attached to the matching occurrence on every
                    // note of the transport document.
                    if (!string.IsNullOrEmpty(associarOcorrencia.nomearquivo) && !string.IsNullOrEmpty(associarOcorrencia.conteudoarquivo))
                    {
                        ProcessarIntegrarCanhotoOcorrencia(pTransacao, conhecimentoAtual, null, associarOcorrencia.codigoocorrenciainterna, associarOcorrencia.nomearquivo, associarOcorrencia.conteudoarquivo);
                    }
                }
            }
            return retorno;
        }

        /// <summary>
        /// Finds the occurrence rows that should hold the proof file and hands each one to
        /// AnexarCanhotoOcorrencia, decoding the Base64 content for each row separately.
        /// </summary>
        private void ProcessarIntegrarCanhotoOcorrencia(Transacao pTransacao, Repositorio.Entidades.Repositorios.conhecimento pConhecimento, string pChaveAcessoNFE, int pCodigoOcorrencia, string pNomeArquivo, string ConteudoArquivo)
        {

            using (conhecimento_notafiscalRepositorio RepNF = new conhecimento_notafiscalRepositorio(pTransacao.getContext()))
            {
                using (conhecimento_notafiscal_ocorrenciaRepositorio rep = new conhecimento_notafiscal_ocorrenciaRepositorio(pTransacao.getContext()))
                {
                    // With a note key only that note is considered; without one every note of the
                    // document is, so one upload can be stored once per note that has an
                    // occurrence with this code.
                    if (!string.IsNullOrEmpty(pChaveAcessoNFE))
                    {

                        conhecimento_notafiscal NotaConhecimento = RepNF.Get(x => x.grupo == pConhecimento.grupo
                                                                               && x.empresa == pConhecimento.empresa
                                                                               && x.filial == pConhecimento.filial
                                                                               && x.unidade == pConhecimento.unidade
                                                                               && x.diferenciadornumero == pConhecimento.diferenciadornumero
                                                                               && x.serie == pConhecimento.serie
                                                                               && x.numero == pConhecimento.numero
                                                                               && x.chaveacessonfe == pChaveAcessoNFE).FirstOrDefault();


                        if (NotaConhecimento != null)
                        {
                            // The occurrence row is matched by the document key, the note's
                            // sequencianotafiscal and the occurrence code; if the database
                            // function created no such row, nothing is attached and no error is
                            // reported.
                            conhecimento_notafiscal_ocorrencia NotaConhecimentoOcorrencia = rep.Get(x => x.grupo == pConhecimento.grupo
                                                                               && x.empresa == pConhecimento.empresa
                                                                               && x.filial == pConhecimento.filial
                                                                               && x.unidade == pConhecimento.unidade
                                                                               && x.diferenciadornumero == pConhecimento.diferenciadornumero
                                                                               && x.serie == pConhecimento.serie
                                                                               && x.numero == pConhecimento.numero
                                                                               && x.sequencianotafiscal == NotaConhecimento.sequencianotafiscal
                                                                               && x.ocorrencia == pCodigoOcorrencia
                                                                               ).FirstOrDefault();

                            if (NotaConhecimentoOcorrencia != null)
                            {
                                // Content is decoded here again even though validation already
                                // decoded it to measure its size.
                                byte[] byteArray = Convert.FromBase64String(ConteudoArquivo);


                                AnexarCanhotoOcorrencia(pTransacao, NotaConhecimentoOcorrencia, pNomeArquivo, byteArray);
                            }
                        }                        
                    }
                    else
                    {
                        // ToList reads all notes of the document up front, so the loop below
                        // issues one occurrence query per note on the same context.
                        List<conhecimento_notafiscal> NotaConhecimentoList = RepNF.Get(x => x.grupo == pConhecimento.grupo
                                                                               && x.empresa == pConhecimento.empresa
                                                                               && x.filial == pConhecimento.filial
                                                                               && x.unidade == pConhecimento.unidade
                                                                               && x.diferenciadornumero == pConhecimento.diferenciadornumero
                                                                               && x.serie == pConhecimento.serie
                                                                               && x.numero == pConhecimento.numero).ToList();

                        if(NotaConhecimentoList.Count > 0)
                        {
                            foreach (conhecimento_notafiscal NotaConhecimento in NotaConhecimentoList)
                            {
                                conhecimento_notafiscal_ocorrencia NotaConhecimentoOcorrencia = rep.Get(x => x.grupo == pConhecimento.grupo
                                                                                   && x.empresa == pConhecimento.empresa
                                                                                   && x.filial == pConhecimento.filial
                                                                                   && x.unidade == pConhecimento.unidade
                                                                                   && x.diferenciadornumero == pConhecimento.diferenciadornumero
                                                                                   && x.serie == pConhecimento.serie
                                                                                   && x.numero == pConhecimento.numero
                                                                                   && x.sequencianotafiscal == NotaConhecimento.sequencianotafiscal
                                                                                   && x.ocorrencia == pCodigoOcorrencia
                                                                                   ).FirstOrDefault();

                                if (NotaConhecimentoOcorrencia != null)
                                {
                                    byte[] byteArray = Convert.FromBase64String(ConteudoArquivo);

                                    AnexarCanhotoOcorrencia(pTransacao, NotaConhecimentoOcorrencia, pNomeArquivo, byteArray);
                                }
                            }
                        }                        
                    }
                }
            }

        }

        /// <summary>
        /// Stores the proof file as an arquivobinario row keyed to the occurrence, unless such a
        /// row already exists, in which case the call does nothing.
        /// </summary>
        private void AnexarCanhotoOcorrencia(Transacao pTransacao, conhecimento_notafiscal_ocorrencia pConhecimentoNotafiscalOcorrencia, string pNomeArquivoCompleto, byte[] pConteudo)
        {
            using (arquivobinarioRepositorio arqBinRep = new arquivobinarioRepositorio(pTransacao.getContext()))
            {
                // The extension is again taken from the last five characters: "canhoto.pdf" gives
                // ".pdf", the stored name becomes "canhoto" and the stored extension "pdf".
                string data = pNomeArquivoCompleto.Substring(pNomeArquivoCompleto.Length - 5, 5);
                Regex regex = new Regex(@"\.[a-zA-Z]{3,4}");
                string extensao = regex.Match(data).Value;
                // Replace removes every occurrence of the extension text from the name, not only
                // the trailing one.
                string pNomeArquivo = pNomeArquivoCompleto.Replace(extensao, "");
                // Size is recorded as the decoded byte count, not the length of the Base64 text.
                int lTamanho = pConteudo.Length;
                extensao = extensao.Replace(".", "");

                // Existence check uses the same key and fixed type values that the insert below
                // writes, so a second upload for the same occurrence is ignored rather than
                // replacing the first file.
                if (arqBinRep.Get(x => x.grupo == pConhecimentoNotafiscalOcorrencia.grupo
                                && x.empresa == pConhecimentoNotafiscalOcorrencia.empresa
                                && x.filial == pConhecimentoNotafiscalOcorrencia.filial
                                && x.unidade == pConhecimentoNotafiscalOcorrencia.unidade
                                && x.diferenciadornumero == pConhecimentoNotafiscalOcorrencia.diferenciadornumero
                                && x.serie == pConhecimentoNotafiscalOcorrencia.serie
                                && x.numerosequencia == pConhecimentoNotafiscalOcorrencia.numero
                                && x.numerosequenciaitem == pConhecimentoNotafiscalOcorrencia.numeronotafiscal
                                && x.numerosequenciaitemitem == pConhecimentoNotafiscalOcorrencia.sequencia
                                && x.tipodocumento == 6
                                && x.tipoarquivo == 103
                                ).FirstOrDefault() == null)
                {

                    Repositorio.Entidades.Repositorios.arquivobinario arquibinario = new Repositorio.Entidades.Repositorios.arquivobinario();
                    // The new id comes from the database sequence arquivo.arquivobinario_id, read
                    // through the shared context before the row is added.
                    arquibinario.id = new fnc_sequenceFuncao(pTransacao.getContext()).Executar("arquivo.arquivobinario_id", null, null, null, null, null, null);
                    arquibinario.tipodocumento = 6;
                    arquibinario.grupo = pConhecimentoNotafiscalOcorrencia.grupo;
                    arquibinario.empresa = pConhecimentoNotafiscalOcorrencia.empresa;
                    arquibinario.filial = pConhecimentoNotafiscalOcorrencia.filial;
                    arquibinario.unidade = pConhecimentoNotafiscalOcorrencia.unidade;
                    arquibinario.diferenciadornumero = pConhecimentoNotafiscalOcorrencia.diferenciadornumero;
                    arquibinario.serie = pConhecimentoNotafiscalOcorrencia.serie;
                    // The occurrence key is spread across the generic sequence columns: numero
                    // into numerosequencia, numeronotafiscal into numerosequenciaitem and
                    // sequencia into numerosequenciaitemitem.
                    arquibinario.numerosequencia = pConhecimentoNotafiscalOcorrencia.numero;
                    arquibinario.numerosequenciaitem = pConhecimentoNotafiscalOcorrencia.numeronotafiscal;
                    arquibinario.numerosequenciaitemitem = pConhecimentoNotafiscalOcorrencia.sequencia;
                    // Inclusion time is the server's local clock.
                    arquibinario.dtinc = DateTime.Now;
                    arquibinario.filialdigitado = pConhecimentoNotafiscalOcorrencia.filialdigitado;
                    arquibinario.unidadedigitado = pConhecimentoNotafiscalOcorrencia.unidadedigitado;
                    arquibinario.nomearquivo = pNomeArquivo;
                    arquibinario.extensao = extensao;
                    arquibinario.tamanho = lTamanho;
                    arquibinario.conteudoarquivo = pConteudo;
                    arquibinario.tipoarquivo = 103;
                    // SaveAll writes immediately, so each attached file is saved as soon as it is
                    // processed, before the next occurrence is handled.
                    arqBinRep.Adicionar(arquibinario);
                    arqBinRep.SaveAll();
                }
            }
        }
    
        /// <summary>
        /// Sends the supplier request as JSON to a database function, maps the flat result into the
        /// nested response, adds cards and scanned documents, and stores request and response
        /// through GerarLog; no licence check runs on this path.
        /// </summary>
        public RetornoReceberCadastroFornecedor ReceberCadastroFornecedor(Fornecedor pFornecedor)
        {
            RetornoReceberCadastroFornecedor retorno = new RetornoReceberCadastroFornecedor();
            try
            {
                using (Transacao contexto = new Transacao())
                {
                    contexto.SetProcedureLog(log.GravaLog);

                    try
                    {
                        // Validation failures are logged and returned with the "Erro json
                        // recebido" prefix before any database call is made.
                        this.ValidaJsonRecebido(pFornecedor);
                    }
                    catch (Exception ex)
                    {
                        log.GravarLog(enuTipoLog.Error, this.ToString() + ".ReceberCadastroFornecedor", ex, true, this.EventoWindowsLog, this.EventoWindowsFonte);
                        string lMenssage = ex.Message == null ? "" : ex.Message.ToString();
                        string lInnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                        string lStackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                        retorno.erro = true;
                        retorno.mensagem = string.Format("Erro json recebido, Mensagem: {0}", lMenssage);
                        return retorno;
                    }

                    try
                    {
                        // The same serializer produces the JSON sent to the database and the JSON
                        // stored as the response log, so both use identical formatting rules.
                        System.Web.Script.Serialization.JavaScriptSerializer json = new System.Web.Script.Serialization.JavaScriptSerializer();

                        string lJsonEnvio = json.Serialize(pFornecedor);

                        using (fnc_api_cadastrofornecedor_processarFuncao fnc = new fnc_api_cadastrofornecedor_processarFuncao(contexto.getContext()))
                        {
                            // faz a chamada da função para geração
                            Repositorio.Entidades.Funcoes.fnc_api_cadastrofornecedor_processar retFornecedor = fnc.Executar(lJsonEnvio);

                            // Replaces the empty response created above; from here any exception
                            // still returns the supplier data already mapped, with erro set true
                            // and the message overwritten.
                            retorno = this.MontarRetorno(retFornecedor);

                            fnc_api_cadastrocartao_processarFuncao fncCadastroCartao = new fnc_api_cadastrocartao_processarFuncao(contexto.getContext());
                            retorno.fornecedor.cartoes = new List<Cartao>();

                            // Cards are always queried with action "C" and the CNPJ/CPF returned
                            // by the database, along with the original request JSON.
                            List<Repositorio.Entidades.Funcoes.fnc_api_cadastrocartao_processar> cartoes = fncCadastroCartao.Executar("C", null, null, null, null, null, retFornecedor.cnpjcpf, lJsonEnvio);
                            retorno.fornecedor.cartoes = this.MontaRetornoCartao(cartoes);

                            fnc_api_cadastrodocumentodigitalizado_processarFuncao fncCadastroDocDigi = new fnc_api_cadastrodocumentodigitalizado_processarFuncao(contexto.getContext());
                            retorno.fornecedor.documentosdigitalizados = new List<DocumentoDigitalizado>();
                            // Scanned documents are queried the same way, with "CADASTRO" passed
                            // as the document context for a supplier.
                            List<Repositorio.Entidades.Funcoes.fnc_api_cadastrodocumentodigitalizado_processar> docDigi = fncCadastroDocDigi.Executar("C", null, null, null, null, null, retFornecedor.cnpjcpf, "CADASTRO", lJsonEnvio);
                            retorno.fornecedor.documentosdigitalizados = this.MontaRetornoDocumentoDigitalizado(docDigi);

                            // The response is serialised after cards and documents are added, so
                            // the log row stores exactly what the caller receives.
                            string lJsonRetorno = json.Serialize(retorno);
                            this.GerarLog(contexto, lJsonEnvio, lJsonRetorno, "FORNECEDOR");
                        }
                    }
                    catch (Exception ex)
                    {
                        // Failures after validation are logged and set erro on whatever response
                        // object exists at that point, which may already hold mapped supplier
                        // data.
                        log.GravarLog(enuTipoLog.Error, this.ToString() + ".ReceberCadastroFornecedor", ex, true, this.EventoWindowsLog, this.EventoWindowsFonte);
                        string lMenssage = ex.Message == null ? "" : ex.Message.ToString();
                        string lInnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                        string lStackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                        retorno.erro = true;
                        retorno.mensagem = string.Format("Erro json recebido, Mensagem: {0}", lMenssage);
                    }
                }
            }                
            catch (Exception ex)
            {
                log.GravarLog(enuTipoLog.Error, this.ToString() + ".ReceberCadastroFornecedor", ex, true, this.EventoWindowsLog, this.EventoWindowsFonte);
                string lMenssage = ex.Message == null ? "" : ex.Message.ToString();
                string lInnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string lStackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                retorno.erro = true;
                retorno.mensagem = string.Format("Erro json recebido, Mensagem: {0}", lMenssage);
            }

            return retorno;
        }

        /// <summary>
        /// Requires acao, accepts I, A or C in any letter case, and requires supplier data for any
        /// action other than "C".
        /// </summary>
        public void ValidaJsonRecebido(Fornecedor pFornecedor)
        {
            if(string.IsNullOrEmpty(pFornecedor.acao))
            {
                throw new Exception("Acao - Indicador de ação não informado.");
            }
            if(pFornecedor.acao.ToUpper() != "I" && pFornecedor.acao.ToUpper() != "A" && pFornecedor.acao.ToUpper() != "C")
            {
                throw new Exception("Acao - Indicador de ação aceita apenas as opções: Inclusão, Alteração ou Consulta ");
            }
            if(pFornecedor.acao != "C" && pFornecedor.fornecedor == null)
            {
                throw new Exception("Ação I e A é obrigatório dados do fornecedor!");
            }
        }

        /// <summary>
        /// Stores one apidocumento_retorno row holding the request JSON, the response JSON, the
        /// operation label and the local time, saved immediately through the caller's context.
        /// </summary>
        public void GerarLog(Transacao pTransacao, string pJsonEnvio, string pJsonRetorno, string pOperacao)
        {
            try
            {
                using (apidocumento_retornoRepositorio rep = new apidocumento_retornoRepositorio(pTransacao.getContext()))
                {
                    Repositorio.Entidades.Repositorios.apidocumento_retorno lRetorno = new Repositorio.Entidades.Repositorios.apidocumento_retorno();
                    lRetorno.envio = pJsonEnvio;
                    lRetorno.retorno = pJsonRetorno;
                    lRetorno.operacao = pOperacao;
                    lRetorno.dtinc = DateTime.Now;

                    rep.Adicionar(lRetorno);
                    rep.SaveAll();
                }
            }
            catch (Exception ex)
            {
                // A logging failure only goes to the event log and is swallowed, so it never turns
                // a successful registration into an error reply.
                log.GravarLog(enuTipoLog.Error, this.ToString() + ".GerarLog", ex, true, this.EventoWindowsLog, this.EventoWindowsFonte);
            }
        }

        /// <summary>
        /// Turns the flat database result into the nested supplier response (address, contact, tax
        /// data, personal data, bank data, ISO, contract and RNTRC groups) with plain copies and no
        /// conversion.
        /// </summary>
        public RetornoReceberCadastroFornecedor MontarRetorno(Repositorio.Entidades.Funcoes.fnc_api_cadastrofornecedor_processar pRetorno)
        {
            RetornoReceberCadastroFornecedor retorno = new RetornoReceberCadastroFornecedor();
            retorno.acao = pRetorno.acao;
            retorno.cnpjcpf = pRetorno.cnpjcpf;
            retorno.fornecedor = new RetornoFornecedor();
            retorno.fornecedor.cnpjcpffilialvinculado = pRetorno.cnpjcpffilialvinculado;
            retorno.fornecedor.cnpjcpffilialalocado = pRetorno.cnpjcpffilialalocado;
            retorno.fornecedor.codigounidadevinculado = pRetorno.codigounidadevinculado;
            retorno.fornecedor.codigounidadealocado = pRetorno.codigounidadealocado;
            retorno.fornecedor.tipocadastro = pRetorno.tipocadastro;
            retorno.fornecedor.razaosocial = pRetorno.razaosocial;
            retorno.fornecedor.nomefantasia = pRetorno.nomefantasia;
            retorno.fornecedor.numerocadastrocontribuinteestrangeiro = pRetorno.numerocadastrocontribuinteestrangeiro;
            retorno.fornecedor.ativoinativo = pRetorno.ativoinativo;
            retorno.fornecedor.cnpjcpfcodigoholding = pRetorno.cnpjcpfcodigoholding;
            retorno.fornecedor.tacequiparado = pRetorno.tacequiparado;
            retorno.fornecedor.ignorageracaopef = pRetorno.ignorageracaopef;
            retorno.fornecedor.endereco = new EnderecoFornecedor();
            retorno.fornecedor.endereco.numerocep = pRetorno.numerocep;
            retorno.fornecedor.endereco.pais = pRetorno.pais;
            retorno.fornecedor.endereco.uf = pRetorno.uf;
            retorno.fornecedor.endereco.cidade = pRetorno.cidade;
            retorno.fornecedor.endereco.bairro = pRetorno.bairro;
            retorno.fornecedor.endereco.logradouro = pRetorno.logradouro;
            retorno.fornecedor.endereco.numeroendereco = pRetorno.numeroendereco;
            retorno.fornecedor.endereco.complemento = pRetorno.complemento;
            retorno.fornecedor.endereco.latitude = pRetorno.latitude;
            retorno.fornecedor.endereco.longitude = pRetorno.longitude;
            retorno.fornecedor.contato = new ContatoFornecedor();
            retorno.fornecedor.contato.ddifone = pRetorno.ddifone;
            retorno.fornecedor.contato.dddfone = pRetorno.dddfone;
            retorno.fornecedor.contato.fone = pRetorno.fone;
            retorno.fornecedor.contato.ddifax = pRetorno.ddifax;
            retorno.fornecedor.contato.dddfax = pRetorno.dddfax;
            retorno.fornecedor.contato.fax = pRetorno.fax;
            retorno.fornecedor.contato.ddicelular = pRetorno.ddicelular;
            retorno.fornecedor.contato.dddcelular = pRetorno.dddcelular;
            retorno.fornecedor.contato.celular = pRetorno.celular;
            retorno.fornecedor.contato.operadoracelular = pRetorno.operadoracelular;
            retorno.fornecedor.contato.email = pRetorno.email;
            retorno.fornecedor.contato.emailintegracaodocumentoeletronico = pRetorno.emailintegracaodocumentoeletronico;
            retorno.fornecedor.contato.homepage = pRetorno.homepage;
            retorno.fornecedor.contato.observacao = pRetorno.observacao;
            retorno.fornecedor.dadosfiscais = new DadosFiscaisFornecedor();
            retorno.fornecedor.dadosfiscais.inscricaoestadual = pRetorno.inscricaoestadual;
            retorno.fornecedor.dadosfiscais.segmento = pRetorno.segmento;
            retorno.fornecedor.dadosfiscais.optantesimples = pRetorno.optantesimples;
            retorno.fornecedor.dadosfiscais.classificacao = pRetorno.classificacao;
            retorno.fornecedor.dadosfiscais.exportaacima50porcento = pRetorno.exportaacima50porcento;
            retorno.fornecedor.dadosfiscais.inscricaomunicipal = pRetorno.inscricaomunicipal;
            retorno.fornecedor.dadosfiscais.classificacaoicms = pRetorno.classificacaoicms;
            retorno.fornecedor.dadosfiscais.indicadornaturezaretencao = pRetorno.indicadornaturezaretencao;
            retorno.fornecedor.dadosfiscais.indicadorinscricaoestadual = pRetorno.indicadorinscricaoestadual;
            retorno.fornecedor.pessoafisica = new PessoaFisicaFornecedor();
            retorno.fornecedor.pessoafisica.datanascimento = pRetorno.datanascimento;
            retorno.fornecedor.pessoafisica.sexo = pRetorno.sexo;
            retorno.fornecedor.pessoafisica.estadocivil = pRetorno.estadocivil;
            retorno.fornecedor.pessoafisica.nomepai = pRetorno.nomepai;
            retorno.fornecedor.pessoafisica.nomemae = pRetorno.nomemae;
            retorno.fornecedor.pessoafisica.numeropis = pRetorno.numeropis;
            retorno.fornecedor.pessoafisica.inscricaoinss = pRetorno.inscricaoinss;
            retorno.fornecedor.pessoafisica.quantidadedependentes = pRetorno.quantidadedependentes;
            retorno.fornecedor.pessoafisica.inscricaosuframa = pRetorno.inscricaosuframa;
            retorno.fornecedor.pessoafisica.escolaridade = pRetorno.escolaridade;
            retorno.fornecedor.pessoafisica.identidade = new IdentidadeFornecedor();
            retorno.fornecedor.pessoafisica.identidade.numero = pRetorno.numeroidentidade;
            retorno.fornecedor.pessoafisica.identidade.dataexpedicao = pRetorno.dataexpedicaoidentidade;
            retorno.fornecedor.pessoafisica.identidade.orgaoexpedicao = pRetorno.orgaoexpedicaoidentidade;
            retorno.fornecedor.pessoafisica.identidade.paisexpedicao = pRetorno.paisexpedicaoidentidade;
            retorno.fornecedor.pessoafisica.identidade.ufexpedicao = pRetorno.ufexpedicaoidentidade;
            retorno.fornecedor.pessoafisica.identidade.cidadeexpedicao = pRetorno.cidadeexpedicaoidentidade;
            retorno.fornecedor.pessoafisica.naturalidade = new NaturalidadeFornecedor();
            retorno.fornecedor.pessoafisica.naturalidade.pais = pRetorno.paisnaturalidade;
            retorno.fornecedor.pessoafisica.naturalidade.uf = pRetorno.ufnaturalidade;
            retorno.fornecedor.pessoafisica.naturalidade.cidade = pRetorno.cidadenaturalidade;
            retorno.fornecedor.dadosbancariosdeposito = new DadosBancariosDepositoFornecedor();
            retorno.fornecedor.dadosbancariosdeposito.banco = pRetorno.bancodeposito;
            retorno.fornecedor.dadosbancariosdeposito.agencia = pRetorno.agenciadeposito;
            retorno.fornecedor.dadosbancariosdeposito.conta = pRetorno.contadeposito;
            retorno.fornecedor.dadosbancariosdeposito.cnpjcpffavorecido = pRetorno.cnpjcpffavorecidodeposito;
            retorno.fornecedor.dadosbancariosdeposito.tipocontabancaria = pRetorno.tipocontabancariadeposito;
            retorno.fornecedor.dadosbancariosdeposito.favorecido = pRetorno.favorecidodeposito;
            retorno.fornecedor.iso = new ISO();
            retorno.fornecedor.iso.classificacao = pRetorno.classificacaoiso;
            retorno.fornecedor.iso.qualificacao = pRetorno.qualificacaoiso;
            retorno.fornecedor.iso.datavalidadequalificacao = pRetorno.datavalidadequalificacaoiso;
            retorno.fornecedor.contratacao = new Contratacao();
            retorno.fornecedor.contratacao.datainiciocontrato = pRetorno.datainiciocontrato;
            retorno.fornecedor.contratacao.datafimcontrato = pRetorno.datafimcontrato;
            retorno.fornecedor.rntrc = new RNTRC();
            retorno.fornecedor.rntrc.numero = pRetorno.numerorntrc;
            retorno.fornecedor.rntrc.datavalidade = pRetorno.datavalidaderntrc;
            retorno.fornecedor.rntrc.ativoinativo = pRetorno.ativoinativorntrc;
            retorno.fornecedor.rntrc.descricao = pRetorno.descricaorntrc;
            retorno.fornecedor.rntrc.acaovencimento = pRetorno.acaovencimentorntrc;
            retorno.fornecedor.rntrc.diasparavalidar = pRetorno.diasparavalidarrntrc;
            retorno.fornecedor.rntrc.diasparaavisar = pRetorno.diasparaavisarrntrc;
            // erro and mensagem come from the database function, so a rejection reported by the
            // database reaches the caller even though no exception is raised.
            retorno.erro = pRetorno.erro;
            retorno.mensagem = pRetorno.mensagem;

            return retorno;
        }

        /// <summary>
        /// Copies each card row into a Cartao; an empty input gives an empty list, not null.
        /// </summary>
        public List<Cartao> MontaRetornoCartao(List<Repositorio.Entidades.Funcoes.fnc_api_cadastrocartao_processar> pRetorno)
        {
            List<Cartao> lcartoes = new List<Cartao>();

            foreach (Repositorio.Entidades.Funcoes.fnc_api_cadastrocartao_processar card in pRetorno)
            {
                Cartao lcart = new Cartao();

                lcart.cartaopadrao = card.cartaopadrao;
                lcart.ativoinativo = card.ativoinativo;
                lcart.cnpjcpfadministradora = card.cnpjcpfadministradora;
                lcart.cnpjcpffavorecido = card.cnpjcpffavorecido;
                lcart.cnpjcpfresponsavel = card.cnpjcpfresponsavel;
                lcart.numerocartao = card.numerocartao;
                lcart.utilizacao = card.utilizacao;
                lcart.codigobanco = card.codigobanco;
                lcart.nomefavorecido = card.nomefavorecido;
                lcart.tipofavorecidoadiantamento = card.tipofavorecidoadiantamento;
                lcart.tipofavorecidosaldo = card.tipofavorecidosaldo;
                lcartoes.Add(lcart);
            }

            return lcartoes;
        }

        /// <summary>
        /// Copies each scanned document row, including its content field as returned by the
        /// database, into the response list.
        /// </summary>
        public List<DocumentoDigitalizado> MontaRetornoDocumentoDigitalizado(List<Repositorio.Entidades.Funcoes.fnc_api_cadastrodocumentodigitalizado_processar> pRetorno)
        {
            List<DocumentoDigitalizado> ldocdigi = new List<DocumentoDigitalizado>();
            foreach (Repositorio.Entidades.Funcoes.fnc_api_cadastrodocumentodigitalizado_processar doc in pRetorno)
            {
                DocumentoDigitalizado ldoc = new DocumentoDigitalizado();

                ldoc.nomearquivo = doc.nomearquivo;
                ldoc.conteudoarquivo = doc.conteudoarquivo;
                ldoc.observacao = doc.observacao;
                ldoc.tipoarquivo = doc.tipoarquivo;
                ldocdigi.Add(ldoc);
            }
            return ldocdigi;
        }

        /// <summary>
        /// Same flow as the supplier registration, with the driver database function, "MOTORISTA"
        /// as the log operation, and cards and scanned documents looked up by the returned
        /// CNPJ/CPF.
        /// </summary>
        public RetornoReceberCadastroMotorista ReceberCadastroMotorista(Motorista pMotorista)
        {
            RetornoReceberCadastroMotorista retorno = new RetornoReceberCadastroMotorista();

            try
            {
                using (Transacao contexto = new Transacao())
                {
                    contexto.SetProcedureLog(log.GravaLog);

                    try
                    {
                        // Overload resolution picks the Motorista validator, which applies the
                        // same I/A/C rules as the supplier one.
                        this.ValidaJsonRecebido(pMotorista);
                    }
                    catch (Exception ex)
                    {
                        log.GravarLog(enuTipoLog.Error, this.ToString() + ".ReceberCadastroMotorista", ex, true, this.EventoWindowsLog, this.EventoWindowsFonte);
                        string lMenssage = ex.Message == null ? "" : ex.Message.ToString();
                        string lInnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                        string lStackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                        retorno.erro = true;
                        retorno.mensagem = string.Format("Erro json recebido, Mensagem: {0}", lMenssage);
                        return retorno;
                    }

                    try
                    {
                        System.Web.Script.Serialization.JavaScriptSerializer json = new System.Web.Script.Serialization.JavaScriptSerializer();

                        string lJsonEnvio = json.Serialize(pMotorista);

                        using (fnc_api_cadastromotorista_processarFuncao fnc = new fnc_api_cadastromotorista_processarFuncao(contexto.getContext()))
                        {
                            Repositorio.Entidades.Funcoes.fnc_api_cadastromotorista_processar retMotorista = fnc.Executar(lJsonEnvio);

                            // Calls the driver overload of MontarRetorno; a later exception leaves
                            // this mapped driver data in the reply with erro set.
                            retorno = this.MontarRetorno(retMotorista);

                            fnc_api_cadastrocartao_processarFuncao fncCadastroCartao = new fnc_api_cadastrocartao_processarFuncao(contexto.getContext());
                            retorno.motorista.cartoes = new List<Cartao>();

                            // Cards are queried with action "C" and the driver's CNPJ/CPF.
                            List<Repositorio.Entidades.Funcoes.fnc_api_cadastrocartao_processar> cartoes = fncCadastroCartao.Executar("C", null, null, null, null, null, retMotorista.cnpjcpf, lJsonEnvio);
                            retorno.motorista.cartoes = this.MontaRetornoCartao(cartoes);

                            fnc_api_cadastrodocumentodigitalizado_processarFuncao fncCadastroDocDigi = new fnc_api_cadastrodocumentodigitalizado_processarFuncao(contexto.getContext());
                            retorno.motorista.documentosdigitalizados = new List<DocumentoDigitalizado>();

                            // Scanned documents are looked up with the "CADASTRO" context, just as
                            // for suppliers.
                            List<Repositorio.Entidades.Funcoes.fnc_api_cadastrodocumentodigitalizado_processar> docDigi = fncCadastroDocDigi.Executar("C", null, null, null, null, null, retMotorista.cnpjcpf, "CADASTRO", lJsonEnvio);

                            retorno.motorista.documentosdigitalizados = this.MontaRetornoDocumentoDigitalizado(docDigi);

                            string lJsonRetorno = json.Serialize(retorno);
                            // The serialised reply, including cards and documents, is stored with
                            // operation label "MOTORISTA".
                            this.GerarLog(contexto, lJsonEnvio, lJsonRetorno, "MOTORISTA");
                        }
                    }
                    catch (Exception ex)
                    {
                        log.GravarLog(enuTipoLog.Error, this.ToString() + ".ReceberCadastroMotorista", ex, true, this.EventoWindowsLog, this.EventoWindowsFonte);
                        string lMenssage = ex.Message == null ? "" : ex.Message.ToString();
                        string lInnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                        string lStackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                        retorno.erro = true;
                        retorno.mensagem = string.Format("Erro json recebido, Mensagem: {0}", lMenssage);
                    }
                }
            }
            catch (Exception ex)
            {
                log.GravarLog(enuTipoLog.Error, this.ToString() + ".ReceberCadastroMotorista", ex, true, this.EventoWindowsLog, this.EventoWindowsFonte);
                string lMenssage = ex.Message == null ? "" : ex.Message.ToString();
                string lInnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string lStackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                retorno.erro = true;
                retorno.mensagem = string.Format("Erro json recebido, Mensagem: {0}", lMenssage);
            }

            return retorno;
        }

        /// <summary>
        /// Requires acao, accepts I, A or C in any letter case, and requires driver data for any
        /// action other than "C".
        /// </summary>
        public void ValidaJsonRecebido(Motorista pMotorista)
        {
            if (string.IsNullOrEmpty(pMotorista.acao))
            {
                throw new Exception("acao - Indicador de ação não informado.");
            }
            if (pMotorista.acao.ToUpper() != "I" && pMotorista.acao.ToUpper() != "A" && pMotorista.acao.ToUpper() != "C")
            {
                throw new Exception("acao - Indicador de ação aceita apenas as opções: Inclusão, Alteração ou Consulta ");
            }
            if (pMotorista.acao != "C" && pMotorista.motorista == null)
            {
                throw new Exception("Ação I e A é obrigatório dados do Motorista!");
            }
        }

        /// <summary>
        /// Turns the flat driver result into the nested response groups (address, contact, personal
        /// data, licence, bank data and employee link) with plain copies.
        /// </summary>
        public RetornoReceberCadastroMotorista MontarRetorno(Repositorio.Entidades.Funcoes.fnc_api_cadastromotorista_processar pRetorno)
        {
            RetornoReceberCadastroMotorista retorno = new RetornoReceberCadastroMotorista();
            retorno.acao = pRetorno.acao;
            retorno.cnpjcpf = pRetorno.cnpjcpf;
            retorno.motorista = new RetornoMotorista();
            retorno.motorista.cnpjcpffilialvinculado = pRetorno.cnpjcpffilialvinculado;
            retorno.motorista.cnpjcpffilialalocado = pRetorno.cnpjcpffilialalocado;
            retorno.motorista.codigounidadeavinculado = pRetorno.codigounidadeavinculado;
            retorno.motorista.codigounidadealocado = pRetorno.codigounidadealocado;
            retorno.motorista.tipocadastro = pRetorno.tipocadastro;
            retorno.motorista.razaosocial = pRetorno.razaosocial;
            retorno.motorista.nomefantasia = pRetorno.nomefantasia;
            retorno.motorista.cnpjcpffornecedor = pRetorno.cnpjcpffornecedor;
            retorno.motorista.numerorntrc = pRetorno.numerorntrc;
            retorno.motorista.ativoinativo = pRetorno.ativoinativo;
            retorno.motorista.codigointegracao = pRetorno.codigointegracao;
            retorno.motorista.codigosistemaexterno = pRetorno.codigosistemaexterno;
            retorno.motorista.codigocentrocusto = pRetorno.codigocentrocusto;
            retorno.motorista.cnpjcpffuncionarioresponsavel = pRetorno.cnpjcpffuncionarioresponsavel;
            retorno.motorista.motoristarecebecomissao = pRetorno.motoristarecebecomissao;
            retorno.motorista.endereco = new EnderecoMotorista();
            retorno.motorista.endereco.numerocep = pRetorno.numerocep;
            retorno.motorista.endereco.pais = pRetorno.pais;
            retorno.motorista.endereco.uf = pRetorno.uf;
            retorno.motorista.endereco.cidade = pRetorno.cidade;
            retorno.motorista.endereco.bairro = pRetorno.bairro;
            retorno.motorista.endereco.logradouro = pRetorno.logradouro;
            retorno.motorista.endereco.numeroendereco = pRetorno.numeroendereco;
            retorno.motorista.endereco.complemento = pRetorno.complemento;
            retorno.motorista.endereco.latitude = pRetorno.latitude;
            retorno.motorista.endereco.longitude = pRetorno.longitude;
            retorno.motorista.endereco.dataresidedesde = pRetorno.dataresidedesde;
            retorno.motorista.endereco.tiposituacaoresidencia = pRetorno.tiposituacaoresidencia;
            retorno.motorista.contato = new ContatoMotorista();
            retorno.motorista.contato.ddifone = pRetorno.ddifone;
            retorno.motorista.contato.dddfone = pRetorno.dddfone;
            retorno.motorista.contato.fone = pRetorno.fone;
            retorno.motorista.contato.ddifax = pRetorno.ddifax;
            retorno.motorista.contato.dddfax = pRetorno.dddfax;
            retorno.motorista.contato.fax = pRetorno.fax;
            retorno.motorista.contato.ddicelular = pRetorno.ddicelular;
            retorno.motorista.contato.dddcelular = pRetorno.dddcelular;
            retorno.motorista.contato.celular = pRetorno.celular;
            retorno.motorista.contato.operadoracelular = pRetorno.operadoracelular;
            retorno.motorista.contato.email = pRetorno.email;
            retorno.motorista.contato.numeroimei = pRetorno.numeroimei;
            retorno.motorista.contato.fonesreferenciascontatos = pRetorno.fonesreferenciascontatos;
            retorno.motorista.pessoafisica = new PessoaFisicaMotorista();
            retorno.motorista.pessoafisica.datanascimento = pRetorno.datanascimento;
            retorno.motorista.pessoafisica.sexo = pRetorno.sexo;
            retorno.motorista.pessoafisica.estadocivil = pRetorno.estadocivil;
            retorno.motorista.pessoafisica.nomepai = pRetorno.nomepai;
            retorno.motorista.pessoafisica.nomemae = pRetorno.nomemae;
            retorno.motorista.pessoafisica.numeropis = pRetorno.numeropis;
            retorno.motorista.pessoafisica.inscricaoinss = pRetorno.inscricaoinss;
            retorno.motorista.pessoafisica.naturalidade = new NaturalidadeMotorista();
            retorno.motorista.pessoafisica.naturalidade.pais = pRetorno.paisnaturalidade;
            retorno.motorista.pessoafisica.naturalidade.uf = pRetorno.ufnaturalidade;
            retorno.motorista.pessoafisica.naturalidade.cidade = pRetorno.cidadenaturalidade;
            retorno.motorista.pessoafisica.identidade = new IdentidadeMotorista();
            retorno.motorista.pessoafisica.identidade.numero = pRetorno.numeroidentidadade;
            retorno.motorista.pessoafisica.identidade.dataexpedicao = pRetorno.dataexpedicaoidentidadade;
            retorno.motorista.pessoafisica.identidade.orgaoexpedicao = pRetorno.orgaoexpedicaoidentidadade;
            retorno.motorista.pessoafisica.identidade.paisexpedicao = pRetorno.paisexpedicaoidentidadade;
            retorno.motorista.pessoafisica.identidade.ufexpedicao = pRetorno.ufexpedicaoidentidadade;
            retorno.motorista.pessoafisica.identidade.cidadeexpedicao = pRetorno.cidadeexpedicaoidentidadade;
            retorno.motorista.habilitacao = new Habilitacao();
            retorno.motorista.habilitacao.numerocarteira = pRetorno.numerocarteirahabilitacao;
            retorno.motorista.habilitacao.numerorenach = pRetorno.numerorenachhabilitacao;
            retorno.motorista.habilitacao.codigoseguranca = pRetorno.codigosegurancahabilitacao;
            retorno.motorista.habilitacao.numeroregistro = pRetorno.numeroregistrohabilitacao;
            retorno.motorista.habilitacao.categoria = pRetorno.categoriahabilitacao;
            retorno.motorista.habilitacao.orgaoemissor = pRetorno.orgaoemissorhabilitacao;
            retorno.motorista.habilitacao.pais = pRetorno.paisexpedicaohabilitacao;
            retorno.motorista.habilitacao.uf = pRetorno.ufexpedicaohabilitacao;
            retorno.motorista.habilitacao.cidade = pRetorno.cidadeexpecidadehabilitacao;
            retorno.motorista.habilitacao.dataemissao = pRetorno.dataemissaohabilitacao;
            retorno.motorista.habilitacao.dataemissaoprimeiracarteirahabilitacao = pRetorno.dataemissaoprimeiracarteirahabilitacao;
            retorno.motorista.habilitacao.datavencimento = pRetorno.datavencimentohabilitacao;
            retorno.motorista.habilitacao.numerocelularmotoristaempresa = pRetorno.numerocelularmotoristaempresa;
            retorno.motorista.dadosbancariosdeposito = new DadosBancariosDepositoMotorista();
            retorno.motorista.dadosbancariosdeposito.codigobanco = pRetorno.codigobancodeposito;
            retorno.motorista.dadosbancariosdeposito.agencia = pRetorno.agenciadeposito;
            retorno.motorista.dadosbancariosdeposito.conta = pRetorno.contadeposito;
            retorno.motorista.dadosbancariosdeposito.cnpjcpffavorecido = pRetorno.cnpjcpffavorecidodeposito;
            retorno.motorista.dadosbancariosdeposito.tipocontabancaria = pRetorno.tipocontabancariadeposito;
            retorno.motorista.dadosbancariosdeposito.favorecido = pRetorno.favorecidodeposito;
            retorno.motorista.vinculofuncionario = new VinculoFuncionario();
            retorno.motorista.vinculofuncionario.funcionario = pRetorno.funcionario;
            retorno.motorista.vinculofuncionario.horastrabalhomes = pRetorno.horastrabalhomes;
            retorno.motorista.vinculofuncionario.valorhora = pRetorno.valorhora;
            retorno.motorista.vinculofuncionario.trabalhaoficina = pRetorno.trabalhaoficina;
            retorno.motorista.vinculofuncionario.codigocracha = pRetorno.codigocracha;
            // The database function's erro and mensagem decide whether the caller sees the
            // registration as failed.
            retorno.erro = pRetorno.erro;
            retorno.mensagem = pRetorno.mensagem;
            return retorno;
        }

        /// <summary>
        /// Same flow for vehicles, except that the plate returned by the database is the lookup key
        /// for scanned documents and linked drivers, and no card query is made.
        /// </summary>
        public RetornoReceberCadastroVeiculo ReceberCadastroVeiculo(Repositorio.Entidades.SolreZo.ApiDocumento.Cadastro.Veiculo veiculo)
        {
            RetornoReceberCadastroVeiculo retorno = new RetornoReceberCadastroVeiculo();
            try
            {
                using (Transacao contexto = new Transacao())
                {
                    contexto.SetProcedureLog(log.GravaLog);

                    try
                    {
                        // Overload resolution picks the Veiculo validator with the same I/A/C
                        // rules.
                        this.ValidaJsonRecebido(veiculo);
                    }
                    catch (Exception ex)
                    {
                        log.GravarLog(enuTipoLog.Error, this.ToString() + ".ReceberCadastroVeiculo", ex, true, this.EventoWindowsLog, this.EventoWindowsFonte);
                        string lMenssage = ex.Message == null ? "" : ex.Message.ToString();
                        string lInnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                        string lStackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                        retorno.erro = true;
                        retorno.mensagem = string.Format("Erro json recebido, Mensagem: {0}", lMenssage);
                        return retorno;
                    }
                    try
                    {
                        System.Web.Script.Serialization.JavaScriptSerializer json = new System.Web.Script.Serialization.JavaScriptSerializer();

                        string lJsonEnvio = json.Serialize(veiculo);
                        // The vehicle request is sent whole as JSON; the returned row carries the
                        // plate used by the follow-up queries.
                        using (fnc_api_cadastroveiculo_processarFuncao fnc = new fnc_api_cadastroveiculo_processarFuncao(contexto.getContext()))
                        {
                            // faz a chamada da função para geração
                            Repositorio.Entidades.Funcoes.fnc_api_cadastroveiculo_processar retVeiculo = fnc.Executar(lJsonEnvio);

                            retorno = this.MontarRetorno(retVeiculo);

                            fnc_api_cadastrodocumentodigitalizado_processarFuncao fncCadastroDocDigi = new fnc_api_cadastrodocumentodigitalizado_processarFuncao(contexto.getContext());
                            retorno.veiculo.documentosdigitalizados = new List<DocumentoDigitalizado>();
                            // Scanned documents are queried with the "VEICULO" context and the
                            // plate instead of a CNPJ/CPF.
                            List<Repositorio.Entidades.Funcoes.fnc_api_cadastrodocumentodigitalizado_processar> docDigi = fncCadastroDocDigi.Executar("C", null, null, null, null, null, retVeiculo.placa, "VEICULO", lJsonEnvio);
                            retorno.veiculo.documentosdigitalizados = this.MontaRetornoDocumentoDigitalizado(docDigi);

                            fnc_api_cadastroveiculomotorista_processarFuncao fncCadastroVeiculoMotorista = new fnc_api_cadastroveiculomotorista_processarFuncao(contexto.getContext());
                            retorno.veiculo.motoristas = new List<MotoristaVeiculo>();
                            // Linked drivers are queried with action "C" and the plate, then
                            // mapped by MontaRetornoVeiculoMotorista.
                            List<Repositorio.Entidades.Funcoes.fnc_api_cadastroveiculomotorista_processar> veiculoMotorista = fncCadastroVeiculoMotorista.Executar("C", null, null, null, null, null, retVeiculo.placa, lJsonEnvio);
                            retorno.veiculo.motoristas = this.MontaRetornoVeiculoMotorista(veiculoMotorista);

                            string lJsonRetorno = json.Serialize(retorno);
                            // The serialised reply, including documents and drivers, is stored
                            // with operation label "VEICULO".
                            this.GerarLog(contexto, lJsonEnvio, lJsonRetorno, "VEICULO");
                        }
                    }
                    catch (Exception ex)
                    {
                        log.GravarLog(enuTipoLog.Error, this.ToString() + ".ReceberCadastroVeiculo", ex, true, this.EventoWindowsLog, this.EventoWindowsFonte);
                        string lMenssage = ex.Message == null ? "" : ex.Message.ToString();
                        string lInnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                        string lStackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                        retorno.erro = true;
                        retorno.mensagem = string.Format("Erro json recebido, Mensagem: {0}", lMenssage);
                    }
                }
            }
            catch (Exception ex)
            {
                log.GravarLog(enuTipoLog.Error, this.ToString() + ".ReceberCadastroVeiculo", ex, true, this.EventoWindowsLog, this.EventoWindowsFonte);
                string lMenssage = ex.Message == null ? "" : ex.Message.ToString();
                string lInnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string lStackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                retorno.erro = true;
                retorno.mensagem = string.Format("Erro json recebido, Mensagem: {0}", lMenssage);
            }

            return retorno;
        }

        /// <summary>
        /// Requires acao, accepts I, A or C in any letter case, and requires vehicle data for any
        /// action other than "C".
        /// </summary>
        public void ValidaJsonRecebido(Repositorio.Entidades.SolreZo.ApiDocumento.Cadastro.Veiculo pVeiculo)
        {
            if (string.IsNullOrEmpty(pVeiculo.acao))
            {
                throw new Exception("acao - Indicador de ação não informado.");
            }
            if (pVeiculo.acao.ToUpper() != "I" && pVeiculo.acao.ToUpper() != "A" && pVeiculo.acao.ToUpper() != "C")
            {
                throw new Exception("acao - Indicador de ação aceita apenas as opções: Inclusão, Alteração ou Consulta ");
            }
            if (pVeiculo.acao != "C" && pVeiculo.veiculo == null)
            {
                throw new Exception("Ação I e A é obrigatório dados do Veiculo!");
            }
        }

        /// <summary>
        /// Copies each linked driver row (CNPJ/CPF, active flag and default flag) into a
        /// MotoristaVeiculo; an empty input gives an empty list.
        /// </summary>
        public List<MotoristaVeiculo> MontaRetornoVeiculoMotorista(List<Repositorio.Entidades.Funcoes.fnc_api_cadastroveiculomotorista_processar> pRetorno)
        {
            List<MotoristaVeiculo> lMotorista = new List<MotoristaVeiculo>();

            foreach (Repositorio.Entidades.Funcoes.fnc_api_cadastroveiculomotorista_processar mot in pRetorno)
            {
                MotoristaVeiculo lmot = new MotoristaVeiculo();

                lmot.cnpjcpfmotorista = mot.cnpjcpfmotorista;
                lmot.ativoinativo = mot.ativoinativo;
                lmot.padrao = mot.padrao;
                lMotorista.Add(lmot);
            }

            return lMotorista;
        }

        /// <summary>
        /// Turns the flat vehicle result into the nested response with plate registration, toll
        /// voucher and tracking groups.
        /// </summary>
        public RetornoReceberCadastroVeiculo MontarRetorno(Repositorio.Entidades.Funcoes.fnc_api_cadastroveiculo_processar pRetorno)
        {
            RetornoReceberCadastroVeiculo retorno = new RetornoReceberCadastroVeiculo();

            // erro, mensagem, acao and plaça come straight from the database function, so the
            // caller sees its verdict and the plate it resolved.
            retorno.erro = pRetorno.erro;
            retorno.mensagem = pRetorno.mensagem;
            retorno.acao = pRetorno.acao;
            retorno.placa = pRetorno.placa;
            retorno.veiculo = new RetornoVeiculo();

            retorno.veiculo.cnpjcpffilialvinculado = pRetorno.cnpjcpffilialvinculado;
            retorno.veiculo.cnpjcpffilialalocado = pRetorno.cnpjcpffilialalocado;
            retorno.veiculo.codigounidadevinculado = pRetorno.codigounidadevinculado;
            retorno.veiculo.codigounidadealocado = pRetorno.codigounidadealocado;
            retorno.veiculo.ativoinativo = pRetorno.ativoinativo;
            retorno.veiculo.placatemporaria = pRetorno.placatemporaria;
            retorno.veiculo.numerofrota = pRetorno.numerofrota;
            retorno.veiculo.tipofrota = pRetorno.tipofrota;
            retorno.veiculo.placaanterior = pRetorno.placaanterior;
            retorno.veiculo.cnpjcpfproprietario = pRetorno.cnpjcpfproprietario;
            retorno.veiculo.codigorenavam = pRetorno.codigorenavam;
            retorno.veiculo.numerochassi = pRetorno.numerochassi;
            retorno.veiculo.tipoveiculo = pRetorno.tipoveiculo;
            retorno.veiculo.tipoveiculodescricao = pRetorno.tipoveiculodescricao;
            retorno.veiculo.bitrem = pRetorno.bitrem;
            retorno.veiculo.tara = pRetorno.tara;
            retorno.veiculo.marca = pRetorno.marca;
            retorno.veiculo.marcadescricao = pRetorno.marcadescricao;
            retorno.veiculo.modelo = pRetorno.modelo;
            retorno.veiculo.modelodescricao = pRetorno.modelodescricao;
            retorno.veiculo.utilizacao = pRetorno.utilizacao;
            retorno.veiculo.utilizacaodescricao = pRetorno.utilizacaodescricao;
            retorno.veiculo.atividade = pRetorno.atividade;
            retorno.veiculo.atividadedescricao = pRetorno.atividadedescricao;
            retorno.veiculo.caracteristica = pRetorno.caracteristica;
            retorno.veiculo.caracteristicadescricao = pRetorno.caracteristicadescricao;
            retorno.veiculo.carroceria = pRetorno.carroceria;
            retorno.veiculo.carroceriadescricao = pRetorno.carroceriadescricao;
            retorno.veiculo.tipocarga = pRetorno.tipocarga;
            retorno.veiculo.tipocargadescricao = pRetorno.tipocargadescricao;
            retorno.veiculo.capacidadecarga = pRetorno.capacidadem3;
            retorno.veiculo.capacidadem3 = pRetorno.capacidadem3;
            retorno.veiculo.anofabricacao = pRetorno.anofabricacao;
            retorno.veiculo.anomodelo = pRetorno.anomodelo;
            retorno.veiculo.cnpjcpfpermissionaria = pRetorno.cnpjcpfpermissionaria;
            retorno.veiculo.emblemado = pRetorno.emblemado;
            retorno.veiculo.levantareixo = pRetorno.levantareixo;
            retorno.veiculo.quantidadeeixoslevantados = pRetorno.quantidadeeixoslevantados;
            retorno.veiculo.fixotransportadora = pRetorno.fixotransportadora;
            retorno.veiculo.utilizarcontacorrente = pRetorno.utilizarcontacorrente;
            retorno.veiculo.anocarroceria = pRetorno.anocarroceria;
            retorno.veiculo.corcabine = pRetorno.corcabine;
            retorno.veiculo.corcarroceria = pRetorno.corcarroceria;
            retorno.veiculo.valorfipe = pRetorno.valorfipe;
            retorno.veiculo.possuivinculoantt = pRetorno.possuivinculoantt;
            retorno.veiculo.codigodetran = pRetorno.codigodetran;
            retorno.veiculo.dataemisaocrv = pRetorno.dataemisaocrv;
            retorno.veiculo.rebocador = pRetorno.rebocador;
            retorno.veiculo.rebocado = pRetorno.rebocado;
            retorno.veiculo.datahoratrocaplaca = pRetorno.datahoratrocaplaca;
            retorno.veiculo.podesercoligado = pRetorno.podesercoligado;
            retorno.veiculo.observacao = pRetorno.observacao;
            retorno.veiculo.alienacaofiduciaria = pRetorno.alienacaofiduciaria;
            retorno.veiculo.veiculoescolta = pRetorno.veiculoescolta;
            retorno.veiculo.cnpjcpfempresaescolta = pRetorno.cnpjcpfempresaescolta;
            // The three groups created from here on are always present in the reply, even when all
            // their source columns are empty.
            retorno.veiculo.emplacamento = new Emplacamento();
            retorno.veiculo.emplacamento.cidade = pRetorno.cidadeemplacamento;
            retorno.veiculo.emplacamento.pais = pRetorno.paisemplacamento;
            retorno.veiculo.emplacamento.uf = pRetorno.ufemplacamento;
            retorno.veiculo.valepedagio = new Repositorio.Entidades.SolreZo.ApiDocumento.Cadastro.ValePedagio();
            retorno.veiculo.valepedagio.cnpjcpfadministradora = pRetorno.cnpjcpfadministradora;
            retorno.veiculo.valepedagio.formapagamento = pRetorno.formapagamento;
            retorno.veiculo.valepedagio.tipofavorecido = pRetorno.tipofavorecido;
            retorno.veiculo.rastreamento = new Rastreamento();
            retorno.veiculo.rastreamento.cnpjcpfcodigorastreador = pRetorno.cnpjcpfcodigorastreador;
            retorno.veiculo.rastreamento.numeroantena = pRetorno.numeroantena;
            retorno.veiculo.rastreamento.codigocontarastreadora = pRetorno.codigocontarastreadora;
            retorno.veiculo.rastreamento.integrarposicionamentorastreadora = pRetorno.integrarposicionamentorastreadora;
            retorno.veiculo.rastreamento.integrartelemetriarastreadora = pRetorno.integrartelemetriarastreadora;
            retorno.veiculo.rastreamento.tecnologiarastreadora = pRetorno.tecnologiarastreadora;
            retorno.veiculo.rastreamento.idtipocomunicacaorastreador = pRetorno.idtipocomunicacaorastreador;
            retorno.veiculo.rastreamento.tipocomunicacaorastreadordescricao = pRetorno.tipocomunicacaorastreadordescricao;
            retorno.veiculo.rastreamento.rastreadormovel = pRetorno.rastreadormovel;
            retorno.veiculo.rastreamento.idrastreadoramodelorastreador = pRetorno.idrastreadoramodelorastreador;
            retorno.veiculo.rastreamento.rastreadoramodelorastreadordescricao = pRetorno.rastreadoramodelorastreadordescricao;
            retorno.veiculo.rastreamento.sensortemperatura1 = pRetorno.sensortemperatura1;
            retorno.veiculo.rastreamento.sensortemperatura2 = pRetorno.sensortemperatura2;
            retorno.veiculo.rastreamento.sensortemperatura3 = pRetorno.sensortemperatura3;
            retorno.veiculo.rastreamento.enderecowebrastreamentoveiculo = pRetorno.enderecowebrastreamentoveiculo;
            retorno.veiculo.rastreamento.usuariorastreamentowebveiculo = pRetorno.usuariorastreamentowebveiculo;
            retorno.veiculo.rastreamento.senharastreamentowebveiculo = pRetorno.senharastreamentowebveiculo;
            retorno.veiculo.rastreamento.nomeultimagerenciadorarisco = pRetorno.nomeultimagerenciadorarisco;
            retorno.veiculo.rastreamento.foneultimagerenciadorarisco = pRetorno.foneultimagerenciadorarisco;

            return retorno;
        }

    }
}
