/*
 * Sends fleet advance payments to a card administrator's web service and records every exchange in
 * the database. Each public flow (pay, query status, trigger manual processing) first calls
 * CarregarConfiguracao. That call fills the Configuracao, EmpresaConfiguracao and cURLWebService
 * fields, which the private Transmitir methods read, so those methods depend on it running first.
 * After the credential and input checks, a flow builds a request from the PEF row, transmits it,
 * writes a return row and an XML archive row, then turns any reply error into a
 * RetornoWSAdiantamentoFrota with sucesso false. Any exception inside a flow is caught and
 * reported through the same object, not rethrown.
 */
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Repositorios;
using Repositorio.DAL.Repositorios.Base.Interface;
using Repositorio.Entidades;
using Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota;
using Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.Target;
using Repositorio.Entidades.Funcoes;
using Repositorio.Entidades.Procedures;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
using Repositorio.Services.WS.Target;
using Repositorio.Util;
using System;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;


namespace Repositorio.Services.SolreZo.IntegracaoAdiantamentoFrota
{
    /// <summary>
    /// Classe para Conexão endpoint: Target
    /// </summary>
    public class Target
    {
        #region Construtor
        /// <summary>
        /// Windows event log name and source, kept so the log writer and every GravarLog call write
        /// to the same place.
        /// </summary>
        private string EventoWindowsLog;
        private string EventoWindowsFonte;
        /// <summary>
        /// Supplies the debug, error, warning and SQL log flags handed to the log writer; the
        /// constructor creates one when none is passed.
        /// </summary>
        private Maintenance.SolreZo ParametroSistema;
        private Maintenance.LogIncluir log;

        /// <summary>
        /// Administrator configuration row holding the web service user, password and environment
        /// flag; every call to CarregarConfiguracao replaces it, so it always reflects the most
        /// recently loaded PEF.
        /// </summary>
        private administradorapef_configuracao Configuracao;
        /// <summary>
        /// Company configuration used only for proxy settings; it is null when no row matches, and
        /// CreateWebProxy then returns null.
        /// </summary>
        private empresa_configuracao EmpresaConfiguracao;
        /// <summary>
        /// Endpoint picked by CarregarConfiguracao from either the production or the homologation
        /// column.
        /// </summary>
        private string cURLWebService;
        /// <summary>
        /// When pParametroSistema is null a new one is created from the event log name and source,
        /// so the log setup below always has flags to read.
        /// </summary>
        public Target(Maintenance.SolreZo pParametroSistema, string pEventoWindowsLog, string pEventoWindowsFonte)
        {
            this.EventoWindowsLog = pEventoWindowsLog;
            this.EventoWindowsFonte = pEventoWindowsFonte;
            if (pParametroSistema == null)
            {
                this.ParametroSistema = new Maintenance.SolreZo(this.EventoWindowsLog, this.EventoWindowsFonte);
            }
            else
            {
                this.ParametroSistema = pParametroSistema;
            }
            // Must come after the null substitution above, because it reads the log flags from
            // ParametroSistema.
            this.log = new Maintenance.LogIncluir(enuCodigoServico.SolreZo, this.EventoWindowsLog, this.EventoWindowsFonte, null, true, this.ParametroSistema.logDebug, this.ParametroSistema.logError, this.ParametroSistema.logWarning, this.ParametroSistema.logSQL);
        }
        #endregion

