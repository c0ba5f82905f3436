/*
 * Routes electronic-document operations (cancellation, document query, service-status query and
 * batch sending) to a layout-specific CT-e handler. The choice depends on the document type and
 * the layout version string. Each public method builds a fresh CTe v400 object from the shared
 * system parameters and log settings stored by the constructor. It returns that object's result,
 * or a failure result when the type or version is not handled. Cancellation first runs a database
 * integrity check on the transaction's context and stops if that check reports an error. In every
 * method, exceptions are logged through the supplied LogIncluir and turned into a failure result
 * carrying the exception text rather than rethrown.
 */
using System;
using static Repositorio.Services.Maintenance.Enums;
using Repositorio.Entidades;
using Repositorio.Entidades.Funcoes;
using Repositorio.Entidades.Repositorios;
using Repositorio.DAL.Funcoes;
using Repositorio.DAL.Contexto;
using Repositorio.Services.WS.Drateviovirtual2;
using Repositorio.Services.Maintenance;

namespace Repositorio.Services.SolreZo.DratevioVirtual2
{
    /// <summary>
    /// Holds the settings that every CTe handler it creates receives: the event log name and
    /// source, and the system parameters. Those log values also go to every GravarLog call in the
    /// catch blocks. The origin document type set at construction is read only by
    /// EnviarLoteDocumentoEletronicoLote.
    /// </summary>
    public class DocumentoEletronico
    {
        //Capturar os Parametros para gravar o Log
        private String EventoWindowsLog = "";
        private String EventoWindowsFonte = "";

        //Declarar a variável de Parâmetro do Sistema
        private Repositorio.Services.Maintenance.SolreZo ParametroSistema;

        //Parâmetro passado na Criação no objeto de Documento Origem.
        private int tipoDocumentoOrigem = 0;

