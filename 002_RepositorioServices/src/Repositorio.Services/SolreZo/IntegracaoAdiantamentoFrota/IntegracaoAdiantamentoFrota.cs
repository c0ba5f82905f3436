/*
 * Sends, pays and checks advance payments through one of three external administrators
 * (GPSPamcary, Target or Extratta), picked by the codigoadministradora value that
 * fnc_pef_adiantamento_frotapropria_select returns for a PEF sequence. Each public method opens
 * its own Transacao, hooks the class's LogIncluir into it as the procedure log, loads the PEF
 * record and sometimes the contaapagar row, then builds the matching handler with the shared
 * ParametroSistema and event log names. The same transaction context goes to that handler, so its
 * database work runs inside the context opened here. Any exception is caught inside the method and
 * returned as a result with sucesso false, and it is also written to the error log. The
 * constructor must run first, because it builds the log from the parameter flags.
 */
using Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota;
using Repositorio.Entidades.Funcoes;
using Repositorio.Entidades.Repositorios;
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Funcoes;
using Repositorio.DAL.Repositorios;
using Services.WS.PEF;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Repositorio.Services.SolreZo.IntegracaoAdiantamentoFrota
{
    /// <summary>
    /// IntegracaoAdiantamentoFrota
    /// </summary>
    public class IntegracaoAdiantamentoFrota
    {

        #region Declarações

        //Propriedade..: Evento Windows Log
        //Descrição....: Comportamento padrão dos log de evento do Windows
        private string EventoWindowsLog;

        //Propriedade..: Evento Windows Fonte
        //Descrição....: Comportamento padrão das fontes de log de evento do Windows
        private string EventoWindowsFonte;

        //Propriedade..: Parâmetro do Sistema
        //Descrição....: Parâmetro de execução
        private Repositorio.Services.Maintenance.SolreZo ParametroSistema;

        //Propriedade..: Log de Evento
        //Descrição....: Escrita em Log de Evento
        private LogIncluir log;

        //Propriedade..: Serviço PEF
        //Descrição....: Serviço de integração PEF
        private global::Services.WS.PEF.PEF pefWS;
        #endregion

        #region "Construtores e métodos de inicialização"

        /// <summary>
        /// Stores the event log name and source before resolving the parameters, because the
        /// fallback SolreZo built below needs both values.
        /// </summary>
        public IntegracaoAdiantamentoFrota(Repositorio.Services.Maintenance.SolreZo pParametroSistema, string pEventoWindowsLog, string pEventoWindowsFonte)
        {
            this.EventoWindowsLog = pEventoWindowsLog;
            this.EventoWindowsFonte = pEventoWindowsFonte;
            // When no parameter object is passed, a default SolreZo is built from the event log
            // names with null and false for its remaining arguments, so ParametroSistema is never
            // null after construction.
            if (pParametroSistema == null)
            {
                this.ParametroSistema = new Repositorio.Services.Maintenance.SolreZo(this.EventoWindowsLog, this.EventoWindowsFonte, null, false, null);
            }
            else
            {
                this.ParametroSistema = pParametroSistema;
            }

            // Must come after ParametroSistema is set, because it reads the logDebug, logError,
            // logWarning and logSQL flags that decide which entries the log writes.
            log = new LogIncluir(enuCodigoServico.SolreZo, this.EventoWindowsLog, this.EventoWindowsFonte, null, true, this.ParametroSistema.logDebug, this.ParametroSistema.logError, this.ParametroSistema.logWarning, this.ParametroSistema.logSQL);
        }
        #endregion

        #region Métodos

        /// <summary>
        /// Loads the PEF record for the given group, company and PEF sequence, then calls the
        /// matching administrator's entry operation: InserirViagem, RealizarPagamento or
        /// IntegrarViagem. It returns whatever that handler returns.
        /// </summary>
        public RetornoWSAdiantamentoFrota EnviarAdiantamentoFrotaPropria(int pGrupo, int pEmpresa, long pSequenciaPEF)
        {
            // Created before the try so the catch block can mark this same object as failed and
            // return it.
            RetornoWSAdiantamentoFrota retWS = new RetornoWSAdiantamentoFrota();

            try
            {
                using (Transacao contexto = new Transacao())
                {

                    // Sends the context's procedure logging to this instance's log, so anything
                    // logged during the transaction uses the same flags and event source.
                    contexto.SetProcedureLog(log.GravaLog);

                    using (fnc_pef_adiantamento_frotapropria_selectFuncao funcao = new fnc_pef_adiantamento_frotapropria_selectFuncao(contexto.getContext()))
                    {

                        // The result is not checked for null here, so a missing PEF record makes
                        // the switch below throw, and the catch turns that into an error result.
                        fnc_pef_adiantamento_frotapropria_select obj = funcao.Executar(pGrupo, pEmpresa, pSequenciaPEF);


                        // The numeric administrator code is cast to the enum. Any value other than
                        // the three handled members, including one not defined in the enum, goes
                        // to the default branch.
                        switch ((Administradora)obj.codigoadministradora)
                        {
                            case Administradora.GPSPamcary:
                                //Executa método de integração com administradora GPSPamcary
                                GPSPamcary gps = new GPSPamcary(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte);
                                retWS = gps.InserirViagem(contexto, obj);
                                break;
                            case Administradora.Target:
                                //Executa método de integração com administradora Target
                                Target target = new Target(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte);
                                retWS = target.RealizarPagamento(contexto, obj);
                                break;
                            case Administradora.Extratta:
                                //Executa método de integração com administradora Extratta
                                Extratta extratta = new Extratta(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte);
                                retWS = extratta.IntegrarViagem(contexto, obj);
                                break;
                            // No handler exists for this administrator, so no external call is
                            // made and a failure is reported instead.
                            default:
                                retWS.sucesso = false;
                                retWS.mensagem = String.Format("Processo Abortado! Método não homologado para administradora.");
                                break;

                        }


                    } // funcao

                } // contexto



                // Returns after the using blocks have disposed the function and the transaction.
                return retWS;

            }
            catch (Exception ex)
            {

                // Each part is guarded against null so the formatted message never contains a null
                // argument. A missing inner exception or stack trace becomes an empty segment.
                string mensagem = ex.Message == null ? "" : ex.Message.ToString();
                string innerexception = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string stacktrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();

                retWS.sucesso = false;
                // The message holds all three parts separated by line breaks. For example, with no
                // inner exception the middle segment reads "InnerException: ;".
                retWS.mensagem = String.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};", mensagem, innerexception, stacktrace);

                // The source name is the type name from the inherited ToString, since this class
                // does not override it, followed by the method name. That lets log entries tell
                // the four methods apart.
                this.log.GravarLog(enuTipoLog.Error, this.ToString() + ".EnviarAdiantamentoFrotaPropria", ex, true, this.EventoWindowsLog, this.EventoWindowsFonte);


                return retWS;
            }

        }
        /// <summary>
        /// Pays every contaapagar row that ConsultarMarcados returns for the group, company,
        /// branch, unit and marking user. For each row it looks up that row's administrator and
        /// calls its payment operation. The list holds one result per paid row.
        /// </summary>
        public List<RetornoWSAdiantamentoFrota> PagarAdiantamentoFrotaPropriaMarcadas(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pUsuarioMark)
        {
            List<RetornoWSAdiantamentoFrota> listaretWS = new List<RetornoWSAdiantamentoFrota>();

            try
            {
                // A single transaction covers the whole batch, so every row's handler call shares
                // this context.
                using (Transacao contexto = new Transacao())
                {

                    contexto.SetProcedureLog(log.GravaLog);

                    using (contaapagarRepositorio contaapagarRepositorio = new contaapagarRepositorio(contexto.getContext()))
                    {

                        // The marked rows are processed in the order the repository returns them.
                        IEnumerable<contaapagar> listacontaapagar = contaapagarRepositorio.ConsultarMarcados(pGrupo, pEmpresa, pFilial, pUnidade, pUsuarioMark);


                        foreach (contaapagar contaapagar in listacontaapagar)
                        {
                            RetornoWSDrateVio transacaoSimplesRetPEF = new RetornoWSDrateVio();

                            RetornoWSAdiantamentoFrota retorno = new RetornoWSAdiantamentoFrota();

                            //Obtem o obj PEF para verificar a administradora e chamar o WEbservice correspondente
                            fnc_pef_adiantamento_frotapropria_selectFuncao funcao = new fnc_pef_adiantamento_frotapropria_selectFuncao(contexto.getContext());

                            // Reads sequenciapef.Value and codigoadministradora directly. A marked
                            // row without a PEF sequence, or one whose PEF record is missing,
                            // throws here and ends the whole loop in the catch.
                            Administradora tipoadm = (Administradora)funcao.Executar(pGrupo, pEmpresa, contaapagar.sequenciapef.Value).codigoadministradora;
                            // There is no default branch. A row whose administrator is not handled
                            // gets no entry, so the list can be shorter than the number of marked
                            // rows.
                            switch (tipoadm)
                            {

                                case Administradora.GPSPamcary:
                                    //Executa método de integração com administradora GPSPamcary
                                    GPSPamcary gps = new GPSPamcary(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte);
                                    // GPSPamcary and Extratta receive the contaapagar row itself,
                                    // not the PEF record looked up above.
                                    retorno = gps.PagarParcela(contexto, contaapagar);
                                    listaretWS.Add(retorno);
                                    break;
                                case Administradora.Target:
                                    //Executa método de integração com administradora Target
                                    Target target = new Target(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte);
                                    retorno = target.RealizarPagamentoManual(contexto, contaapagar);
                                    listaretWS.Add(retorno);
                                    break;
                                case Administradora.Extratta:
                                    //Executa método de integração com administradora Extratta
                                    Extratta extratta = new Extratta(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte);
                                    retorno = extratta.LiquidarViagem(contexto, contaapagar);
                                    listaretWS.Add(retorno);
                                    break;
                            }

                        }


                    } // contaapagarRepositorio

                } // contexto


                // If no rows are marked, an empty list is returned.
                return listaretWS;

            }
            catch (Exception ex)
            {

                string mensagem = ex.Message == null ? "" : ex.Message.ToString();
                string innerexception = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string stacktrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();

                // Results collected before the failure stay in the list, and one error entry is
                // added at the end. Earlier rows may already have been sent to their
                // administrators by then.
                RetornoWSAdiantamentoFrota retorno  = new RetornoWSAdiantamentoFrota();
                retorno.sucesso = false;
                retorno.mensagem = String.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};", mensagem, innerexception, stacktrace);
                listaretWS.Add(retorno);


                // Logged under this method's name, so batch failures can be told apart from
                // single-payment failures.
                this.log.GravarLog(enuTipoLog.Error, this.ToString() + ".PagarAdiantamentoFrotaPropriaMarcadas", ex, true, this.EventoWindowsLog, this.EventoWindowsFonte);


                return listaretWS;
            }

        }

        /// <summary>
        /// Finds one contaapagar row by its five-part key, loads the PEF record through that row's
        /// sequenciapef, and asks the matching administrator for the payment status. Both the row
        /// and the PEF record are passed to the handler.
        /// </summary>
        public RetornoWSAdiantamentoFrota ConsultarSituacaoAdiantamentoFrotaPropria(int pGrupo, int pEmpresa, int pFilial, int pUnidade, long pSequencia)
        {
            RetornoWSAdiantamentoFrota retWS = new RetornoWSAdiantamentoFrota();

            try
            {
                using (Transacao contexto = new Transacao())
                {
                    contexto.SetProcedureLog(log.GravaLog);

                    using (contaapagarRepositorio contaapagarRepositorio = new contaapagarRepositorio(contexto.getContext()))
                    {

                        // FirstOrDefault gives null when the key matches nothing. The next access
                        // to obj.sequenciapef then throws, and the catch reports it.
                        contaapagar obj = contaapagarRepositorio.Get(x => x.grupo == pGrupo
                                                                       && x.empresa == pEmpresa
                                                                       && x.filial == pFilial
                                                                       && x.unidade == pUnidade
                                                                       && x.sequencia == pSequencia).FirstOrDefault();


                        fnc_pef_adiantamento_frotapropria_selectFuncao funcao = new fnc_pef_adiantamento_frotapropria_selectFuncao(contexto.getContext());

                        // There is no HasValue or null guard here, unlike
                        // PagarAdiantamentoFrotaPropria. A row without a PEF sequence, or a
                        // missing PEF record, ends in the catch block.
                        fnc_pef_adiantamento_frotapropria_select adt = funcao.Executar(pGrupo, pEmpresa, obj.sequenciapef.Value);


                        switch ((Administradora)adt.codigoadministradora)
                        {
                            case Administradora.GPSPamcary:
                                //Executa método de integração com administradora GPSPamcary
                                GPSPamcary gps = new GPSPamcary(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte);
                                // Each status query gets the row and the PEF record, so the
                                // handler can use identifiers from either one.
                                retWS = gps.ConsultarStatusParcela(contexto, obj, adt);
                                break;
                            case Administradora.Target:
                                //Executa método de integração com administradora Target
                                Target target = new Target(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte);
                                retWS = target.ConsultarPagamento(contexto, obj, adt);
                                break;
                            case Administradora.Extratta:
                                //Executa método de integração com administradora Extratta
                                Extratta extratta = new Extratta(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte);
                                retWS = extratta.ConsultarPagamento(contexto, obj, adt);
                                break;

                            // An unhandled administrator code returns a failure without calling
                            // any external service.
                            default:
                                retWS.sucesso = false;
                                retWS.mensagem = String.Format("Processo Abortado! Método não homologado para administradora.");
                                break;

                        }

                    } // contaapagarRepositorio

                } // contexto

                // On success this is the handler's own result object, which replaced the instance
                // created at the top.
                return retWS;

            }
            catch (Exception ex)
            {

                string mensagem = ex.Message == null ? "" : ex.Message.ToString();
                string innerexception = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string stacktrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();

                retWS.sucesso = false;
                retWS.mensagem = String.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};", mensagem, innerexception, stacktrace);

                this.log.GravarLog(enuTipoLog.Error, this.ToString() + ".ConsultarSituacaoAdiantamentoFrotaPropria", ex, true, this.EventoWindowsLog, this.EventoWindowsFonte);


                return retWS;
            }

        }


        /// <summary>
        /// Pays a single contaapagar row chosen by its five-part key. It uses the same handler
        /// operations as the marked-rows batch, but checks the PEF sequence and PEF record first
        /// and reports an unhandled administrator.
        /// </summary>
        public RetornoWSAdiantamentoFrota PagarAdiantamentoFrotaPropria(int pGrupo, int pEmpresa, int pFilial, int pUnidade, long pSequencia)
        {
            RetornoWSAdiantamentoFrota retWS = new RetornoWSAdiantamentoFrota();

            try
            {
                using (Transacao contexto = new Transacao())
                {
                    contexto.SetProcedureLog(log.GravaLog);

                    using (contaapagarRepositorio contaapagarRepositorio = new contaapagarRepositorio(contexto.getContext()))
                    {

                        // If no row matches, obj is null and the HasValue check below throws. The
                        // catch turns that into an error result.
                        contaapagar obj = contaapagarRepositorio.Get(x => x.grupo == pGrupo
                                                                       && x.empresa == pEmpresa
                                                                       && x.filial == pFilial
                                                                       && x.unidade == pUnidade
                                                                       && x.sequencia == pSequencia).FirstOrDefault();

                        // A row without a PEF sequence cannot be linked to an administrator, so
                        // the method stops before calling the PEF function.
                        if (!obj.sequenciapef.HasValue)
                        {
                            retWS.sucesso = false;
                            retWS.mensagem = String.Format("Processo Abortado! Sequencia PEF do contas a pagar não definido.");
                            // Returning here still disposes the repository and the transaction
                            // through their using blocks.
                            return retWS;
                        }

                        fnc_pef_adiantamento_frotapropria_selectFuncao funcao = new fnc_pef_adiantamento_frotapropria_selectFuncao(contexto.getContext());

                        //Obtem os dados da administradora para pagar

                        fnc_pef_adiantamento_frotapropria_select adt = funcao.Executar(pGrupo, pEmpresa, obj.sequenciapef.Value);

                        // A missing PEF record is reported with the function's name, so it can be
                        // told apart from a missing sequence.
                        if (adt == null)
                        {
                            retWS.sucesso = false;
                            retWS.mensagem = String.Format("Processo Abortado! Sem retorno dos dados do PEF (fnc_pef_adiantamento_frotapropria_select).");
                            return retWS;
                        }


                        // Chooses the same payment operations as the batch method: PagarParcela,
                        // RealizarPagamentoManual or LiquidarViagem.
                        switch ((Administradora)adt.codigoadministradora)
                        {
                            case Administradora.GPSPamcary:
                                //Executa método de integração com administradora GPSPamcary
                                GPSPamcary gps = new GPSPamcary(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte);
                                retWS = gps.PagarParcela(contexto, obj);
                                break;
                            case Administradora.Target:
                                //Executa método de integração com administradora Target
                                Target target = new Target(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte);
                                retWS = target.RealizarPagamentoManual(contexto, obj);
                                break;
                            case Administradora.Extratta:
                                //Executa método de integração com administradora Extratta
                                Extratta extratta = new Extratta(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte);
                                retWS = extratta.LiquidarViagem(contexto, obj);
                                break;
                            // Unlike the batch method, an unhandled administrator here produces an
                            // explicit failure result.
                            default:
                                retWS.sucesso = false;
                                retWS.mensagem = String.Format("Processo Abortado! Método não homologado para administradora.");
                                break;

                        }

                    } // contaapagarRepositorio

                } // contexto

                return retWS;

            }
            catch (Exception ex)
            {

                string mensagem = ex.Message == null ? "" : ex.Message.ToString();
                string innerexception = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string stacktrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();

                // If the exception came after a handler returned, this overwrites that handler's
                // result object with the error details.
                retWS.sucesso = false;
                retWS.mensagem = String.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};", mensagem, innerexception, stacktrace);

                // Logged with the exception object and method name, after the returned message has
                // been filled in.
                this.log.GravarLog(enuTipoLog.Error, this.ToString() + ".PagarAdiantamentoFrotaPropria", ex, true, this.EventoWindowsLog, this.EventoWindowsFonte);


                return retWS;
            }

        }
        #endregion
    }
}