        #region TransmitirPagamento
        /// <summary>
        /// Sends a card payment request, authenticated with the configured user and password, and
        /// copies the offline flag, processing time, card transaction id and any error text into a
        /// retTransmissao. It keeps both request and response so callers can archive them.
        /// </summary>
        private retTransmissao TransmitirPagamento(PagamentoAvulsoCartaoRequest pEnvio)
        {
            retTransmissao retorno = new retTransmissao();
            using (var WS = new BasicHttpBinding_FreteTMSService(cURLWebService))
            {
                WS.Proxy = CreateWebProxy(EmpresaConfiguracao);
                WS.Url = cURLWebService;
                // Timeout is in milliseconds: 300000 ms is five minutes.
                WS.Timeout = 300000;
                // ServicePointManager is process-wide, so this sets TLS 1.2 for every later
                // connection in the process, not just this client.
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
                Repositorio.Services.WS.Target.AutenticacaoRequest Autenticacao = new Repositorio.Services.WS.Target.AutenticacaoRequest();
                Autenticacao.Usuario = Configuracao.usuariowebservice;
                Autenticacao.Senha = Configuracao.senhawebservice;

                PagamentoAvulsoCartaoResponse result = WS.RealizarPagamentoAvulsoCartao(Autenticacao, pEnvio);
                retorno.ArquivoEnvio = pEnvio;
                retorno.ArquivoRetorno = result;
                retorno.ProcessamentoOffine = result.ProcessamentoOffline;
                // Erro is filled only when the reply carries an error object; callers treat a
                // non-empty Erro as failure and an empty one as success.
                if (result.Erro != null)
                {
                    retorno.Erro = result.Erro.MensagemErro;
                }
                retorno.DataHoraProcessamento = result.DataHoraProcessamento;
                // This id is what ProcessarRetorno stores, and what later status queries and
                // manual processing parse back as an integer.
                retorno.IdTransacaoCartao = result.IdTransacaoCartao;
                return retorno;
            }
        }
        #endregion
        #region TransmitirPagamentoManual
        /// <summary>
        /// Same sequence as TransmitirPagamento but for the manual-processing operation; it copies
        /// the return message instead of the offline flag and processing time.
        /// </summary>
        private retTransmissao TransmitirPagamentoManual(PagamentoAvulsoCartaoManualmenteRequest pEnvio)
        {
            retTransmissao retorno = new retTransmissao();
            using (var WS = new BasicHttpBinding_FreteTMSService(cURLWebService))
            {
                WS.Proxy = CreateWebProxy(EmpresaConfiguracao);
                WS.Url = cURLWebService;
                WS.Timeout = 300000;
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
                Repositorio.Services.WS.Target.AutenticacaoRequest Autenticacao = new Repositorio.Services.WS.Target.AutenticacaoRequest();
                Autenticacao.Usuario = Configuracao.usuariowebservice;
                Autenticacao.Senha = Configuracao.senhawebservice;

                PagamentoAvulsoCartaoManualmenteResponse result = WS.RealizarPagamentoAvulsoCartaoManualmente(Autenticacao, pEnvio);
                retorno.ArquivoEnvio = pEnvio;
                retorno.ArquivoRetorno = result;
                retorno.Mensagem = result.MensagemRetorno;
                if (result.Erro != null)
                {
                    retorno.Erro = result.Erro.MensagemErro;
                }
                retorno.IdTransacaoCartao = result.IdTransacaoCartao;
                return retorno;
            }
        }
        #endregion
        #region TransmitirConsultaPagamentoAvulso
        /// <summary>
        /// Queries a previously created transaction and extracts the administrator's situation code
        /// for it.
        /// </summary>
        private retTransmissao TransmitirConsultaPagamentoAvulso(BuscaPagamentoAvulsoCartaoRequest pEnvio)
        {
            retTransmissao retorno = new retTransmissao();
            using (var WS = new BasicHttpBinding_FreteTMSService(cURLWebService))
            {
                WS.Proxy = CreateWebProxy(EmpresaConfiguracao);
                WS.Url = cURLWebService;
                WS.Timeout = 300000;
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
                Repositorio.Services.WS.Target.AutenticacaoRequest Autenticacao = new Repositorio.Services.WS.Target.AutenticacaoRequest();
                Autenticacao.Usuario = Configuracao.usuariowebservice;
                Autenticacao.Senha = Configuracao.senhawebservice;

                ResultadoPaginadoBuscaPagamentoAvulsoCartaoResponse result = WS.BuscarPagamentoAvulsoCartao(Autenticacao, pEnvio);
                retorno.ArquivoEnvio = pEnvio;
                retorno.ArquivoRetorno = result;
                // Only the first item's situation is used; with a null or empty item list
                // CodigoSituacaoAdministradora stays unset, and the later lookup then finds no
                // mapping.
                if (result.Itens != null && result.Itens.Count() > 0)
                {
                    retorno.CodigoSituacaoAdministradora = result.Itens[0].SituacaoTransacao;
                }
                if (result.Erro != null)
                {
                    retorno.Erro = result.Erro.MensagemErro;
                }
                return retorno;
            }
        }
        #endregion

