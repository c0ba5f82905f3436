/*
 * Routes tire-integration requests for one configured account to the provider class chosen by that
 * account's idintegracaopneu. Each public method opens its own Transacao and points its procedure
 * logging at the shared LogIncluir. It then loads the integracaopneu_configuracao row whose id
 * matches the request and, when the provider id is 1, builds an Aferineu object on the same
 * transaction and calls its matching method. A missing account or any other provider id gives a
 * result with erro set and a Portuguese message instead of an exception. Any thrown exception is
 * logged and folded into the result's mensagem.
 */
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.SolreZo.IntegracaoPneu;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.SolreZo.IntegracaoPneu.Aferineu;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
using System;
using System.Linq;

namespace Repositorio.Services.SolreZo.IntegracaoPneu
{
    /// <summary>
    /// Its fields are assigned only in the constructor and no method writes them, so every call
    /// reuses the same log settings and logger while opening a fresh transaction of its own.
    /// </summary>
    public class IntegracaoPneu
    {
        /// <summary>
        /// Log name handed to LogIncluir, to each Aferineu instance and to GravarLog in every catch
        /// block.
        /// </summary>
        private string EventoWindowsLog;
        /// <summary>
        /// Log source, passed along the same paths as EventoWindowsLog.
        /// </summary>
        private string EventoWindowsFonte;
        /// <summary>
        /// System parameters. This class reads only their logDebug, logError, logWarning and logSQL
        /// flags, when it builds the logger.
        /// </summary>
        private Maintenance.SolreZo ParametroSistema;
        /// <summary>
        /// Logger built once in the constructor. Its GravaLog is attached to every transaction, and
        /// the object itself is passed to every Aferineu instance.
        /// </summary>
        private LogIncluir log;
              
        public IntegracaoPneu(Maintenance.SolreZo pParametroSistema, string pEventoWindowsLog, string pEventoWindowsFonte)
        {
            EventoWindowsLog = pEventoWindowsLog;
            EventoWindowsFonte = pEventoWindowsFonte;
            
            // When no parameters are supplied, a default SolreZo is built from the same log name
            // and source, with null and false for the rest. ParametroSistema is therefore never
            // null afterwards, which the logger setup below relies on when it reads the four
            // flags.
            if (pParametroSistema == null)
            {
                ParametroSistema = new Maintenance.SolreZo(EventoWindowsLog, EventoWindowsFonte, null, false, null);
            }
            else
            {
                ParametroSistema = pParametroSistema;
            }

            // The level flags come from ParametroSistema, so they reflect either the caller's
            // settings or whatever the fallback object above sets.
            log = new LogIncluir(enuCodigoServico.SolreZo, EventoWindowsLog, EventoWindowsFonte, null, true, 
                                 ParametroSistema.logDebug, ParametroSistema.logError,
                                 ParametroSistema.logWarning, ParametroSistema.logSQL);
        }

