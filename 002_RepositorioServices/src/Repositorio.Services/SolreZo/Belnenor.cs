/*
 * Imports pre-invoices from a SOAP web service for one cadastrointegracao and loads them into the
 * EDI import tables. ImportarPreFatura builds the request from the integration's transport code
 * and date range through MontarEnvio. It then calls the service through ConsumirWebService and
 * ConsumirWS using the integration's usuario and senha, and hands the reparsed reply to
 * ProcessarRetorno. ProcessarRetorno writes staging rows through inserirTabelasTemporarias, runs
 * the database function that links pre-invoice lines to documents, commits, runs the pre-invoice
 * processing function and marks the import processed. All database work goes through the caller's
 * Transacao, and the constructor's log is used for debug and error entries throughout.
 */
using Repositorio.Entidades.SolreZo.AvaImportacao;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
using System;
using System.Web;
using System.Web.Services;
using System.Globalization;
using System.Threading.Tasks;
using System.Web.Script.Serialization;
using System.Xml;
using System.Net;

namespace Repositorio.Services.SolreZo
{
    /// <summary>
    /// Belnenor - Prefatura .
    /// </summary>
    public class Belnenor
    {
        #region [ Variaveis ]
        private string EventoWindowsLog;
        private string EventoWindowsFonte;
        /// <summary>
        /// Log supplied by the constructor. It is called without any null check in the methods
        /// below, so it must be non-null.
        /// </summary>
        private Repositorio.Services.Maintenance.LogIncluir log;

        #region [ Configurações ]
        #endregion

        #endregion

        #region [ Conexão/WebService ]

        /// <summary>
        /// Consumir Web Service
        /// </summary>
        public async Task<Entidades.SolreZo.AvaImportacao.ImportacaoPreFatura.Belnenor.Conexao.RetConsumoWS> ConsumirWS(cadastrointegracao pCadastroIntegracao, global::Services.WS.BelnenorPreFatura.DT_EnviaParamPreFatura pEnvio,
                                                                                                     string pMetodo, string pUrlWebService)
        {
            // The method is async but awaits nothing, so it runs to completion before returning an
            // already finished task. Failures, including exceptions, come back in retorno with
            // erro set and a message; they are not thrown.
            Entidades.SolreZo.AvaImportacao.ImportacaoPreFatura.Belnenor.Conexao.RetConsumoWS retorno = new Entidades.SolreZo.AvaImportacao.ImportacaoPreFatura.Belnenor.Conexao.RetConsumoWS();
            try
            {
                log.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Debug, ToString() + ".EnviarFatura", "Credenciais", null, 998, pCadastroIntegracao.id, 35);

                //Cria a classe que será utilizada para consumir o WebService
                var consumirWebService = new global::Services.WS.BelnenorPreFatura.SI_ProcessaPreFaturaSync_OBService();

                consumirWebService.Url = pUrlWebService;

                // The SOAP call is authenticated with a NetworkCredential built from the
                // integration's usuario and senha.
                consumirWebService.Credentials = new System.Net.NetworkCredential(pCadastroIntegracao.usuario, pCadastroIntegracao.senha);
                //cria o objeto de retorno
                log.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Debug, ToString() + ".EnviarFatura", "Envio Fatura", null, 998, pCadastroIntegracao.id, 35);

                // The request is serialized to XML before the call, so arquivoEnvio is filled even
                // when the call itself throws.
                retorno.arquivoEnvio = Repositorio.Util.Helpers.Serializacao.Serialize(pEnvio).OuterXml.ToString();

                global::Services.WS.BelnenorPreFatura.DT_RecebePreFaturaDados[] result;

                result = consumirWebService.SI_ProcessaPreFaturaSync_OB(pEnvio);

                // The reply array is turned into XML text. ConsumirWebService later reparses this
                // text into a PreFatura, so the reply's XML shape must suit PreFatura.Deserialize.
                retorno.arquivoRetorno = Repositorio.Util.Helpers.Serializacao.Serialize(result).OuterXml.ToString();

