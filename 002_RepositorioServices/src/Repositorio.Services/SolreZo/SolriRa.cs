/*
 * Wraps a web-service proxy for risk-management operations: registering and querying drivers,
 * vehicles and routes, sending, cancelling and checking risk-management requests, downloading
 * their documents, and handling checklists. The constructor follows the same steps as the
 * averbação wrapper: it resolves the settings, builds a logger from their switches, sets the
 * timeout and builds the endpoint from URLEDIWS. Each public operation except Dispose passes its
 * arguments to the proxy method of the same name. On any exception it logs the error and returns a
 * fresh result object marked with SituacaoEnvio.Item2 and a diagnostic Mensagem, so failures never
 * reach the caller as exceptions.
 */
using System;




namespace Repositorio.Services.SolreZo
{
    /// <summary>
    /// Classe para acessar métodos da SolriRa
    /// </summary>
    public class SolriRa : IDisposable
    {
        //atributos da Classe
        private string EventoWindowsLog;
        private string EventoWindowsFonte;
        /// <summary>
        /// This holds either the settings the caller passed in or, when that argument was null, a
        /// new instance built in the constructor. The logger and the endpoint URL are both derived
        /// from it.
        /// </summary>
        private Repositorio.Services.Maintenance.SolreZo ParametroSistema;
        /// <summary>
        /// This is created once in the constructor with the SolreZo service code and shared by
        /// every catch block in the class.
        /// </summary>
        private Repositorio.Services.Maintenance.LogIncluir log;

        /// <summary>
        /// The global:: prefix is needed because, inside the Repositorio.Services namespace, a bare
        /// "Services" would resolve to Repositorio.Services rather than to the root Services
        /// namespace that holds this proxy.
        /// </summary>
        private global::Services.WS.SolriRa.SolriRa solrira;

        /// <summary>
        ///  construtor da classe
        /// </summary>
        public SolriRa(Repositorio.Services.Maintenance.SolreZo pParametroSistema, string pEventoWindowsLog, string pEventoWindowsFonte)
        {
            EventoWindowsLog = pEventoWindowsLog;
            EventoWindowsFonte = pEventoWindowsFonte;
            // With no settings supplied, a default SolreZo is built from the two event-log names.
            // Every later step reads from ParametroSistema, so it must be assigned first.
            if (pParametroSistema == null)
                ParametroSistema = new Repositorio.Services.Maintenance.SolreZo(EventoWindowsLog, EventoWindowsFonte, null, false, null);
            else
                ParametroSistema = pParametroSistema;
            // The logger's debug, error, warning and SQL switches come from the resolved settings,
            // which is why this step follows the null check above.
            log = new Repositorio.Services.Maintenance.LogIncluir(Repositorio.Services.Maintenance.Enums.enuCodigoServico.SolreZo, EventoWindowsLog, EventoWindowsFonte, null, true,
                ParametroSistema.logDebug, ParametroSistema.logError, ParametroSistema.logWarning, ParametroSistema.logSQL);

            solrira = new global::Services.WS.SolriRa.SolriRa();
            // The timeout is set once on this instance, so it covers every operation called
            // through this wrapper.
            solrira.Timeout = 600000;
            string url = ParametroSistema.URLEDIWS;
            // A null or empty URLEDIWS leaves the proxy's default Url in place.
            if (!string.IsNullOrEmpty(url))
            {
                // This adds the trailing slash only when it is missing, so a base ending in "EDI"
                // becomes "EDI/" before "DrateVio/EDIWS/SolriRa.asmx" is appended. A base already
                // ending in "/" is left as it is.
                if (url.Substring(url.Length - 1, 1) != "/")
                    url = url + "/";
                solrira.Url = url + "DrateVio/EDIWS/SolriRa.asmx";
            }
        }