        #region CreateWebProxy
        /// <summary>
        /// Builds a proxy only when the configuration exists, the address is not blank and the port
        /// is above zero; otherwise it returns null. The proxy string is address and port joined by
        /// a colon, so address A and port 8080 give "A:8080", with the configured user and password
        /// as credentials.
        /// </summary>
        public WebProxy CreateWebProxy(empresa_configuracao pEmpresaConfiguracao)
        {
            WebProxy proxy = null;
            if (pEmpresaConfiguracao != null && !string.IsNullOrWhiteSpace(pEmpresaConfiguracao.enderecoservidorproxy) && pEmpresaConfiguracao.portaservidorproxy > 0)
            {
                proxy = new WebProxy(string.Format("{0}:{1}", pEmpresaConfiguracao.enderecoservidorproxy, pEmpresaConfiguracao.portaservidorproxy))
                {
                    BypassProxyOnLocal = true,
                    Credentials = new NetworkCredential(pEmpresaConfiguracao.usuarioservidorproxy, pEmpresaConfiguracao.senhaservidorproxy)
                };
            }
            return proxy;
        }
        #endregion
        #region ConsultarPagamento
        /// <summary>
        /// Checks the current situation of a payment at the administrator and returns it translated
        /// into the internal situation code.
        /// </summary>
        public RetornoWSAdiantamentoFrota ConsultarPagamento(Transacao pTransacao, contaapagar pContaaPagar, fnc_pef_adiantamento_frotapropria_select pPef)
        {
            RetornoWSAdiantamentoFrota RetornoWS = new RetornoWSAdiantamentoFrota();
            try
            {
                // Has to run before the checks below, because they read the Configuracao it loads;
                // a missing configuration or URL row throws here and ends in the catch.
                this.CarregarConfiguracao(pTransacao, pPef);

                if (string.IsNullOrEmpty(Configuracao.usuariowebservice))
                {
                    RetornoWS.sucesso = false;
                    RetornoWS.mensagem = string.Format("Processo abortado! Usuário de WebService não configurado para Administradora ");
                    return RetornoWS;
                }
                if (string.IsNullOrEmpty(Configuracao.senhawebservice))
                {
                    RetornoWS.sucesso = false;
                    RetornoWS.mensagem = string.Format("Processo abortado! Senha/Token de WebService não configurado para Administradora ");
                    return RetornoWS;
                }

                // This id is written by ProcessarRetorno after a successful payment, so a status
                // query is only possible for a PEF that was paid through this class.
                if (string.IsNullOrEmpty(pPef.idviagemadministradora))
                {
                    RetornoWS.sucesso = false;
                    RetornoWS.mensagem = string.Format("Processo abortado! ID da parcela na administradora não definido");
                    return RetornoWS;
                }

                BuscaPagamentoAvulsoCartaoRequest PEnvio = this.MontarEnvioConsultaPagamentoAvulso(pPef);
                retTransmissao retorno = this.TransmitirConsultaPagamentoAvulso(PEnvio);
                // Both records are written before the error check, so failed replies are stored as
                // well as successful ones.
                this.GravarRetornoWS(pTransacao, retorno.Erro, TipoProcessamento.ConsultaSituacao, pPef);
                this.GravarArquivoWS(pTransacao, TipoProcessamento.ConsultaSituacao, pPef, retorno.ArquivoEnvio, retorno.ArquivoRetorno);

                if (!string.IsNullOrEmpty(retorno.Erro))
                {
                    RetornoWS.sucesso = false;
                    RetornoWS.mensagem = string.Format("Processo Abortado! Sequencia PEF {0}, Retorno: {1}", pPef.sequenciapef, retorno.Erro);
                    return RetornoWS;
                }

                RetornoWS.sucesso = true;
                RetornoWS.mensagem = "Sucesso!";
                // The administrator code, type and version are passed as they stand; when no
                // mapping row exists the result is null while sucesso stays true.
                RetornoWS.codigoSituacaoAdministradora = this.ObterSituacaoAdministradora(pTransacao, 173, 2, retorno.CodigoSituacaoAdministradora, "1.0");

            }
            catch (Exception ex)
            {
                RetornoWS.sucesso = false;
                RetornoWS.mensagem = "Processo Abortado! Mensagem: " + ex.Message;
            }

            return RetornoWS;
        }
        #endregion