        /// <summary>
        /// Returns CodigoRetorno = false with a reason unless type 6 passes the integrity check and
        /// its layout is "4.00". In that case the result comes wholly from CTe400.
        /// pDocumentoEletronico is dereferenced in cases 6, 12 and 142. A null there throws inside
        /// the try and ends as an "Erro SolreZo" result, not an exception to the caller.
        /// </summary>
        public RetornoDrateVioVirtual2Simples CancelamentoDocumentoEletronico(Transacao pTransacao, LogIncluir plog, String pChaveAcessoWS, Int32 pTipoDocumento, Int32 pGrupo, Int32 pEmpresa, Int32 pFilial, Int32 pUnidade, String pCnpjCpfCodigo, Int32 pDiferenciadorNumero, Int32 pSerie, Int32 pNumeroSequencia, Int32 pCodigoUsuario, string pJustificativa, fnc_documentoeletronicoversaolayout_retornar pDocumentoEletronico)
        {
            RetornoDrateVioVirtual2Simples Ret = new RetornoDrateVioVirtual2Simples();

            try
            {
                switch (pTipoDocumento)
                {
                    case 6:
                        //Neste evento tem que verificar a situação do processo antes de chamar implemtanção específica do CT-e
                        using (fnc_integridadecancelardeletaralterarFuncao Funcao = new fnc_integridadecancelardeletaralterarFuncao(pTransacao.getContext()))
                        {
                            // The integrity function runs against the same context as pTransacao,
                            // so its check sees the transaction's uncommitted state. A non-null,
                            // non-empty string means cancellation is refused. The arguments are
                            // passed through as given, with the fixed literal 1 in the eleventh
                            // position.
                            String Erro = Funcao.Executar(pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorNumero, pSerie, pNumeroSequencia,
                                                       null, null, 1, pCodigoUsuario, null);

                            //Verificar se deu erro na verificação se pode fazer o cancelamento
                            if (!string.IsNullOrEmpty(Erro))
                            {
                                // Returning here skips the CTe call entirely, so nothing is sent
                                // when the check fails. The using block still disposes the
                                // function object on this early return.
                                Ret.CodigoRetorno = false;
                                Ret.DescricaoRetorno = string.Format("Processo Abortado! {0}", Erro);
                                return Ret;
                            }
                        }

                        //CT-e verificar parâmetros específicos de cada layout
                        if (pDocumentoEletronico.versaolayout == "4.00")
                        {
                            //Versão 4.00
                            Repositorio.Services.SolreZo.DratevioVirtual2.CTe.v400.CTe CTe400 = new CTe.v400.CTe(ParametroSistema, EventoWindowsLog, EventoWindowsFonte);
                            // Assigning replaces the Ret created at the top. The caller receives
                            // exactly what the v400 handler produced, including its own failure
                            // texts.
                            Ret = CTe400.CancelamentoDocumentoEletronico(pTransacao, plog, pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, pCnpjCpfCodigo, pDiferenciadorNumero, pSerie, pNumeroSequencia, pCodigoUsuario, pJustificativa);
                        }
                        else
                        {
                            // The version match is an exact, case-sensitive string comparison.
                            // "4.0", "4.00 " or null all land here, and the message shows the
                            // value as received.
                            Ret.CodigoRetorno = false;
                            Ret.DescricaoRetorno = string.Format("Processo Abortado! Versão layout {0} não homologado.", pDocumentoEletronico.versaolayout);
                        }
                        break;
                    // Types 12 and 142 never reach a handler. They report the layout as not
                    // homologated whatever versaolayout holds, so a "4.00" document of these types
                    // still fails.
                    case 12:
                        Ret.CodigoRetorno = false;
                        Ret.DescricaoRetorno = string.Format("Processo Abortado! Versão layout {0} não homologado.", pDocumentoEletronico.versaolayout);
                        break;
                    case 142:
                        Ret.CodigoRetorno = false;
                        Ret.DescricaoRetorno = string.Format("Processo Abortado! Versão layout {0} não homologado.", pDocumentoEletronico.versaolayout);
                        break;
                    // Any other type gets a message naming the numeric type instead of the layout,
                    // so the caller can tell an unsupported type from an unsupported version.
                    default:
                        Ret.CodigoRetorno = false;
                        Ret.DescricaoRetorno = string.Format("Cancelamento não Homologado para o tipo de documento {0}.", pTipoDocumento.ToString());
                        break;
                }
            }
            catch (Exception e)
            {
                // The error is logged under the class name plus method name before the result is
                // built. The record is kept even though the caller only sees a returned object.
                plog.GravarLog(enuTipoLog.Error,
                        this.ToString() + ".CancelamentoDocumentoEletronico",
                        e,
                        true,
                        this.EventoWindowsLog,
                        this.EventoWindowsFonte);

                // Each part is reduced to a string separately. InnerException uses ToString, so
                // its type, message and stack trace are all included, not just its message.
                string Message = e.Message == null ? "" : e.Message.ToString();
                string InnerException = e.InnerException == null ? "" : e.InnerException.ToString();
                string StackTrace = e.StackTrace == null ? "" : e.StackTrace.ToString();

                Ret.CodigoRetorno = false;
                // The three parts are joined with CRLF breaks. DescricaoRetorno can therefore be
                // long and span several lines.
                Ret.DescricaoRetorno = string.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2}", Message, InnerException, StackTrace);

            }
            return Ret;
        }