        /// <summary>
        /// Método responsável por criar a Ficha do Motorista no sistema da gerenciadora de risco
        /// A identificação do Motorista deve ser passada no parâmetro pCnpjCpfCodigo
        /// </summary>
        public global::Services.WS.SolriRa.RetornoWSMotorista CadastrarMotorista(int pGrupo, int pEmpresa, int pIdGR, string pCnpjCpfCodigo, int pCodigoUsuario)
        {
            global::Services.WS.SolriRa.RetornoWSMotorista ret = new global::Services.WS.SolriRa.RetornoWSMotorista();
            try
            {
                // The driver is identified by pCnpjCpfCodigo together with the group, company,
                // pIdGR and user code. No argument is checked here; all of them reach the service
                // unchanged.
                return solrira.CadastrarMotorista(pGrupo, pEmpresa, pIdGR, pCnpjCpfCodigo, pCodigoUsuario);
            }
            catch (Exception e)
            {
                // The class does not override ToString, so it yields the full type name. The log
                // source is therefore "Repositorio.Services.SolreZo.SolriRa.CadastrarMotorista".
                // Logging happens before the result is built, so a failure is recorded even if the
                // caller ignores the returned object.
                log.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error, ToString() + ".CadastrarMotorista", e, true, EventoWindowsLog, EventoWindowsFonte);
                // Each piece of text is replaced by an empty string when null. This keeps
                // string.Format from writing nothing unexpected and keeps the message layout
                // fixed.
                string Err1 = e.Message == null ? "" : e.Message.ToString();
                string Err2 = e.InnerException == null ? "" : e.InnerException.ToString();
                string Err3 = e.StackTrace == null ? "" : e.StackTrace.ToString();
                string Err4 = solrira.Url == null ? "" : solrira.Url;

                // Item2 is the SituacaoEnvio value this class sets whenever the call threw. Fields
                // other than SituacaoEnvio and Mensagem stay at their defaults in this fresh
                // RetornoWSMotorista.
                ret.SituacaoEnvio = global::Services.WS.SolriRa.SituacaoEnvio.Item2;
                // The message joins four parts in order: the exception message, the full inner
                // exception text, the stack trace and the proxy Url, separated by CRLF.
                ret.Mensagem = string.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n StackTrace: {3}", Err1, Err2, Err3, Err4);
                return ret;
            }
        }