        /// <summary>
        /// Maps the administrator's situation code to the internal one by matching code, type,
        /// situation and version, and returns the first match's internal code as text. It returns
        /// null when nothing matches or when the lookup throws, in which case the error is logged
        /// first.
        /// </summary>
        private string ObterSituacaoAdministradora(Transacao pTransacao, int pAdministradora, int pTipo, string pSituacaoAdm, string pVersao)
        {
            try
            {
                using (administradorapef_situacaoRepositorio Repositorio = new administradorapef_situacaoRepositorio(pTransacao.getContext()))
                {
                    return Repositorio.Get(x => x.codigo == pAdministradora && x.tipo == pTipo && x.codigosituacao == pSituacaoAdm.ToString() && x.versao == pVersao).FirstOrDefault()?.codigosituacaointerna.ToString();
                }
            }
            catch (Exception ex)
            {
                this.log.GravarLog(Maintenance.Enums.enuTipoLog.Error, this.ToString() + ".ObterSituacaoAdministradora", ex, true, this.EventoWindowsLog, this.EventoWindowsFonte);
            }
            return null;
        }

        /// <summary>
        /// Builds the status query from the stored transaction id; int.Parse throws on a
        /// non-numeric id, and the calling flow's catch reports that as a failure.
        /// </summary>
        private BuscaPagamentoAvulsoCartaoRequest MontarEnvioConsultaPagamentoAvulso(fnc_pef_adiantamento_frotapropria_select pPef)
        {
            BuscaPagamentoAvulsoCartaoRequest ret = new BuscaPagamentoAvulsoCartaoRequest();
            ret.IdTransacao = int.Parse(pPef.idviagemadministradora);
            // XmlSerializer-style proxies only emit a value-type field when its Specified flag is
            // true, so without this IdTransacao would not be sent.
            ret.IdTransacaoSpecified = true;
            return ret;
        }


        #region CarregarConfiguracao
        /// <summary>
        /// Loads the administrator configuration for the PEF's administrator, group and company,
        /// the endpoint row for operation 1, and the company configuration. All three are stored in
        /// fields that the Transmitir methods read later.
        /// </summary>
        private void CarregarConfiguracao(Transacao transacao, fnc_pef_adiantamento_frotapropria_select pef)
        {
            using (administradorapef_configuracaoRepositorio ConfiguracaoRepositorio = new administradorapef_configuracaoRepositorio(transacao.getContext()))
            {
                this.Configuracao = ConfiguracaoRepositorio.Get(x => x.codigo == pef.codigoadministradora && x.grupo == pef.grupo && x.empresa == pef.empresa).FirstOrDefault();

                administradorapef_urlwebserviceRepositorio urlRepositorio = new administradorapef_urlwebserviceRepositorio(transacao.getContext());
                administradorapef_urlwebservice set = urlRepositorio.Get(x => x.codigo == pef.codigoadministradora && x.operacao == 1).FirstOrDefault();

                // An ambienteemissaopef of 1 selects the production URL; any other value,
                // including zero, selects homologation. A null Configuracao or set throws here.
                if (Configuracao.ambienteemissaopef == 1)
                {
                    this.cURLWebService = set.urlwebserviceproducao;
                }
                else { this.cURLWebService = set.urlwebservicehomologacao; }
            }
            using (empresa_configuracaoRepositorio ConfiguracaoEmpresaRepositorio = new empresa_configuracaoRepositorio(transacao.getContext()))
            {
                this.EmpresaConfiguracao = ConfiguracaoEmpresaRepositorio.Get(x => x.grupo == pef.grupo && x.empresa == pef.empresa).FirstOrDefault();
            }
        }
        #endregion