        /// <summary>
        /// Same dispatch as cancellation but without an integrity check. This result type signals
        /// failure with erro = true, the reverse polarity of CodigoRetorno = false in the other
        /// methods. pDocumentoEletronicoTerceiro and the access key go unchanged to the v400
        /// handler.
        /// </summary>
        public Repositorio.Entidades.SolreZo.DratevioVirtual2.retConsultarDocumentoEletronico ConsultarDocumentoEletronico(Transacao pTransacao, LogIncluir plog, Int32 pTipoDocumento, Int32 pGrupo, Int32 pEmpresa, Int32 pFilial, Int32 pUnidade, bool pDocumentoEletronicoTerceiro, String pChaveAcessoDocumento, fnc_documentoeletronicoversaolayout_retornar pDocumentoEletronico)
        {
            Repositorio.Entidades.SolreZo.DratevioVirtual2.retConsultarDocumentoEletronico Ret = new Repositorio.Entidades.SolreZo.DratevioVirtual2.retConsultarDocumentoEletronico();

            try
            {
                switch (pTipoDocumento)
                {
                    case 6:
                        if (pDocumentoEletronico.versaolayout == "4.00")
                        {
                            //CT-e verificar parâmetros específicos de cada layout
                            //Versão 4.00
                            Repositorio.Services.SolreZo.DratevioVirtual2.CTe.v400.CTe CTe400 = new CTe.v400.CTe(ParametroSistema, EventoWindowsLog, EventoWindowsFonte);
                            // The whole layout record is forwarded here, unlike cancellation, so
                            // the handler can read further fields from it.
                            Ret = CTe400.ConsultarDocumentoEletronico(pTransacao, plog, pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, pDocumentoEletronicoTerceiro, pChaveAcessoDocumento, pDocumentoEletronico);
                        }
                        else
                        {
                            Ret.erro = true;
                            Ret.mensagem = string.Format("Processo Abortado! Versão layout {0} não homologado.", pDocumentoEletronico.versaolayout);
                        }
                        break;
                    // As in cancellation, types 12 and 142 are rejected with the layout message,
                    // regardless of version.
                    case 12:
                        Ret.erro = true;
                        Ret.mensagem = string.Format("Processo Abortado! Versão layout {0} não homologado.", pDocumentoEletronico.versaolayout);
                        break;
                    case 142:
                        Ret.erro = true;
                        Ret.mensagem = string.Format("Processo Abortado! Versão layout {0} não homologado.", pDocumentoEletronico.versaolayout);
                        break;
                    default:
                        Ret.erro = true;
                        Ret.mensagem = string.Format("Tipo de documento {0} não homologado para Consulta de documento.", pTipoDocumento.ToString());
                        break;
                }
            }
            catch (Exception e)
            {
                // The logged member name differs per method, which makes each catch identifiable
                // in the log.
                plog.GravarLog(enuTipoLog.Error,
                        this.ToString() + ".ConsultarDocumentoEletronico",
                        e,
                        true,
                        this.EventoWindowsLog,
                        this.EventoWindowsFonte);

                string Message = e.Message == null ? "" : e.Message.ToString();
                string InnerException = e.InnerException == null ? "" : e.InnerException.ToString();
                string StackTrace = e.StackTrace == null ? "" : e.StackTrace.ToString();

                // On exception erro is forced to true. A partially filled Ret from a handler that
                // threw midway is overwritten only in erro and mensagem.
                Ret.erro = true;
                Ret.mensagem = string.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2}", Message, InnerException, StackTrace);
            }