                // Only the first element of the reply is checked. Null itens there is reported as
                // erro together with the service's mensagem. An empty reply array throws on
                // result[0] and is reported through the catch instead.
                if (result[0].itens == null)
                {
                    retorno.erro = true;

                    if (!string.IsNullOrEmpty(retorno.arquivoRetorno))
                    {
                        retorno.mensagem = " " + result[0].mensagem;
                        return retorno;

                    }
                    else
                    {
                        retorno.mensagem = string.Format("Não foi possível consumir o Web Service {0}: {1}.", pMetodo, retorno.arquivoRetorno);
                        return retorno;
                    }
                }
                else
                {
                    retorno.erro = false;
                }

            }
            catch (Exception e)
            {
                // Builds one message from the exception's message, inner exception and stack
                // trace, each on its own line; any missing part becomes an empty string.
                string sErr = e.Message == null ? "" : e.Message.ToString();
                string sInnerException = e.InnerException == null ? "" : e.InnerException.ToString();
                string sStackTrace = e.StackTrace == null ? "" : e.StackTrace.ToString();

                retorno.erro = true;
                retorno.mensagem = string.Format("Message: {0}," + System.Environment.NewLine + " InnerException: {1}," + System.Environment.NewLine + " StackTrace: {2}.",
                            sErr, sInnerException, sStackTrace);
            }