        #region RealizarPagamento
        /// <summary>
        /// Creates a card payment for the PEF, then stores the returned transaction id on the
        /// payment record.
        /// </summary>
        public RetornoWSAdiantamentoFrota RealizarPagamento(Transacao transacao, fnc_pef_adiantamento_frotapropria_select pPef)
        {
            RetornoWSAdiantamentoFrota RetornoWS = new RetornoWSAdiantamentoFrota();
            try
            {
                this.CarregarConfiguracao(transacao, pPef);

                if (string.IsNullOrEmpty(Configuracao.usuariowebservice))
                {
                    RetornoWS.sucesso = false;
                    RetornoWS.mensagem = string.Format("Processo abortado! Usuário de WebService não configurado para Administradora ");
                    return RetornoWS;
                }
                if (string.IsNullOrEmpty(Configuracao.senhawebservice))
                {
                    RetornoWS.sucesso = false;
                    RetornoWS.mensagem = string.Format("Processo abortado! Senha/Token de WebService não configurado para Administradora ");
                    return RetornoWS;
                }

                // The vehicle is required because MontarEnvio sends it as the plate.
                if (string.IsNullOrEmpty(pPef.veiculo))
                {
                    RetornoWS.sucesso = false;
                    RetornoWS.mensagem = string.Format("Processo abortado! Veículo não preenchido");
                    return RetornoWS;
                }

                PagamentoAvulsoCartaoRequest PEnvio = this.MontarEnvio(pPef);
                retTransmissao retorno = this.TransmitirPagamento(PEnvio);
                // Recorded under the Transmitir operation before the error check, so rejected
                // payments are archived too.
                this.GravarRetornoWS(transacao, retorno.Erro, TipoProcessamento.Transmitir, pPef);
                this.GravarArquivoWS(transacao, TipoProcessamento.Transmitir, pPef, retorno.ArquivoEnvio, retorno.ArquivoRetorno);

                if (!string.IsNullOrEmpty(retorno.Erro))
                {
                    RetornoWS.sucesso = false;
                    RetornoWS.mensagem = string.Format("Processo Abortado! Sequencia PEF {0}, Retorno: {1}", pPef.sequenciapef, retorno.Erro);
                    return RetornoWS;
                }

                // Only reached when the reply carried no error; it stores IdTransacaoCartao, which
                // ConsultarPagamento and RealizarPagamentoManual later need as
                // idviagemadministradora.
                this.ProcessarRetorno(transacao, pPef, retorno);

                RetornoWS.sucesso = true;
                RetornoWS.mensagem = "Adiantamento de frota própria realizado com sucesso!";

            }
            catch (Exception ex)
            {
                RetornoWS.sucesso = false;
                RetornoWS.mensagem = "Processo Abortado! Mensagem: " + ex.Message;
            }

            return RetornoWS;
        }
        #endregion

        #region ProcessarRetorno
        /// <summary>
        /// Finds the payment record by group, company and PEF sequence and overwrites its
        /// idviagemadministradora with the card transaction id. If no record matches, nothing is
        /// saved and no error is raised.
        /// </summary>
        public void ProcessarRetorno(Transacao pTransacao, fnc_pef_adiantamento_frotapropria_select pPef, retTransmissao retorno)
        {
            using (pagamentoeletronicofreteRepositorio Repositorio = new pagamentoeletronicofreteRepositorio(pTransacao.getContext()))
            {
                pagamentoeletronicofrete registro = Repositorio.Get(x => x.grupo == pPef.grupo && x.empresa == pPef.empresa && x.sequencia == pPef.sequenciapef).FirstOrDefault();
                if (registro != null)
                {
                    registro.idviagemadministradora = retorno.IdTransacaoCartao.ToString();
                    Repositorio.Atualizar(registro);
                    Repositorio.SaveAll();
                }
            }

        }
        #endregion