        /// <summary>
        /// Sends a vehicle to the account's provider. For provider 1 it returns the Aferineu result
        /// object unchanged. Otherwise it returns its own result, flagged with erro and a message.
        /// </summary>
        public retEnviarVeiculo EnviarVeiculo(envEnviarVeiculo pEnviarVeiculo)
        {
            retEnviarVeiculo retorno = new retEnviarVeiculo();

            try
            {                
                // The using block disposes the transaction on every exit, including the early
                // returns inside it. Aferineu receives this same Transacao both in its constructor
                // and in the call.
                using (Transacao t = new Transacao())
                {
                    // Attached before any repository touches the context, so procedure logging
                    // during the lookup already reaches the shared log.
                    t.SetProcedureLog(log.GravaLog);

                    integracaopneu_configuracao containtegracaopneu = null;
                    // The repository is created on the transaction's context and disposed right
                    // after the lookup. The loaded configuration entity stays in the local
                    // variable for the rest of the method.
                    using (integracaopneu_configuracaoRepositorio repConta = new integracaopneu_configuracaoRepositorio(t.getContext()))
                    {
                        // FirstOrDefault yields null when no row has this id. For example,
                        // requesting account 42 when no row 42 exists leads to the abort branch
                        // below.
                        containtegracaopneu = repConta.Get(x => x.id == pEnviarVeiculo.idcontaintegracaopneu).FirstOrDefault();
                    }

                    if (containtegracaopneu == null)
                    {
                        // The abort happens before any provider call, so nothing is sent to the
                        // provider for an unknown account.
                        retorno.erro = true;
                        retorno.mensagem = "Processo Abortado! Não foi possível localizar a conta de id " + pEnviarVeiculo.idcontaintegracaopneu.ToString() + ".";
                        return retorno;
                    }

                    // Only provider id 1 is dispatched. Any other value, such as 2, falls to the
                    // else branch and reports the method as not supported for that provider.
                    if (containtegracaopneu.idintegracaopneu == 1) //AFERINEU
                    {
                        Aferineu.Aferineu aif = new Aferineu.Aferineu(t, log, EventoWindowsLog, EventoWindowsFonte, containtegracaopneu);
                        // Returning inside the using still disposes the transaction before the
                        // caller receives the result. Whether erro is set on it is decided by
                        // Aferineu.
                        return aif.EnviarVeiculo(t, pEnviarVeiculo);
                    }
                    else
                    {
                        retorno.erro = true;
                        retorno.mensagem = "Método EnviarVeiculo não homologado para integração Pneu.";
                    }                    
                }
            }
            catch (Exception e)
            {
                // The exception is logged first, tagged with the class's ToString plus the method
                // name, so the record exists even if building the message fails.
                log.GravarLog(enuTipoLog.Error, this.ToString() + ".EnviarVeiculo", e, true, EventoWindowsLog, EventoWindowsFonte);


                // Each part falls back to empty text when absent. An exception with no inner
                // exception therefore gives "Message: x;\r\n InnerException: ;\r\n StackTrace:
                // ...;".
                string Message = e.Message == null ? "" : e.Message.ToString();
                string InnerException = e.InnerException == null ? "" : e.InnerException.ToString();
                string StackTrace = e.StackTrace == null ? "" : e.StackTrace.ToString();

                retorno.erro = true;
                // The whole exception, including its stack trace, goes into mensagem, so the
                // caller receives the same detail that was logged.
                retorno.mensagem = string.Format("Message: {0};\r\n InnerException: {1};" + "\r\n StackTrace: {2};",
                    Message, InnerException, StackTrace);
            }

            // Reached only from the unsupported-provider branch and from the catch block. The
            // other paths return earlier.
            return retorno;
        }

        /// <summary>
        /// Sends tire data to the account's provider. Unlike EnviarVeiculo, it stores the Aferineu
        /// result in retorno and returns it after the using block ends, so the transaction is
        /// disposed before the return in both cases.
        /// </summary>
        public retEnviarPneu EnviarPneu(envEnviarPneu pEnviarPneu)
        {
            retEnviarPneu retorno = new retEnviarPneu();

            try
            {
                using (Transacao t = new Transacao())
                {
                    // Same order as in the other methods: logging is attached before the
                    // configuration lookup.
                    t.SetProcedureLog(log.GravaLog);

                    integracaopneu_configuracao containtegracaopneu = null;
                    using (integracaopneu_configuracaoRepositorio repConta = new integracaopneu_configuracaoRepositorio(t.getContext()))
                    {
                        // Lookup by the request's idcontaintegracaopneu. When no row matches, the
                        // result is null and the method aborts below.
                        containtegracaopneu = repConta.Get(x => x.id == pEnviarPneu.idcontaintegracaopneu).FirstOrDefault();
                    }

                    if (containtegracaopneu == null)
                    {
                        retorno.erro = true;
                        retorno.mensagem = "Processo Abortado! Não foi possível localizar a conta de id " + pEnviarPneu.idcontaintegracaopneu.ToString() + ".";
                        return retorno;
                    }

                    if (containtegracaopneu.idintegracaopneu == 1) //AFERINEU
                    {
                        Aferineu.Aferineu aif = new Aferineu.Aferineu(t, log, EventoWindowsLog, EventoWindowsFonte, containtegracaopneu);
                        // From here on retorno refers to Aferineu's object. An exception raised
                        // afterwards, for example while the transaction is disposed, marks that
                        // same object with erro in the catch block.
                        retorno = aif.EnviarPneu(t, pEnviarPneu);
                    }
                    else
                    {
                        retorno.erro = true;
                        retorno.mensagem = "Método EnviarVeiculo não homologado para integração Pneu.";
                    }

                }
            }
            catch (Exception e)
            {
                // The log tag names EnviarPneu, which tells its entries apart from those of the
                // other methods sharing this logger.
                log.GravarLog(enuTipoLog.Error, this.ToString() + ".EnviarPneu", e, true, EventoWindowsLog, EventoWindowsFonte);

                string Message = e.Message == null ? "" : e.Message.ToString();
                string InnerException = e.InnerException == null ? "" : e.InnerException.ToString();
                string StackTrace = e.StackTrace == null ? "" : e.StackTrace.ToString();

                retorno.erro = true;
                retorno.mensagem = string.Format("Message: {0};\r\n InnerException: {1};" + "\r\n StackTrace: {2};",
                    Message, InnerException, StackTrace);
            }

            return retorno;
        }