            return Ret;
        }

        /// <summary>
        /// Queries the service status for type 6 with layout "4.00". pServicoVirtualContingencia is
        /// passed through to the handler without being read here. Every other path returns
        /// CodigoRetorno = false with a reason.
        /// </summary>
        public RetornoDrateVioVirtual2Simples ConsultarStatusServico(Transacao pTransacao, LogIncluir plog, Int32 pTipoDocumento, Int32 pGrupo, Int32 pEmpresa, Int32 pFilial, Int32 pUnidade, string pServicoVirtualContingencia, fnc_documentoeletronicoversaolayout_retornar pDocumentoEletronico)
        {
            RetornoDrateVioVirtual2Simples Ret = new RetornoDrateVioVirtual2Simples();

            try
            {
                switch (pTipoDocumento)
                {
                    case 6:
                        if (pDocumentoEletronico.versaolayout == "4.00")
                        {
                            //CT-e consulta status de serviço
                            //Versão 4.00
                            Repositorio.Services.SolreZo.DratevioVirtual2.CTe.v400.CTe CTe400 = new CTe.v400.CTe(ParametroSistema, EventoWindowsLog, EventoWindowsFonte);
                            // The layout record is handed on so the v400 handler can use its own
                            // fields for the query.
                            Ret = CTe400.ConsultarStatusServico(pTransacao, plog, pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, pServicoVirtualContingencia, pDocumentoEletronico);
                        }
                        else
                        {
                            Ret.CodigoRetorno = false;
                            Ret.DescricaoRetorno = string.Format("Processo Abortado! Versão layout {0} não homologado.", pDocumentoEletronico.versaolayout);
                        }
                        break;
                    // Types 12 and 142 again fail with the version message; no status is queried
                    // for them.
                    case 12:
                        Ret.CodigoRetorno = false;
                        Ret.DescricaoRetorno = string.Format("Processo Abortado! Versão layout {0} não homologado.", pDocumentoEletronico.versaolayout);
                        break;
                    case 142:
                        Ret.CodigoRetorno = false;
                        Ret.DescricaoRetorno = string.Format("Processo Abortado! Versão layout {0} não homologado.", pDocumentoEletronico.versaolayout);
                        break;
                    default:
                        Ret.CodigoRetorno = false;
                        Ret.DescricaoRetorno = string.Format("Tipo de documento {0} não homologado para Consulta de Status de Serviço.", pTipoDocumento.ToString());
                        break;
                }
            }
            catch (Exception e)
            {
                // The logging and error formatting match the other methods, so callers parse
                // failures the same way for each operation.
                plog.GravarLog(enuTipoLog.Error,
                        this.ToString() + ".ConsultarStatusServico",
                        e,
                        true,
                        this.EventoWindowsLog,
                        this.EventoWindowsFonte);

                string Message = e.Message == null ? "" : e.Message.ToString();
                string InnerException = e.InnerException == null ? "" : e.InnerException.ToString();
                string StackTrace = e.StackTrace == null ? "" : e.StackTrace.ToString();

                Ret.CodigoRetorno = false;
                Ret.DescricaoRetorno = string.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2}", Message, InnerException, StackTrace);

            }

            return Ret;
        }

        /// <summary>
        /// When pParametroSistema is null, a new SolreZo is built with this instance's log name and
        /// source and the literal null, false, null arguments. Otherwise the caller's object is
        /// shared and reused by every handler created here. pTipoDocumentoOrgem is only stored.
        /// </summary>
        public DocumentoEletronico(Repositorio.Services.Maintenance.SolreZo pParametroSistema, string pEventoWindowsLog, string pEventoWindowsFonte, int pTipoDocumentoOrgem)
        {
            this.EventoWindowsLog = pEventoWindowsLog;
            this.EventoWindowsFonte = pEventoWindowsFonte;
            this.tipoDocumentoOrigem = pTipoDocumentoOrgem;

            // The log fields are assigned first, so the SolreZo built in this branch already
            // receives them.
            if (pParametroSistema == null)
            {
                //Carregar os parâmetros do sistema
                ParametroSistema = new Repositorio.Services.Maintenance.SolreZo(this.EventoWindowsLog, this.EventoWindowsFonte, null, false, null);
            }
            else
            {
                ParametroSistema = pParametroSistema;
            }
        }

        /// <summary>
        /// Ret is prefilled with type Item6, group, company, UF and batch number, so even a failure
        /// result identifies the batch. The branch is chosen by the origin type from the
        /// constructor, not by pTipoDocumento, which only selects document or event sending inside
        /// the CT-e path.
        /// </summary>
        public RetornoDrateVioVirtual2 EnviarLoteDocumentoEletronicoLote(Transacao pTransacao, LogIncluir plog, String pChaveAcessoWS, Int32 pGrupo, Int32 pEmpresa, String pUF, Int32 pTipoDocumento, Int64 pNumeroLote,
                                                                        documentoeletronicolote pDocEleLote, documentoeletronicoeventoregistrado pDocEventoReg)
        {
            RetornoDrateVioVirtual2 Ret = new RetornoDrateVioVirtual2()
            {
                TipoDocumento = TipoDocumento.Item6,
                Grupo = pGrupo,
                Empresa = pEmpresa,
                UF = pUF,
                NumeroLote = pNumeroLote
            };

            try
            {
                // Origins 6 and 171 share one path. For example, an object built with origin 171
                // and called with pTipoDocumento 143 sends an event batch through
                // EnviarLoteEvento.
                switch (this.tipoDocumentoOrigem)
                {
                    case 6:
                    case 171:
                        // This method checks the version on the batch's own versaolayout, not on a
                        // separate layout record as the other methods do.
                        if (pDocEleLote.versaolayout == "4.00")
                        {
                            //Versão 4.00
                            Repositorio.Services.SolreZo.DratevioVirtual2.CTe.v400.CTe CTe400 = new CTe.v400.CTe(ParametroSistema, EventoWindowsLog, EventoWindowsFonte);

                            //Envio dos Documentos Transmitir CTe
                            if (pTipoDocumento == 6)
                            {
                                // Only here and in the event branch is Ret replaced. A
                                // pTipoDocumento other than 6 or 143 leaves the prefilled Ret
                                // unchanged, with SituacaoProcessamento not set by this method.
                                Ret = CTe400.EnviarLoteDocumentoEletronicoLote(pTransacao, plog, pChaveAcessoWS, pGrupo, pEmpresa, pUF, pTipoDocumento, pNumeroLote, pDocEleLote);
                            }
                            else if (pTipoDocumento == 143)
                            {
                                // The registered-event record is used only on this branch. For
                                // document batches pDocEventoReg is ignored.
                                Ret = CTe400.EnviarLoteEvento(pTransacao, plog, pChaveAcessoWS, pGrupo, pEmpresa, pUF, pTipoDocumento, pNumeroLote, pDocEleLote, pDocEventoReg);
                            }
                        }
                        else
                        {
                            // Every failure branch here sets SituacaoProcessamento.Item2 with a
                            // Mensagem. Mensagem takes the place of CodigoRetorno and
                            // DescricaoRetorno in this result type.
                            Ret.SituacaoProcessamento = SituacaoProcessamento.Item2;
                            Ret.Mensagem = string.Format("Processo Abortado! Versão layout {0} não homologado.", pDocEleLote.versaolayout);
                        }
                        break;
                    // Origins 12 and 142 are rejected whatever pTipoDocumento or the version is.
                    case 12:
                        Ret.SituacaoProcessamento = SituacaoProcessamento.Item2;
                        Ret.Mensagem = string.Format("Processo Abortado! Versão layout {0} não homologado.", pDocEleLote.versaolayout);
                        break;
                    case 142:
                        Ret.SituacaoProcessamento = SituacaoProcessamento.Item2;
                        Ret.Mensagem = string.Format("Processo Abortado! Versão layout {0} não homologado.", pDocEleLote.versaolayout);
                        break;
                    default:
                        Ret.SituacaoProcessamento = SituacaoProcessamento.Item2;
                        // The message names the pTipoDocumento argument, while the branch itself
                        // was reached through the origin type set at construction.
                        Ret.Mensagem = string.Format("Tipo de documento {0} não homologado para envio de lotes.", pTipoDocumento.ToString());
                        break;
                }
            }
            catch (Exception e)
            {
                // The batch number is not added to the log entry. It stays visible only through
                // the prefilled fields of the returned object.
                plog.GravarLog(enuTipoLog.Error,
                    this.ToString() + ".EnviarLoteDocumentoEletronicoLote",
                    e,
                    true,
                    this.EventoWindowsLog,
                    this.EventoWindowsFonte);

                string Message = e.Message == null ? "" : e.Message.ToString();
                string InnerException = e.InnerException == null ? "" : e.InnerException.ToString();
                string StackTrace = e.StackTrace == null ? "" : e.StackTrace.ToString();

                // The exception result keeps the identification fields set at the top, because
                // only the status and message are overwritten.
                Ret.SituacaoProcessamento = SituacaoProcessamento.Item2;
                Ret.Mensagem = string.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2}", Message, InnerException, StackTrace);
            }
            return Ret;
        }
    }
}