        /// <summary>
        /// Builds the payment request from the PEF row. Valor is freight plus INSS, IRRF and
        /// SEST/SENAT, for example 1000 + 110 + 50 + 25 = 1185. The PEF sequence becomes the
        /// integrator id.
        /// </summary>
        private PagamentoAvulsoCartaoRequest MontarEnvio(fnc_pef_adiantamento_frotapropria_select pPef)
        {
            PagamentoAvulsoCartaoRequest item = new PagamentoAvulsoCartaoRequest();
            item.NumeroCartao = pPef.numerocartaoadiantamento;
            item.Valor = pPef.valortotalfrete + pPef.valortotalinss + pPef.valortotalirrf + pPef.valortotalsestsenat;
            item.Comentario = pPef.observacao;
            item.IdCentroDeCusto = null;
            item.NSU = null;
            item.IdIntegrador = pPef.sequenciapef.ToString();
            item.ItemFinanceiro = null;

            // An effectivation type of 2 asks the administrator for manual processing; any other
            // value sends false, and the Specified flag makes sure the value is serialized either
            // way.
            bool ProcessarManualmente = pPef.tipoefetivacaopef == 2;
            item.ProcessarManualmente = ProcessarManualmente;
            item.ProcessarManualmenteSpecified = true;
            item.NumeroDocumentoEmbarque = null;
            item.Placa = pPef.veiculo;
            item.ValorSpecified = true;
            return item;
        }

        #region GeraSequenciaLog
        /// <summary>
        /// Inserts one return row per exchange, numbered by GeraSequencia within group, company and
        /// PEF sequence, with the error text (null on success) and the operation type. Failures are
        /// logged and swallowed, so they never change the calling flow's result.
        /// </summary>
        public void GravarRetornoWS(Transacao pTransacao, string pMensagemErro, TipoProcessamento pTipoProcessamento, fnc_pef_adiantamento_frotapropria_select pPef)
        {
            try
            {
                using (pagamentoeletronicofrete_retornoRepositorio Repositorio = new pagamentoeletronicofrete_retornoRepositorio(pTransacao.getContext()))
                {
                    pagamentoeletronicofrete_retorno item = new pagamentoeletronicofrete_retorno();
                    item.sequencia = pPef.sequenciapef;
                    item.grupo = pPef.grupo;
                    item.empresa = pPef.empresa;
                    item.sequenciaretorno = Repositorio.GeraSequencia(pPef.grupo, pPef.empresa, pPef.sequenciapef);
                    item.operacao = (int)pTipoProcessamento;
                    item.codigoretornoadministradora = null;
                    item.mensagemretornoadministradora = pMensagemErro;
                    // Situation is written as the fixed value 2 for every exchange, whether or not
                    // it succeeded.
                    item.situacao = 2;
                    item.dtinc = DateTime.Now;

                    Repositorio.Adicionar(item);
                    Repositorio.SaveAll();
                }

            }
            catch (Exception ex)
            {
                this.log.GravarLog(Maintenance.Enums.enuTipoLog.Error, this.ToString() + ".GravarRetornoWS", ex, true, this.EventoWindowsLog, this.EventoWindowsFonte);
            }
        }
        #endregion

        /// <summary>
        /// Archives the request and response as XML strings produced by Serializacao.Serialize,
        /// numbered per PEF like the return rows. Errors, including a failed serialization, are
        /// logged and swallowed.
        /// </summary>
        public void GravarArquivoWS(Transacao pTransacao, TipoProcessamento pTipoProcessamento, fnc_pef_adiantamento_frotapropria_select pPef, object pArquivoEnvio, object pArquivoRetorno)
        {
            try
            {
                using (pagamentoeletronicofrete_arquivoRepositorio Repositorio = new pagamentoeletronicofrete_arquivoRepositorio(pTransacao.getContext()))
                {
                    pagamentoeletronicofrete_arquivo item = new pagamentoeletronicofrete_arquivo();
                    item.sequenciaarquivo = Repositorio.GeraSequencia(pPef.grupo, pPef.empresa, pPef.sequenciapef);
                    item.sequencia = pPef.sequenciapef;
                    item.grupo = pPef.grupo;
                    item.empresa = pPef.empresa;
                    item.operacao = (int)pTipoProcessamento;
                    item.arquivoenvio = Serializacao.Serialize(pArquivoEnvio).OuterXml;
                    item.arquivoretorno = Serializacao.Serialize(pArquivoRetorno).OuterXml;
                    item.tipoarquivo = 1;
                    item.dtinc = DateTime.Now;

                    Repositorio.Adicionar(item);
                    Repositorio.SaveAll();
                }

            }
            catch (Exception ex)
            {
                this.log.GravarLog(Maintenance.Enums.enuTipoLog.Error, this.ToString() + ".GravarArquivoWS", ex, true, this.EventoWindowsLog, this.EventoWindowsFonte);
            }
        }