        /// <summary>
        /// Sends tire brand data using the same pattern as EnviarPneu. The provider result is
        /// assigned to retorno and returned after the transaction is disposed.
        /// </summary>
        public retEnviarMarcaPneu EnviarMarcaPneu(envEnviarMarcaPneu pEnviarMarcaPneu)
        {
            retEnviarMarcaPneu retorno = new retEnviarMarcaPneu();

            try
            {
                using (Transacao t = new Transacao())
                {
                    t.SetProcedureLog(log.GravaLog);

                    integracaopneu_configuracao containtegracaopneu = null;
                    using (integracaopneu_configuracaoRepositorio repConta = new integracaopneu_configuracaoRepositorio(t.getContext()))
                    {
                        // Account lookup by the request's id. A missing row sends the method to
                        // the abort branch with the id in the message.
                        containtegracaopneu = repConta.Get(x => x.id == pEnviarMarcaPneu.idcontaintegracaopneu).FirstOrDefault();
                    }

                    if (containtegracaopneu == null)
                    {
                        retorno.erro = true;
                        retorno.mensagem = "Processo Abortado! Não foi possível localizar a conta de id " + pEnviarMarcaPneu.idcontaintegracaopneu.ToString() + ".";
                        return retorno;
                    }

                    if (containtegracaopneu.idintegracaopneu == 1) //AFERINEU
                    {
                        Aferineu.Aferineu aif = new Aferineu.Aferineu(t, log, EventoWindowsLog, EventoWindowsFonte, containtegracaopneu);
                        // The same Transacao is passed both to the Aferineu constructor above and
                        // to this call.
                        retorno = aif.EnviarMarcaPneu(t, pEnviarMarcaPneu);
                    }
                    else
                    {
                        retorno.erro = true;
                        retorno.mensagem = "Método EnviarVeiculo não homologado para integração Pneu.";
                    }

                }
            }
            catch (Exception e)
            {
                // Logged under EnviarMarcaPneu before the message text is assembled.
                log.GravarLog(enuTipoLog.Error, this.ToString() + ".EnviarMarcaPneu", e, true, EventoWindowsLog, EventoWindowsFonte);

                string Message = e.Message == null ? "" : e.Message.ToString();
                string InnerException = e.InnerException == null ? "" : e.InnerException.ToString();
                string StackTrace = e.StackTrace == null ? "" : e.StackTrace.ToString();

                retorno.erro = true;
                retorno.mensagem = string.Format("Message: {0};\r\n InnerException: {1};" + "\r\n StackTrace: {2};",
                    Message, InnerException, StackTrace);
            }

            return retorno;
        }