            return retorno;
        }

        #endregion

        #region [ Construtor ]

        /// <summary>
        /// Construtor
        /// </summary>
        public Belnenor(Repositorio.Services.Maintenance.LogIncluir plog, string pEventoWindowsLog, string pEventoWindowsFonte)
        {
            this.log = plog;
            this.EventoWindowsLog = pEventoWindowsLog;
            this.EventoWindowsFonte = pEventoWindowsFonte;
        }

        #endregion

        #region [ Metodos Principais ]

        /// <summary>
        /// Buscar Pré-Faturas.
        /// </summary>
        public Entidades.SolreZo.AvaImportacao.ImportacaoPreFatura.RetornoWS ImportarPreFatura(Repositorio.DAL.Contexto.Transacao pTransacao, cadastrointegracao pCadastroIntegracao, string pUrl,
                                                                                                   DateTime pDataInicial, DateTime pDataFinal, string pCnpjCpfCliente)
        {
            
            // On success retorno comes back with its default values. On failure the error is
            // logged and returned with erro true and the exception message. ProcessarRetorno
            // commits part-way through, so an error raised after that commit leaves the committed
            // rows in place.
            Entidades.SolreZo.AvaImportacao.ImportacaoPreFatura.RetornoWS retorno = new Entidades.SolreZo.AvaImportacao.ImportacaoPreFatura.RetornoWS();

            try
            {
                global::Services.WS.BelnenorPreFatura.DT_EnviaParamPreFatura envio = MontarEnvio(pCadastroIntegracao, pDataInicial, pDataFinal);
                log.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Debug, ToString() + ".ImportarPreFatura", "Buscando Pré-Fatura BELNENOR: URL: " + pUrl, null, 998, pCadastroIntegracao.id, 35);
                // This wrapper waits for ConsumirWS to finish and throws when the service reports
                // erro, which sends control to the catch below.
                var result = ConsumirWebService(envio, pUrl, "search", pCadastroIntegracao);


                ProcessarRetorno(pTransacao, pCadastroIntegracao, result, pCnpjCpfCliente);
                return retorno;
            }
            catch (Exception ex)
            {
                log.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error, ToString() + ".ImportarPreFatura", ex.Message, null, 998, pCadastroIntegracao.id, 35);
                string sErr = ex.Message == null ? "" : ex.Message.ToString();
                string sInnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string sStackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                retorno.erro = true;
                retorno.mensagem = ex.Message;
                return retorno;
            }
        }

        /// <summary>
        /// Processar Retorno.
        /// </summary>
        public void ProcessarRetorno(Repositorio.DAL.Contexto.Transacao pTransacao, cadastrointegracao pCadastroIntegracao, Entidades.SolreZo.AvaImportacao.ImportacaoPreFatura.Belnenor.PreFatura pRetornoWS, string pCnpjCpfCliente)
        {
            // A null reply does nothing and raises no error.
            if (pRetornoWS != null)
            {
                //insere dados na tabela temporaria arquivoedi_prefatura
                Entidades.Repositorios.arquivoedi_importado arquivoImportado = new Entidades.Repositorios.arquivoedi_importado();

                arquivoImportado = inserirTabelasTemporarias(pTransacao, pRetornoWS, pCadastroIntegracao);

                if(arquivoImportado != null)
                {
                    //função fnc_arquivoedi_prefatura_processar_vinculo_documento
                    using (var repFncvinculo = new Repositorio.DAL.Funcoes.fnc_arquivoedi_prefatura_processar_vinculo_documentoFuncao(pTransacao.getContext()))
                    {
                        // Links the staged pre-invoice lines of this arquivoedi_importado id to
                        // documents, for the integration's grupo and empresa.
                        var retornoVinculo = repFncvinculo.Executar(null, (int)arquivoImportado.id, pCadastroIntegracao.grupo, pCadastroIntegracao.empresa, null, null, null, null);

                        if (retornoVinculo.erro)
                        {
                            log.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error, ToString() + ".ImportarPreFatura", "Erro ao processar vinculo da pré-fatura com o documento: " + 
                                                                                                        retornoVinculo.mensagem, null, 998, pCadastroIntegracao.id, 35);
                            // On failure the transaction is rolled back before throwing, so
                            // ImportarPreFatura's catch logs the error and returns the message.
                            pTransacao.Rollback();
                            throw new Exception("Erro ao processar vinculo da pré-fatura com o documento: " + retornoVinculo.mensagem);
                        }

                        log.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Debug, ToString() + ".ImportarPreFatura", "Vinculo com o documento feito com sucesso.", null, 998, pCadastroIntegracao.id, 35);
                        // The commit comes after linking and before the processing function. If
                        // the next step fails, the linked rows stay committed and the import keeps
                        // processed state 1, set by inserirTabelasTemporarias.
                        pTransacao.Commit();

                        //função procedure_arquivoedi_prefatura_processar_arquivoedi
                        using (var repFncProcedure = new Repositorio.DAL.Funcoes.fnc_prefatura_processar_arquivoediFuncao(pTransacao.getContext()))
                        {
                            // Runs the pre-invoice processing for the integration's grupo,
                            // empresa, filial and unidade, filtered by the client CNPJ/CPF passed
                            // in by the caller.
                            var retornoProcedure = repFncProcedure.Executar(1, pCadastroIntegracao.grupo, pCadastroIntegracao.empresa, (int)pCadastroIntegracao.filial, (int)pCadastroIntegracao.unidade, null, null, null, pCnpjCpfCliente, 6, null);

                            if (retornoProcedure.erro)
                            {
                                log.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error, ToString() + ".ImportarPreFatura", "Erro ao processar pré-fatura: " + retornoProcedure.mensagem, null, 998, pCadastroIntegracao.id, 35);
                                throw new Exception("Erro ao processar pré-fatura: " + retornoProcedure.mensagem);
                            }

                            log.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Debug, ToString() + ".ImportarPreFatura", "Pré-fatura processada com sucesso", null, 998, pCadastroIntegracao.id, 35);

                            // The import is moved to processed state 2 only after the processing
                            // function succeeds.
                            new Repositorio.DAL.Repositorios.arquivoedi_importadoRepositorio(pTransacao.getContext()).atualizaProcessada(arquivoImportado.id, 2);
                        }
                    }
                }
                else
                {
                    log.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error, ToString() + ".ImportarPreFatura", "Não encontrada Pré-Fatura(s)", null, 998, pCadastroIntegracao.id, 35);
                    return;
                }
            }
        }

        /// <summary>
        /// Inserir Tabela Temporaria.
        /// </summary>
        public arquivoedi_importado inserirTabelasTemporarias(Repositorio.DAL.Contexto.Transacao pTransacao, Entidades.SolreZo.AvaImportacao.ImportacaoPreFatura.Belnenor.PreFatura pPreFatura, cadastrointegracao pCadastroIntegracao)
        {
            using (var repFunctionPOL = new Repositorio.DAL.Funcoes.fnc_coleta_processar_importacao_arquivoedi_notfis_xmlFuncao(pTransacao.getContext()))
            {
                Repositorio.DAL.Repositorios.arquivoedi_importadoRepositorio repArquivoEdiImportado = new Repositorio.DAL.Repositorios.arquivoedi_importadoRepositorio(pTransacao.getContext());

                Entidades.Repositorios.arquivoedi_importado arquivoEdiImportado = new Entidades.Repositorios.arquivoedi_importado();

                // Ids come from database sequences named after each table in schema public. They
                // are taken before the insert so that child rows can point at them.
                arquivoEdiImportado.id = (long)repArquivoEdiImportado.Sequence("arquivoedi_importado", "public");
                arquivoEdiImportado.identificadorarquivo = null;
                arquivoEdiImportado.dtinc = DateTime.Now;
                arquivoEdiImportado.situacaoimportado = 3;
                arquivoEdiImportado.dtimportado = DateTime.Now;
                arquivoEdiImportado.excluido = 2;
                arquivoEdiImportado.nomearquivo = null;
                arquivoEdiImportado.idimportacaoedi = null;
                arquivoEdiImportado.usuariomarkimportar = 1;

                repArquivoEdiImportado.Adicionar(arquivoEdiImportado);
                repArquivoEdiImportado.SaveAll();

                Repositorio.DAL.Repositorios.arquivoedi_documentoRepositorio repArquivoeeDocumento = new Repositorio.DAL.Repositorios.arquivoedi_documentoRepositorio(pTransacao.getContext());
                Entidades.Repositorios.arquivoedi_documento arquivoEdiDocumento = new Entidades.Repositorios.arquivoedi_documento();

                arquivoEdiDocumento.id = (long)repArquivoeeDocumento.Sequence("arquivoedi_documento", "public");
                arquivoEdiDocumento.idarquivoedi_importado = arquivoEdiImportado.id;
                // A single arquivoedi_documento row with pk 001 acts as the parent; every item row
                // refers to it through fk 001.
                arquivoEdiDocumento.pk = string.Format("001");
                arquivoEdiDocumento.valortotal = null;
                arquivoEdiDocumento.cnpjcpfcodigoremetente = null;
                arquivoEdiDocumento.cnpjcpfcodigodestinatario = null;
                arquivoEdiDocumento.cnpjcpfcodigotomador = null;
                arquivoEdiDocumento.cnpjcpfcodigoexpedidor = null;
                arquivoEdiDocumento.tipocadastro = 1;

                repArquivoeeDocumento.Adicionar(arquivoEdiDocumento);
                repArquivoeeDocumento.SaveAll();

                Repositorio.DAL.Repositorios.arquivoedi_prefaturaRepositorio repPrefatura;
                Entidades.Repositorios.arquivoedi_prefatura arquivoEdiPrefatura;
                
                Repositorio.DAL.Repositorios.arquivoedi_prefatura_itemRepositorio repPrefaturaItem;
                Entidades.Repositorios.arquivoedi_prefatura_item arquivoEdiPrefaturaItem;
                
                // i numbers the pre-invoice rows from 1, giving pk values 001.001, 001.002 and so
                // on. From the tenth row on, 00 is prepended rather than padded, so i = 10 gives
                // 001.0010, which still matches the 001.00 prefix.
                int i = 1;
                foreach (var doc in pPreFatura.Itens)
                {
                    repPrefatura = new Repositorio.DAL.Repositorios.arquivoedi_prefaturaRepositorio(pTransacao.getContext());
                    arquivoEdiPrefatura = new Entidades.Repositorios.arquivoedi_prefatura();

                    arquivoEdiPrefatura.id = (long)repArquivoeeDocumento.Sequence("arquivoedi_prefatura", "public");
                    arquivoEdiPrefatura.idarquivoedi_importado = arquivoEdiImportado.id;                    
                    arquivoEdiPrefatura.pk = "001.00" + i.ToString();// deve terminar com 001.00%
                    arquivoEdiPrefatura.vinculocliente = 1;
                    arquivoEdiPrefatura.dtemissao = pPreFatura.DataPreFatura;
                    // int.Parse throws on an empty or non-numeric series or number. That aborts
                    // the import through ImportarPreFatura's catch after the header and the
                    // earlier rows have already been saved.
                    arquivoEdiPrefatura.seriedocumento = int.Parse(doc.SerieDocFiscal);
                    arquivoEdiPrefatura.numerodocumento = int.Parse(doc.NumeroDocFiscal);
                    arquivoEdiPrefatura.dtemissaodocumento = doc.DataDocFiscal;
                    arquivoEdiPrefatura.chaveacessodocumento = doc.ChaveCTe;

                    repPrefatura.Adicionar(arquivoEdiPrefatura);
                    repPrefatura.SaveAll();

                    // j numbers the referenced notes within one pre-invoice. The first note of the
                    // first pre-invoice gets pk 001.001 + .00 + 1 = 001.001.001.
                    int j = 1;
                    if (doc.DocFiscalRef != null)
                    foreach (var nf in doc.DocFiscalRef)
                    {
                        repPrefaturaItem = new Repositorio.DAL.Repositorios.arquivoedi_prefatura_itemRepositorio(pTransacao.getContext());
                        arquivoEdiPrefaturaItem = new Entidades.Repositorios.arquivoedi_prefatura_item();

                        arquivoEdiPrefaturaItem.id = (long)repPrefaturaItem.Sequence("arquivoedi_prefatura_item", "public");
                        arquivoEdiPrefaturaItem.idarquivoedi_importado = arquivoEdiImportado.id;
                        arquivoEdiPrefaturaItem.pk = arquivoEdiPrefatura.pk + ".00" + j.ToString(); // deve terminar com 001.00%.00%
                        arquivoEdiPrefaturaItem.fk = "001";
                        arquivoEdiPrefaturaItem.situacaoimportado = 1;
                        arquivoEdiPrefaturaItem.grupo = pCadastroIntegracao.grupo;
                        arquivoEdiPrefaturaItem.empresa = pCadastroIntegracao.empresa;
                        if (doc.DocFiscalRef != null)
                        {
                            arquivoEdiPrefaturaItem.dtemissaonotafiscal = nf.DataEmissao;
                            arquivoEdiPrefaturaItem.serienotafiscal = nf.Serie;
                            arquivoEdiPrefaturaItem.numeronotafiscal = int.Parse(nf.Numero);
                            arquivoEdiPrefaturaItem.chaveacessonfe = nf.ChaveNFeCTe;
                        }
                        // Every item of a pre-invoice receives the same ValorFrete from
                        // doc.Transporte, when it is present.
                        if (doc.Transporte != null)
                        {
                            arquivoEdiPrefaturaItem.valorfretecliente = doc.Transporte.ValorFrete;
                        }

                        repPrefaturaItem.Adicionar(arquivoEdiPrefaturaItem);
                        repPrefaturaItem.SaveAll();
                        j++;
                    }
                    i++;
                }
                // Sets processed state 1 once all rows are saved; ProcessarRetorno later moves it
                // to 2.
                repArquivoEdiImportado.atualizaProcessada(arquivoEdiImportado.id, 1);
                return arquivoEdiImportado;
            }
        }
        /// <summary>
        /// Montar objeto para o envio ao WebService dos CO-MMP.
        /// </summary>
        public global::Services.WS.BelnenorPreFatura.DT_EnviaParamPreFatura MontarEnvio(cadastrointegracao pCadastroIntegracao, DateTime pDataInicial, DateTime pDataFinal)
        {
            var cultura = new CultureInfo("pt-BR");

            global::Services.WS.BelnenorPreFatura.DT_EnviaParamPreFatura enviar = new global::Services.WS.BelnenorPreFatura.DT_EnviaParamPreFatura();
            global::Services.WS.BelnenorPreFatura.DT_EnviaParamPreFaturaDados dados = new global::Services.WS.BelnenorPreFatura.DT_EnviaParamPreFaturaDados();


            // A blank codigotransportadora throws before any service call, with the integration id
            // and descricao in the message; ImportarPreFatura catches it.
            if(string.IsNullOrEmpty(pCadastroIntegracao.codigotransportadora))
            { throw new Exception("Processo Abortado! Não configuracao código transportadora no cadastro da integração, " + pCadastroIntegracao.id.ToString() + ": " + pCadastroIntegracao.descricao); }

            // The request carries only the transport code and the date range.
            dados.codTranspMatriz = pCadastroIntegracao.codigotransportadora;
            dados.dataDe = pDataInicial;
            dados.dataAte = pDataFinal;

            enviar.dados = dados;

            return enviar;
        }

        /// <summary>
        /// Consumo Web Service.
        /// </summary>
        private Entidades.SolreZo.AvaImportacao.ImportacaoPreFatura.Belnenor.PreFatura ConsumirWebService(global::Services.WS.BelnenorPreFatura.DT_EnviaParamPreFatura pJsonEnvio, string pUrl,
                                                                                                           string pMetodo, cadastrointegracao pCadastroIntegracao)
        {
            // ConsumirWS returns an already completed task, so the wait loop below ends at once.
            // The sent and received XML are then logged.
            Entidades.SolreZo.AvaImportacao.ImportacaoPreFatura.Belnenor.PreFatura jsonRetorno = new Entidades.SolreZo.AvaImportacao.ImportacaoPreFatura.Belnenor.PreFatura();
            var ret = ConsumirWS(pCadastroIntegracao, pJsonEnvio, pMetodo, pUrl);
            while (!ret.IsCompleted) { };

            log.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Debug, ToString() + ".ImportarPreFatura", "Consumo de WebService: XML de envio: " + ret.Result.arquivoEnvio, null, 998, pCadastroIntegracao.id, 35);
            log.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Debug, ToString() + ".ImportarPreFatura", "Consumo de WebService: XML de retorno: " + ret.Result.arquivoRetorno, null, 998, pCadastroIntegracao.id, 35);

            if (ret.Result != null)
            {
                // A reported error becomes an exception prefixed with Processo Abortado!, so
                // ImportarPreFatura's catch returns it with erro set.
                if (ret.Result.erro == true)
                { throw new Exception("Processo Abortado!" + ret.Result.mensagem); }

                XmlDocument doc = new XmlDocument();
                // A null XmlResolver keeps the parser from fetching external resources referenced
                // by the reply.
                doc.XmlResolver = null;
                doc.LoadXml(ret.Result.arquivoRetorno);

                // The reloaded document's OuterXml is handed to PreFatura.Deserialize to build the
                // result passed on to ProcessarRetorno.
                jsonRetorno = Entidades.SolreZo.AvaImportacao.ImportacaoPreFatura.Belnenor.PreFatura.Deserialize(doc.OuterXml);

                return jsonRetorno;
            }
            else
            {
                return null;
            }
        }
        #endregion
    }
}