        #region RealizarPagamentoManual
        /// <summary>
        /// Asks the administrator to process an existing card transaction manually. Unlike the
        /// other flows, it loads the PEF row itself from the payable's group, company and PEF
        /// sequence.
        /// </summary>
        public RetornoWSAdiantamentoFrota RealizarPagamentoManual(Transacao pTransacao, contaapagar pContaaPagar)
        {
            RetornoWSAdiantamentoFrota RetornoWS = new RetornoWSAdiantamentoFrota();
            try
            {
                fnc_pef_adiantamento_frotapropria_select pPef = new DAL.Funcoes.fnc_pef_adiantamento_frotapropria_selectFuncao(pTransacao.getContext()).Executar(pContaaPagar.grupo, pContaaPagar.empresa, (decimal)pContaaPagar.sequenciapef);
                this.CarregarConfiguracao(pTransacao, pPef);

                if (string.IsNullOrEmpty(Configuracao.usuariowebservice))
                {
                    RetornoWS.sucesso = false;
                    RetornoWS.mensagem = string.Format("Processo abortado! Usuário de WebService não configurado para Administradora ");
                    return RetornoWS;
                }
                if (string.IsNullOrEmpty(Configuracao.senhawebservice))
                {
                    RetornoWS.sucesso = false;
                    RetornoWS.mensagem = string.Format("Processo abortado! Senha/Token de WebService não configurado para Administradora ");
                    return RetornoWS;
                }
                // Manual processing refers to a transaction already created by RealizarPagamento,
                // so it cannot go ahead without the stored id.
                if (string.IsNullOrEmpty(pPef.idviagemadministradora))
                {
                    RetornoWS.sucesso = false;
                    RetornoWS.mensagem = string.Format("Processo abortado! ID da parcela na administradora não definido");
                    return RetornoWS;
                }
                PagamentoAvulsoCartaoManualmenteRequest PEnvio = this.MontarEnvioPagamentoManual(pPef);
                retTransmissao retorno = this.TransmitirPagamentoManual(PEnvio);
                // Recorded under the ProcessamentoOffLine operation, so these rows can be told
                // apart from payment and query rows.
                this.GravarRetornoWS(pTransacao, retorno.Erro, TipoProcessamento.ProcessamentoOffLine, pPef);
                this.GravarArquivoWS(pTransacao, TipoProcessamento.ProcessamentoOffLine, pPef, retorno.ArquivoEnvio, retorno.ArquivoRetorno);

                if (!string.IsNullOrEmpty(retorno.Erro))
                {
                    RetornoWS.sucesso = false;
                    RetornoWS.mensagem = string.Format("Processo Abortado! Sequencia PEF {0}, Retorno: {1}", pPef.sequenciapef, retorno.Erro);
                    return RetornoWS;
                }

                RetornoWS.sucesso = true;
                RetornoWS.mensagem = "Sucesso!";

            }
            catch (Exception ex)
            {
                RetornoWS.sucesso = false;
                RetornoWS.mensagem = "Processo Abortado! Mensagem: " + ex.Message;
            }

            return RetornoWS;
        }
        #endregion
        /// <summary>
        /// The request carries only the card transaction id parsed from the stored text; a
        /// non-numeric value throws, and the caller's catch reports it as a failure.
        /// </summary>
        private PagamentoAvulsoCartaoManualmenteRequest MontarEnvioPagamentoManual(fnc_pef_adiantamento_frotapropria_select pPef)
        {
            PagamentoAvulsoCartaoManualmenteRequest item = new PagamentoAvulsoCartaoManualmenteRequest();
            item.IdTransacaoCartao = int.Parse(pPef.idviagemadministradora);
            item.IdTransacaoCartaoSpecified = true;
            return item;
        }
    }
}