        /// <summary>
        /// Sends tire model data, following the EnviarPneu pattern of assigning the provider result
        /// and returning it at the end.
        /// </summary>
        public retEnviarModeloPneu EnviarModeloPneu(envEnviarModeloPneu pEnviarModeloPneu)
        {
            retEnviarModeloPneu retorno = new retEnviarModeloPneu();

            try
            {
                using (Transacao t = new Transacao())
                {
                    t.SetProcedureLog(log.GravaLog);

                    integracaopneu_configuracao containtegracaopneu = null;
                    using (integracaopneu_configuracaoRepositorio repConta = new integracaopneu_configuracaoRepositorio(t.getContext()))
                    {
                        // Account lookup by the request's id. A missing row sends the method to
                        // the abort branch.
                        containtegracaopneu = repConta.Get(x => x.id == pEnviarModeloPneu.idcontaintegracaopneu).FirstOrDefault();
                    }

                    if (containtegracaopneu == null)
                    {
                        retorno.erro = true;
                        retorno.mensagem = "Processo Abortado! Não foi possível localizar a conta de id " + pEnviarModeloPneu.idcontaintegracaopneu.ToString() + ".";
                        return retorno;
                    }

                    if (containtegracaopneu.idintegracaopneu == 1) //AFERINEU
                    {
                        Aferineu.Aferineu aif = new Aferineu.Aferineu(t, log, EventoWindowsLog, EventoWindowsFonte, containtegracaopneu);
                        // For provider 1 the result is Aferineu's object, so its fields are set by
                        // Aferineu.
                        retorno = aif.EnviarModeloPneu(t, pEnviarModeloPneu);
                    }
                    else
                    {
                        retorno.erro = true;
                        retorno.mensagem = "Método EnviarVeiculo não homologado para integração Pneu.";
                    }

                }
            }
            catch (Exception e)
            {
                // Logged under EnviarModeloPneu. The message built next mirrors the logged
                // exception.
                log.GravarLog(enuTipoLog.Error, this.ToString() + ".EnviarModeloPneu", e, true, EventoWindowsLog, EventoWindowsFonte);

                string Message = e.Message == null ? "" : e.Message.ToString();
                string InnerException = e.InnerException == null ? "" : e.InnerException.ToString();
                string StackTrace = e.StackTrace == null ? "" : e.StackTrace.ToString();

                retorno.erro = true;
                retorno.mensagem = string.Format("Message: {0};\r\n InnerException: {1};" + "\r\n StackTrace: {2};",
                    Message, InnerException, StackTrace);
            }

            return retorno;
        }


        /// <summary>
        /// Fetches auxiliary data for an account, given only the account id. It returns the same
        /// result type as EnviarVeiculo, and Aferineu receives only the transaction.
        /// </summary>
        public retEnviarVeiculo BuscarDadosAuxiliares(int pIdContaIntegracaoPneu)
        {
            retEnviarVeiculo retorno = new retEnviarVeiculo();

            try
            {                
                using (Transacao t = new Transacao())
                {
                    t.SetProcedureLog(log.GravaLog);

                    integracaopneu_configuracao containtegracaopneu = null;
                    using (integracaopneu_configuracaoRepositorio repConta = new integracaopneu_configuracaoRepositorio(t.getContext()))
                    {
                        // The id comes straight from the parameter. Zero or a negative value
                        // simply finds no row and takes the abort branch.
                        containtegracaopneu = repConta.Get(x => x.id == pIdContaIntegracaoPneu).FirstOrDefault();
                    }

                    if (containtegracaopneu == null)
                    {
                        retorno.erro = true;
                        retorno.mensagem = "Processo Abortado! Não foi possível localizar a conta de id " + pIdContaIntegracaoPneu.ToString() + ".";
                        return retorno;
                    }

                    if (containtegracaopneu.idintegracaopneu == 1) //AFERINEU
                    {
                        Aferineu.Aferineu aif = new Aferineu.Aferineu(t, log, EventoWindowsLog, EventoWindowsFonte, containtegracaopneu);
                        // Returned inside the using block, as in EnviarVeiculo.
                        return aif.BuscarDadosAuxiliares(t);
                    }
                    else
                    {
                        retorno.erro = true;
                        retorno.mensagem = "Método BuscarDadosAuxiliares não homologado para integração Pneu.";
                    }
                }
            }
            catch (Exception e)
            {
                // Logged under BuscarDadosAuxiliares before the result is flagged.
                log.GravarLog(enuTipoLog.Error, this.ToString() + ".BuscarDadosAuxiliares", e, true, EventoWindowsLog, EventoWindowsFonte);

                string Message = e.Message == null ? "" : e.Message.ToString();
                string InnerException = e.InnerException == null ? "" : e.InnerException.ToString();
                string StackTrace = e.StackTrace == null ? "" : e.StackTrace.ToString();

                retorno.erro = true;
                retorno.mensagem = string.Format("Message: {0};\r\n InnerException: {1};" + "\r\n StackTrace: {2};",
                    Message, InnerException, StackTrace);
            }

            return retorno;
        }