        /// <summary>
        /// Método responsável por criar a Ficha do Veiculo no sitema da gerenciadora de risco
        /// A identificação do Veículo deve ser passada no parâmetro pPlaca
        /// </summary>
        public global::Services.WS.SolriRa.RetornoWSVeiculo CadastrarVeiculo(int pGrupo, int pEmpresa, int pIdGR, string pPlaca, int pCodigoUsuario)
        {
            global::Services.WS.SolriRa.RetornoWSVeiculo ret = new global::Services.WS.SolriRa.RetornoWSVeiculo();
            try
            {
                // This takes the same argument layout as CadastrarMotorista, with pPlaca in place
                // of the driver identifier, and returns a RetornoWSVeiculo.
                return solrira.CadastrarVeiculo(pGrupo, pEmpresa, pIdGR, pPlaca, pCodigoUsuario);
            }
            catch (Exception e)
            {
                log.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error, ToString() + ".CadastrarVeiculo", e, true, EventoWindowsLog, EventoWindowsFonte);
                string Err1 = e.Message == null ? "" : e.Message.ToString();
                string Err2 = e.InnerException == null ? "" : e.InnerException.ToString();
                string Err3 = e.StackTrace == null ? "" : e.StackTrace.ToString();
                string Err4 = solrira.Url == null ? "" : solrira.Url;

                // On failure, a fresh RetornoWSVeiculo is returned with Item2 and the combined
                // diagnostic text, in the same shape used by the other vehicle operations below.
                ret.SituacaoEnvio = global::Services.WS.SolriRa.SituacaoEnvio.Item2;
                ret.Mensagem = string.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n StackTrace: {3}", Err1, Err2, Err3, Err4);
                return ret;
            }
        }

        /// <summary>
        /// Método responsável por criar a Rota no sistema da gerenciadora de risco
        /// A identificação da Rota deve ser passada no parâmetro pTrajeto
        /// </summary>
        public global::Services.WS.SolriRa.RetornoWSRota CadastrarRota(int pGrupo, int pEmpresa, int pIdGR, int pTrajeto, int pCodigoUsuario)
        {
            global::Services.WS.SolriRa.RetornoWSRota ret = new global::Services.WS.SolriRa.RetornoWSRota();
            try
            {
                // Unlike the driver and vehicle registrations, the route is identified by the
                // integer pTrajeto rather than by a string.
                return solrira.CadastrarRota(pGrupo, pEmpresa, pIdGR, pTrajeto, pCodigoUsuario);
            }
            catch (Exception e)
            {
                // The log source becomes the type name followed by ".CadastrarRota". The failure
                // is then returned in a fresh RetornoWSRota with Item2.
                log.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error, ToString() + ".CadastrarRota", e, true, EventoWindowsLog, EventoWindowsFonte);
                string Err1 = e.Message == null ? "" : e.Message.ToString();
                string Err2 = e.InnerException == null ? "" : e.InnerException.ToString();
                string Err3 = e.StackTrace == null ? "" : e.StackTrace.ToString();
                string Err4 = solrira.Url == null ? "" : solrira.Url;

                ret.SituacaoEnvio = global::Services.WS.SolriRa.SituacaoEnvio.Item2;
                ret.Mensagem = string.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n StackTrace: {3}", Err1, Err2, Err3, Err4);
                return ret;
            }
        }

        /// <summary>
        /// Método responsável por responsável por cancelar o Gerenciamento de Risco
        /// </summary>
        public global::Services.WS.SolriRa.RetornoWSDrateVio CancelarGerenciamentoRisco(long pSequenciaGR, string pJustificativa)
        {
            global::Services.WS.SolriRa.RetornoWSDrateVio ret = new global::Services.WS.SolriRa.RetornoWSDrateVio();
            try
            {
                // This operation works only from the risk-management sequence number and the
                // justification text, with no group, company or user code. pJustificativa is
                // passed through as given, even if null or empty.
                return solrira.CancelarGerenciamentoRisco(pSequenciaGR, pJustificativa);
            }
            catch (Exception e)
            {
                // Failure is reported through a fresh RetornoWSDrateVio, the result type shared by
                // the cancel, send and status operations.
                log.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error, ToString() + ".CancelarGerenciamentoRisco", e, true, EventoWindowsLog, EventoWindowsFonte);
                string Err1 = e.Message == null ? "" : e.Message.ToString();
                string Err2 = e.InnerException == null ? "" : e.InnerException.ToString();
                string Err3 = e.StackTrace == null ? "" : e.StackTrace.ToString();
                string Err4 = solrira.Url == null ? "" : solrira.Url;

                ret.SituacaoEnvio = global::Services.WS.SolriRa.SituacaoEnvio.Item2;
                ret.Mensagem = string.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n StackTrace: {3}", Err1, Err2, Err3, Err4);
                return ret;
            }
        }

        /// <summary>
        /// Método responsável por responsável por cancelar o Pre-Gerenciamento de Risco
        /// </summary>
        public global::Services.WS.SolriRa.RetornoWSDrateVio CancelarPreGerenciamentoRisco(long pID)
        {
            global::Services.WS.SolriRa.RetornoWSDrateVio ret = new global::Services.WS.SolriRa.RetornoWSDrateVio();
            try
            {
                // The pre-risk-management request is addressed by pID, a different identifier from
                // the pSequenciaGR used by CancelarGerenciamentoRisco.
                return solrira.CancelarPreGerenciamentoRisco(pID);
            }
            catch (Exception e)
            {
                log.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error, ToString() + ".CancelarPreGerenciamentoRisco", e, true, EventoWindowsLog, EventoWindowsFonte);
                string Err1 = e.Message == null ? "" : e.Message.ToString();
                string Err2 = e.InnerException == null ? "" : e.InnerException.ToString();
                string Err3 = e.StackTrace == null ? "" : e.StackTrace.ToString();
                string Err4 = solrira.Url == null ? "" : solrira.Url;

                ret.SituacaoEnvio = global::Services.WS.SolriRa.SituacaoEnvio.Item2;
                ret.Mensagem = string.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n StackTrace: {3}", Err1, Err2, Err3, Err4);
                return ret;
            }
        }

        /// <summary>
        /// Método responsável por enviar a Averbação do Gerenciamento de Risco efetuado pelo SolriRa
        /// </summary>
        public global::Services.WS.SolriRa.RetornoWSDrateVio EnviarGerenciamentoRisco(long pSequenciaGR)
        {
            global::Services.WS.SolriRa.RetornoWSDrateVio ret = new global::Services.WS.SolriRa.RetornoWSDrateVio();
            try
            {
                // This uses the same pSequenciaGR identifier as CancelarGerenciamentoRisco,
                // ConsultarStatusGerenciamentoRisco and DownloadImpressaoGerenciamentoRisco, so
                // one sequence number links sending, status, cancelling and the PDF download.
                return solrira.EnviarGerenciamentoRisco(pSequenciaGR);
            }
            catch (Exception e)
            {
                log.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error, ToString() + ".EnviarGerenciamentoRisco", e, true, EventoWindowsLog, EventoWindowsFonte);
                string Err1 = e.Message == null ? "" : e.Message.ToString();
                string Err2 = e.InnerException == null ? "" : e.InnerException.ToString();
                string Err3 = e.StackTrace == null ? "" : e.StackTrace.ToString();
                string Err4 = solrira.Url == null ? "" : solrira.Url;

                ret.SituacaoEnvio = global::Services.WS.SolriRa.SituacaoEnvio.Item2;
                ret.Mensagem = string.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n StackTrace: {3}", Err1, Err2, Err3, Err4);
                return ret;
            }
        }

        /// <summary>
        /// Método responsável por retornar o Status do Gerenciamento de Risco
        /// </summary>
        public global::Services.WS.SolriRa.RetornoWSDrateVio ConsultarStatusGerenciamentoRisco(long pSequenciaGR)
        {
            global::Services.WS.SolriRa.RetornoWSDrateVio ret = new global::Services.WS.SolriRa.RetornoWSDrateVio();
            try
            {
                // The status comes back in the service's RetornoWSDrateVio. When the call throws,
                // the caller gets Item2 here instead of a status read from the service.
                return solrira.ConsultarStatusGerenciamentoRisco(pSequenciaGR);
            }
            catch (Exception e)
            {
                log.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error, ToString() + ".ConsultarStatusGerenciamentoRisco", e, true, EventoWindowsLog, EventoWindowsFonte);
                string Err1 = e.Message == null ? "" : e.Message.ToString();
                string Err2 = e.InnerException == null ? "" : e.InnerException.ToString();
                string Err3 = e.StackTrace == null ? "" : e.StackTrace.ToString();
                string Err4 = solrira.Url == null ? "" : solrira.Url;

                ret.SituacaoEnvio = global::Services.WS.SolriRa.SituacaoEnvio.Item2;
                ret.Mensagem = string.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n StackTrace: {3}", Err1, Err2, Err3, Err4);
                return ret;
            }
        }

        /// <summary>
        /// Método responsável por enviar o Pre-Gerenciamento do Risco para a gerenciadora de risco
        /// </summary>
        public global::Services.WS.SolriRa.RetornoWSDrateVio EnviarPreGerenciamentoRisco(long pID)
        {
            global::Services.WS.SolriRa.RetornoWSDrateVio ret = new global::Services.WS.SolriRa.RetornoWSDrateVio();
            try
            {
                // This uses pID, the same identifier CancelarPreGerenciamentoRisco takes, so a
                // pre-risk-management request is sent and cancelled by the same key.
                return solrira.EnviarPreGerenciamentoRisco(pID);
            }
            catch (Exception e)
            {
                log.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error, ToString() + ".EnviarPreGerenciamentoRisco", e, true, EventoWindowsLog, EventoWindowsFonte);
                string Err1 = e.Message == null ? "" : e.Message.ToString();
                string Err2 = e.InnerException == null ? "" : e.InnerException.ToString();
                string Err3 = e.StackTrace == null ? "" : e.StackTrace.ToString();
                string Err4 = solrira.Url == null ? "" : solrira.Url;

                ret.SituacaoEnvio = global::Services.WS.SolriRa.SituacaoEnvio.Item2;
                ret.Mensagem = string.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n StackTrace: {3}", Err1, Err2, Err3, Err4);
                return ret;
            }
        }

        /// <summary>
        /// Método responsável por realizar a Consulta do Motorista na gerenciadora de risco
        /// </summary>
        public global::Services.WS.SolriRa.RetornoWSMotorista PesquisarMotorista(int pGrupo, int pEmpresa, int pIdGR, string pCnpjCpfCodigo, int pCodigoUsuario)
        {
            global::Services.WS.SolriRa.RetornoWSMotorista ret = new global::Services.WS.SolriRa.RetornoWSMotorista();
            try
            {
                // This has the same parameter list as CadastrarMotorista and
                // ConsultarResultadoPesquisaMotorista. The caller passes the same group, company,
                // pIdGR and driver identifier to start the search and later to read its result.
                return solrira.PesquisarMotorista(pGrupo, pEmpresa, pIdGR, pCnpjCpfCodigo, pCodigoUsuario);
            }
            catch (Exception e)
            {
                log.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error, ToString() + ".PesquisarMotorista", e, true, EventoWindowsLog, EventoWindowsFonte);
                string Err1 = e.Message == null ? "" : e.Message.ToString();
                string Err2 = e.InnerException == null ? "" : e.InnerException.ToString();
                string Err3 = e.StackTrace == null ? "" : e.StackTrace.ToString();
                string Err4 = solrira.Url == null ? "" : solrira.Url;

                ret.SituacaoEnvio = global::Services.WS.SolriRa.SituacaoEnvio.Item2;
                ret.Mensagem = string.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n StackTrace: {3}", Err1, Err2, Err3, Err4);
                return ret;
            }
        }

        /// <summary>
        /// Método responsável por realizar a Consulta do Veículo na gerenciadora de risco
        /// </summary>
        public global::Services.WS.SolriRa.RetornoWSVeiculo PesquisarVeiculo(int pGrupo, int pEmpresa, int pIdGR, string pPlaca, int pCodigoUsuario)
        {
            global::Services.WS.SolriRa.RetornoWSVeiculo ret = new global::Services.WS.SolriRa.RetornoWSVeiculo();
            try
            {
                // This mirrors PesquisarMotorista for vehicles and is keyed by pPlaca.
                // ConsultarResultadoPesquisaVeiculo takes the same arguments to read the outcome.
                return solrira.PesquisarVeiculo(pGrupo, pEmpresa, pIdGR, pPlaca, pCodigoUsuario);
            }
            catch (Exception e)
            {
                log.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error, ToString() + ".PesquisarVeiculo", e, true, EventoWindowsLog, EventoWindowsFonte);
                string Err1 = e.Message == null ? "" : e.Message.ToString();
                string Err2 = e.InnerException == null ? "" : e.InnerException.ToString();
                string Err3 = e.StackTrace == null ? "" : e.StackTrace.ToString();
                string Err4 = solrira.Url == null ? "" : solrira.Url;

                ret.SituacaoEnvio = global::Services.WS.SolriRa.SituacaoEnvio.Item2;
                ret.Mensagem = string.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n StackTrace: {3}", Err1, Err2, Err3, Err4);
                return ret;
            }
        }

        /// <summary>
        /// Método responsável por retornar o Resultado da Consulta do Motorista, chamado este método somente após a geração da Pesquisa do Motorista
        /// </summary>
        public global::Services.WS.SolriRa.RetornoWSMotorista ConsultarResultadoPesquisaMotorista(int pGrupo, int pEmpresa, int pIdGR, string pCnpjCpfCodigo, int pCodigoUsuario)
        {
            global::Services.WS.SolriRa.RetornoWSMotorista ret = new global::Services.WS.SolriRa.RetornoWSMotorista();
            try
            {
                // The arguments are passed unchanged and must match those given to
                // PesquisarMotorista for the same driver.
                return solrira.ConsultarResultadoPesquisaMotorista(pGrupo, pEmpresa, pIdGR, pCnpjCpfCodigo, pCodigoUsuario);
            }
            catch (Exception e)
            {
                log.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error, ToString() + ".ConsultarResultadoPesquisaMotorista", e, true, EventoWindowsLog, EventoWindowsFonte);
                string Err1 = e.Message == null ? "" : e.Message.ToString();
                string Err2 = e.InnerException == null ? "" : e.InnerException.ToString();
                string Err3 = e.StackTrace == null ? "" : e.StackTrace.ToString();
                string Err4 = solrira.Url == null ? "" : solrira.Url;

                ret.SituacaoEnvio = global::Services.WS.SolriRa.SituacaoEnvio.Item2;
                ret.Mensagem = string.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n StackTrace: {3}", Err1, Err2, Err3, Err4);
                return ret;
            }
        }

        /// <summary>
        /// Método responsável por retornar o Resultado da Consulta do Veículo, chamado este método somente após a geração da Pesquisa do Veículo
        /// </summary>
        public global::Services.WS.SolriRa.RetornoWSVeiculo ConsultarResultadoPesquisaVeiculo(int pGrupo, int pEmpresa, int pIdGR, string pPlaca, int pCodigoUsuario)
        {
            global::Services.WS.SolriRa.RetornoWSVeiculo ret = new global::Services.WS.SolriRa.RetornoWSVeiculo();
            try
            {
                // The arguments are passed unchanged and must match those given to
                // PesquisarVeiculo for the same plate.
                return solrira.ConsultarResultadoPesquisaVeiculo(pGrupo, pEmpresa, pIdGR, pPlaca, pCodigoUsuario);
            }
            catch (Exception e)
            {
                log.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error, ToString() + ".ConsultarResultadoPesquisaVeiculo", e, true, EventoWindowsLog, EventoWindowsFonte);
                string Err1 = e.Message == null ? "" : e.Message.ToString();
                string Err2 = e.InnerException == null ? "" : e.InnerException.ToString();
                string Err3 = e.StackTrace == null ? "" : e.StackTrace.ToString();
                string Err4 = solrira.Url == null ? "" : solrira.Url;

                ret.SituacaoEnvio = global::Services.WS.SolriRa.SituacaoEnvio.Item2;
                ret.Mensagem = string.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n StackTrace: {3}", Err1, Err2, Err3, Err4);
                return ret;
            }
        }

        /// <summary>
        /// Método responsável por fazer o Download do PDF resultado da Pesquisa
        /// </summary>
        public global::Services.WS.SolriRa.RetornoWSDocumento DownloadImpressaoDocumentoPesquisa(int pGrupo, int pEmpresa, int pIdGerenciadoraRisco, string pCodigoPesquisaConsulta, int pCodigoUsuario)
        {
            global::Services.WS.SolriRa.RetornoWSDocumento ret = new global::Services.WS.SolriRa.RetornoWSDocumento();
            try
            {
                // The search document is addressed by the string pCodigoPesquisaConsulta, not by a
                // driver or plate. Failure returns a fresh RetornoWSDocumento.
                return solrira.DownloadImpressaoDocumentoPesquisa(pGrupo, pEmpresa, pIdGerenciadoraRisco, pCodigoPesquisaConsulta, pCodigoUsuario);
            }
            catch (Exception e)
            {
                log.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error, ToString() + ".DownloadImpressaoDocumentoPesquisa", e, true, EventoWindowsLog, EventoWindowsFonte);
                string Err1 = e.Message == null ? "" : e.Message.ToString();
                string Err2 = e.InnerException == null ? "" : e.InnerException.ToString();
                string Err3 = e.StackTrace == null ? "" : e.StackTrace.ToString();
                string Err4 = solrira.Url == null ? "" : solrira.Url;

                ret.SituacaoEnvio = global::Services.WS.SolriRa.SituacaoEnvio.Item2;
                ret.Mensagem = string.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n StackTrace: {3}", Err1, Err2, Err3, Err4);
                return ret;
            }
        }

        /// <summary>
        /// Método responsável por fazer o Download do PDF do Gerenciamento de Risco
        /// </summary>
        public global::Services.WS.SolriRa.RetornoWSDocumento DownloadImpressaoGerenciamentoRisco(long pSequenciaGR)
        {
            global::Services.WS.SolriRa.RetornoWSDocumento ret = new global::Services.WS.SolriRa.RetornoWSDocumento();
            try
            {
                // The same pSequenciaGR key is used as for sending and status. Failure returns a
                // RetornoWSDocumento with Item2, and its other fields stay at their defaults.
                return solrira.DownloadImpressaoGerenciamentoRisco(pSequenciaGR);
            }
            catch (Exception e)
            {
                log.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error, ToString() + ".DownloadImpressaoGerenciamentoRisco", e, true, EventoWindowsLog, EventoWindowsFonte);
                string Err1 = e.Message == null ? "" : e.Message.ToString();
                string Err2 = e.InnerException == null ? "" : e.InnerException.ToString();
                string Err3 = e.StackTrace == null ? "" : e.StackTrace.ToString();
                string Err4 = solrira.Url == null ? "" : solrira.Url;

                ret.SituacaoEnvio = global::Services.WS.SolriRa.SituacaoEnvio.Item2;
                ret.Mensagem = string.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n StackTrace: {3}", Err1, Err2, Err3, Err4);
                return ret;
            }
        }

        /// <summary>
        /// Método responsável por inserir o CheckList para a SolriRa
        /// </summary>
        public global::Services.WS.SolriRa.RetornoWSVeiculo IncluirCheckList(int pGrupo, int pEmpresa, int pIdGerenciadoraRisco, int pTipoCheckList, string pDtAgendamento, string pVeiculo, string pCarreta1, string pCarreta2, string pCarreta3, int pTestarSensorTemperatura, int pCodigoUsuario)
        {
            global::Services.WS.SolriRa.RetornoWSVeiculo ret = new global::Services.WS.SolriRa.RetornoWSVeiculo();
            try
            {
                // The schedule date and the three trailer plates are normalized: null, empty or
                // whitespace-only values all become null. For example, "  " trims to "" and is
                // replaced, while null stays null through the ?. operator. pVeiculo is not
                // normalized and is passed as given.
                if (string.IsNullOrEmpty(pDtAgendamento?.Trim()))
                    pDtAgendamento = null;
                if (string.IsNullOrEmpty(pCarreta1?.Trim()))
                    pCarreta1 = null;
                if (string.IsNullOrEmpty(pCarreta2?.Trim()))
                    pCarreta2 = null;
                if (string.IsNullOrEmpty(pCarreta3?.Trim()))
                    pCarreta3 = null;

                // The normalized values are used only for this call. The integer flags
                // pTipoCheckList and pTestarSensorTemperatura reach the service unchanged.
                return solrira.IncluirCheckList(pGrupo, pEmpresa, pIdGerenciadoraRisco, pTipoCheckList, pDtAgendamento, pVeiculo, pCarreta1, pCarreta2, pCarreta3, pTestarSensorTemperatura, pCodigoUsuario);
            }
            catch (Exception e)
            {
                // Because the normalization sits inside the try, anything thrown there is also
                // logged under ".IncluirCheckList" and returned as an Item2 RetornoWSVeiculo.
                log.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error, ToString() + ".IncluirCheckList", e, true, EventoWindowsLog, EventoWindowsFonte);
                string Err1 = e.Message == null ? "" : e.Message.ToString();
                string Err2 = e.InnerException == null ? "" : e.InnerException.ToString();
                string Err3 = e.StackTrace == null ? "" : e.StackTrace.ToString();
                string Err4 = solrira.Url == null ? "" : solrira.Url;

                ret.SituacaoEnvio = global::Services.WS.SolriRa.SituacaoEnvio.Item2;
                ret.Mensagem = string.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n StackTrace: {3}", Err1, Err2, Err3, Err4);
                return ret;
            }
        }

        /// <summary>
        /// Método responsável por buscar o Resultado do CheckList
        /// </summary>
        public global::Services.WS.SolriRa.RetornoWSVeiculo GerarResultadoCheckList(long pIdGerarResultadoCheckList)
        {
            global::Services.WS.SolriRa.RetornoWSVeiculo ret = new global::Services.WS.SolriRa.RetornoWSVeiculo();
            try
            {
                // The checklist result is requested only by pIdGerarResultadoCheckList, and it
                // comes back in the same RetornoWSVeiculo type that IncluirCheckList uses.
                return solrira.GerarResultadoCheckList(pIdGerarResultadoCheckList);
            }
            catch (Exception e)
            {
                log.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error, ToString() + ".GerarResultadoCheckList", e, true, EventoWindowsLog, EventoWindowsFonte);
                string Err1 = e.Message == null ? "" : e.Message.ToString();
                string Err2 = e.InnerException == null ? "" : e.InnerException.ToString();
                string Err3 = e.StackTrace == null ? "" : e.StackTrace.ToString();
                string Err4 = solrira.Url == null ? "" : solrira.Url;

                ret.SituacaoEnvio = global::Services.WS.SolriRa.SituacaoEnvio.Item2;
                ret.Mensagem = string.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n StackTrace: {3}", Err1, Err2, Err3, Err4);
                return ret;
            }
        }


        #region [ TESTE ]

        /// <summary>
        /// Método responsável por realizar a Gerenciamento do Risco do Motorista na gerenciadora de risco
        /// </summary>
        public global::Services.WS.SolriRa.RetornoWSMotorista PesquisarMotoristaFicha(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pIdGR, string pCnpjCpfCodigo, int pCodigoUsuario, 
            string pVeiculo, string pCarreta1, string pCarreta2, string pCarreta3, string pCarga_tipo, string pCarga_valor, string pPais_origem, string pUf_origem, string pCidade_origem,
            string pPais_destino, string pUf_destino, string pCidade_destino, string pFoi_vitima_de_roubo, string pJa_sofreu_acidente, string pTransportou_empresa,
            string pCnpj_embarcador, string pQtd_vezes_roubado, string pQtd_acidentes, string pQtd_tempo_transportou_empresa)
        {
            global::Services.WS.SolriRa.RetornoWSMotorista ret = new global::Services.WS.SolriRa.RetornoWSMotorista();
            try
            {
                // All the extra strings are forwarded exactly as given; unlike IncluirCheckList,
                // empty or whitespace trailer values are not turned into null. These strings cover
                // the vehicle, trailers, cargo, origin, destination, theft and accident history,
                // and shipper.
                return solrira.PesquisarMotoristaFicha(pGrupo, pEmpresa, pFilial, pUnidade, pIdGR, pCnpjCpfCodigo, pCodigoUsuario,
                        pVeiculo, pCarreta1, pCarreta2, pCarreta3, pCarga_tipo, pCarga_valor, pPais_origem, pUf_origem, pCidade_origem,
                        pPais_destino, pUf_destino, pCidade_destino, pFoi_vitima_de_roubo, pJa_sofreu_acidente, pTransportou_empresa,
                        pCnpj_embarcador, pQtd_vezes_roubado, pQtd_acidentes, pQtd_tempo_transportou_empresa);
            }
            catch (Exception e)
            {
                // The log source becomes the type name followed by ".PesquisarMotoristaFicha".
                // Failure is returned as an Item2 RetornoWSMotorista, as in the simpler driver
                // search.
                log.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error, ToString() + ".PesquisarMotoristaFicha", e, true, EventoWindowsLog, EventoWindowsFonte);
                string Err1 = e.Message == null ? "" : e.Message.ToString();
                string Err2 = e.InnerException == null ? "" : e.InnerException.ToString();
                string Err3 = e.StackTrace == null ? "" : e.StackTrace.ToString();
                string Err4 = solrira.Url == null ? "" : solrira.Url;

                ret.SituacaoEnvio = global::Services.WS.SolriRa.SituacaoEnvio.Item2;
                ret.Mensagem = string.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n StackTrace: {3}", Err1, Err2, Err3, Err4);
                return ret;
            }
        }

        /// <summary>
        /// Método responsável por realizar a Consulta do Resultado da Pesquisa do Motorista na gerenciadora de risco
        /// </summary>
        public global::Services.WS.SolriRa.RetornoWSMotorista ConsultarResultadoPesquisaMotoristaFicha(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pIdGR, string pCnpjCpfCodigo, int pCodigoUsuario,
            string pVeiculo, string pCarreta1, string pCarreta2, string pCarreta3, string pCarga_tipo, string pCarga_valor, string pPais_origem, string pUf_origem, string pCidade_origem,
            string pPais_destino, string pUf_destino, string pCidade_destino)
        {
            global::Services.WS.SolriRa.RetornoWSMotorista ret = new global::Services.WS.SolriRa.RetornoWSMotorista();
            try
            {
                // This takes the leading arguments of PesquisarMotoristaFicha up to the
                // destination city, without the history and shipper fields, and forwards them
                // unchanged.
                return solrira.ConsultarResultadoPesquisaMotoristaFicha(pGrupo, pEmpresa, pFilial, pUnidade, pIdGR, pCnpjCpfCodigo, pCodigoUsuario,
                    pVeiculo, pCarreta1, pCarreta2, pCarreta3, pCarga_tipo, pCarga_valor, pPais_origem, pUf_origem, pCidade_origem, pPais_destino, pUf_destino, pCidade_destino);
            }
            catch (Exception e)
            {
                // This follows the same logging and Item2 failure path as the other driver
                // operations, under ".ConsultarResultadoPesquisaMotoristaFicha".
                log.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error, ToString() + ".ConsultarResultadoPesquisaMotoristaFicha", e, true, EventoWindowsLog, EventoWindowsFonte);
                string Err1 = e.Message == null ? "" : e.Message.ToString();
                string Err2 = e.InnerException == null ? "" : e.InnerException.ToString();
                string Err3 = e.StackTrace == null ? "" : e.StackTrace.ToString();
                string Err4 = solrira.Url == null ? "" : solrira.Url;

                ret.SituacaoEnvio = global::Services.WS.SolriRa.SituacaoEnvio.Item2;
                ret.Mensagem = string.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n StackTrace: {3}", Err1, Err2, Err3, Err4);
                return ret;
            }
        }


        #endregion



        /// <summary>
        /// Método para liberar a Classe da memória
        /// </summary>
        public void Dispose()
        {
            // Only the proxy is disposed, behind a null check. The logger and settings are left
            // alone.
            if (solrira != null)
                solrira.Dispose();
        }

    }
}