        /// <summary>
        /// Imports measurements for an account over a date range. The dates reach Aferineu
        /// unchanged; this method does not check that pDataInicial precedes pDataFinal.
        /// </summary>
        public retEnviarVeiculo ImportarAfericoes(int pIdContaIntegracaoPneu, DateTime pDataInicial, DateTime pDataFinal)
        {
            retEnviarVeiculo retorno = new retEnviarVeiculo();

            try
            {
                using (Transacao t = new Transacao())
                {
                    t.SetProcedureLog(log.GravaLog);

                    integracaopneu_configuracao containtegracaopneu = null;
                    using (integracaopneu_configuracaoRepositorio repConta = new integracaopneu_configuracaoRepositorio(t.getContext()))
                    {
                        // Account lookup by the parameter id. A missing row sends the method to
                        // the abort branch.
                        containtegracaopneu = repConta.Get(x => x.id == pIdContaIntegracaoPneu).FirstOrDefault();
                    }

                    if (containtegracaopneu == null)
                    {
                        retorno.erro = true;
                        retorno.mensagem = "Processo Abortado! Não foi possível localizar a conta de id " + pIdContaIntegracaoPneu.ToString() + ".";
                        return retorno;
                    }

                    if (containtegracaopneu.idintegracaopneu == 1) //AFERINEU
                    {
                        Aferineu.Aferineu aif = new Aferineu.Aferineu(t, log, EventoWindowsLog, EventoWindowsFonte, containtegracaopneu);
                        // For provider 1 the result comes straight from Aferineu.
                        return aif.ImportarAfericoes(t, pDataInicial, pDataFinal);
                    }
                    else
                    {
                        retorno.erro = true;
                        retorno.mensagem = "Método ImportarAfericoes não homologado para integração Pneu.";
                    }
                }
            }
            catch (Exception e)
            {
                // Logged under ImportarAfericoes. The caller then gets the exception text in
                // mensagem.
                log.GravarLog(enuTipoLog.Error, this.ToString() + ".ImportarAfericoes", e, true, EventoWindowsLog, EventoWindowsFonte);

                string Message = e.Message == null ? "" : e.Message.ToString();
                string InnerException = e.InnerException == null ? "" : e.InnerException.ToString();
                string StackTrace = e.StackTrace == null ? "" : e.StackTrace.ToString();

                retorno.erro = true;
                retorno.mensagem = string.Format("Message: {0};\r\n InnerException: {1};" + "\r\n StackTrace: {2};",
                    Message, InnerException, StackTrace);
            }

            return retorno;
            
        }

        /// <summary>
        /// Synchronizes tires for one account and the given pPlaca, which reaches Aferineu
        /// unchanged, with no null or empty check here.
        /// </summary>
        public retEnviarVeiculo SincronizarPneu(int pIdContaIntegracaoPneu, string pPlaca)
        {
            retEnviarVeiculo retorno = new retEnviarVeiculo();

            try
            {
                using (Transacao t = new Transacao())
                {
                    t.SetProcedureLog(log.GravaLog);

                    integracaopneu_configuracao containtegracaopneu = null;
                    using (integracaopneu_configuracaoRepositorio repConta = new integracaopneu_configuracaoRepositorio(t.getContext()))
                    {
                        containtegracaopneu = repConta.Get(x => x.id == pIdContaIntegracaoPneu).FirstOrDefault();
                    }

                    if (containtegracaopneu == null)
                    {
                        retorno.erro = true;
                        retorno.mensagem = "Processo Abortado! Não foi possível localizar a conta de id " + pIdContaIntegracaoPneu.ToString() + ".";
                        return retorno;
                    }

                    if (containtegracaopneu.idintegracaopneu == 1) //AFERINEU
                    {
                        Aferineu.Aferineu aif = new Aferineu.Aferineu(t, log, EventoWindowsLog, EventoWindowsFonte, containtegracaopneu);
                        // Returns Aferineu's result directly, and the transaction is disposed on
                        // the way out of the using block.
                        return aif.SincronizarPneu(t, pPlaca);
                    }
                    else
                    {
                        retorno.erro = true;
                        retorno.mensagem = "Método ImportarAfericoes não homologado para integração Pneu.";
                    }
                }
            }
            catch (Exception e)
            {
                // Logged under SincronizarPneu before the message is assembled.
                log.GravarLog(enuTipoLog.Error, this.ToString() + ".SincronizarPneu", e, true, EventoWindowsLog, EventoWindowsFonte);

                string Message = e.Message == null ? "" : e.Message.ToString();
                string InnerException = e.InnerException == null ? "" : e.InnerException.ToString();
                string StackTrace = e.StackTrace == null ? "" : e.StackTrace.ToString();

                retorno.erro = true;
                retorno.mensagem = string.Format("Message: {0};\r\n InnerException: {1};" + "\r\n StackTrace: {2};",
                    Message, InnerException, StackTrace);
            }

            // Reached only through the unsupported-provider branch or the catch block.
            return retorno;

        }
    }
}
