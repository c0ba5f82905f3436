/*
 * Sends vehicles, queries IPVA and DPVAT pendencies and imports infractions for a group and
 * company by loading the company's configuration and handing the work to a Smartec client. Each
 * public method opens its own Transacao, registers the shared logger with it, and reads
 * configuration rows through repositories bound to that transaction's context. The first missing
 * or empty item ends the call with a retIntegracaoVeiculo whose erro is set and whose mensagem
 * names what was missing. Each method routes one configured value to Smartec, and any other value
 * produces a "não homologado" error result. Exceptions are logged and folded into the result
 * rather than rethrown, so callers read failures from erro and mensagem. The methods share only
 * the fields set in the constructor and can be called in any order.
 */
using System;
using System.Linq;
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.SolreZo.IntegracaoVeiculo;
using Repositorio.Entidades.Helpers.Enums;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;

namespace Repositorio.Services.SolreZo.IntegracaoVeiculo
{
    /// <summary>
    /// An instance keeps only the values fixed in the constructor. Every method creates its own
    /// transaction and repositories, so no query result carries over from one call to the next.
    /// </summary>
    public class IntegracaoVeiculo
    {
        /// <summary>
        /// The event log name and its source go to the default parameter object, to LogIncluir, to
        /// every Smartec instance and to each GravarLog call in the catch blocks.
        /// </summary>
        private string EventoWindowsLog;
        private string EventoWindowsFonte;
        /// <summary>
        /// This object supplies the logDebug, logError, logWarning and logSQL flags, which are read
        /// once in the constructor. None of the methods below consult it.
        /// </summary>
        private Maintenance.SolreZo ParametroSistema;
        /// <summary>
        /// The shared logger. Its GravaLog is registered on each transaction, the logger is passed
        /// to every Smartec instance, and its GravarLog records the exceptions caught by the
        /// methods.
        /// </summary>
        private LogIncluir log;

        public IntegracaoVeiculo(Maintenance.SolreZo pParametroSistema, string pEventoWindowsLog, string pEventoWindowsFonte)
        {
            this.EventoWindowsLog = pEventoWindowsLog;
            this.EventoWindowsFonte = pEventoWindowsFonte;
            // A null parameter object is replaced by a locally built Maintenance.SolreZo, so the
            // flag reads below always have an object to read from.
            if (pParametroSistema == null)
            {
                this.ParametroSistema = new Maintenance.SolreZo(this.EventoWindowsLog, this.EventoWindowsFonte, null, false, null);
            }
            else
            {
                this.ParametroSistema = pParametroSistema;
            }
            // The four log flags come from whichever parameter object was kept above, so a
            // caller-supplied object decides the debug, error, warning and SQL logging levels.
            this.log = new LogIncluir(enuCodigoServico.SolreZo, this.EventoWindowsLog, this.EventoWindowsFonte, null, true,
                                      this.ParametroSistema.logDebug, ParametroSistema.logError, this.ParametroSistema.logWarning, ParametroSistema.logSQL);
        }

        #region "Métodos diversos" 

        /// <summary>
        /// Pushes a vehicle to the integration configured for pEnviarVeiculo.grupo and
        /// pEnviarVeiculo.empresa. The checks run in this order: configuration row, presence of
        /// gerenciadoradocumentalveiculo, integration record, a tipo 1 URL with a non-empty urlws,
        /// and a non-empty token. Only after all of them pass are the URL and token handed to
        /// Smartec.EnviarVeiculo, whose result is returned unchanged.
        /// </summary>
        public retIntegracaoVeiculo EnviarVeiculo(envIntegracaoVeiculo pEnviarVeiculo)
        {
            retIntegracaoVeiculo result = new retIntegracaoVeiculo();
            try
            {
                // Every repository below shares this transaction. Returning from inside the using
                // still disposes it before the result reaches the caller.
                using (Transacao transacao = new Transacao())
                {
                    // Registers the shared logger's GravaLog with the transaction before any
                    // repository is opened on its context.
                    transacao.SetProcedureLog(log.GravaLog);

                    empresa_configuracao empresaConfiguracao = null;
                    // The repository is bound to the transaction's context and disposed right
                    // after the query. FirstOrDefault keeps the first match if several rows share
                    // grupo and empresa, and yields null if none match.
                    using (empresa_configuracaoRepositorio repo = new empresa_configuracaoRepositorio(transacao.getContext()))
                        empresaConfiguracao = repo.Get(x => x.grupo == pEnviarVeiculo.grupo && x.empresa == pEnviarVeiculo.empresa).FirstOrDefault();

                    if (empresaConfiguracao == null)
                    {
                        result.erro = true;
                        result.mensagem = $"Processo Abortado! Não foi possível localizar a configuração da empresa. Grupo {pEnviarVeiculo.grupo}, Empresa {pEnviarVeiculo.empresa}.";
                        return result;
                    }

                    // Only the presence of gerenciadoradocumentalveiculo is checked here; this
                    // method does not use its value afterwards.
                    if (!empresaConfiguracao.gerenciadoradocumentalveiculo.HasValue)
                    {
                        result.erro = true;
                        result.mensagem = $"Processo Abortado! Não foi possível identificar a gerenciadora documental. Grupo {pEnviarVeiculo.grupo}, Empresa {pEnviarVeiculo.empresa}.";
                        return result;
                    }

                    cadastrointegracao cadInteg = null;
                    // The integration record is chosen by the configuration's
                    // idcadastrointegracaoinfracao, the same key ImportarInfracao uses.
                    using (cadastrointegracaoRepositorio repo = new cadastrointegracaoRepositorio(transacao.getContext()))
                        cadInteg = repo.Get(x => x.id == empresaConfiguracao.idcadastrointegracaoinfracao).FirstOrDefault();

                    if (cadInteg == null)
                    {
                        result.erro = true;
                        result.mensagem = $"Processo Abortado! Não foi possível localizar o cadastro da integração com id {empresaConfiguracao.idcadastrointegracaoinfracao}.";
                        return result;
                    }

                    url url = null;
                    // Only URLs of tipo 1 for this integration are considered. A row with an empty
                    // urlws is treated the same as no row at all.
                    using (urlRepositorio repo = new urlRepositorio(transacao.getContext()))
                        url = repo.Get(x => x.idcadastrointegracao == cadInteg.id && x.tipo == 1).FirstOrDefault();

                    if (url == null || string.IsNullOrEmpty(url.urlws))
                    {
                        result.erro = true;
                        result.mensagem = $"Processo Abortado! Não foi possível localizar a URL do WS para a integração de id {cadInteg.id}.";
                        return result;
                    }

                    // The token is checked after the URL, so a record lacking both reports the URL
                    // message first.
                    if (string.IsNullOrEmpty(cadInteg.token))
                    {
                        result.erro = true;
                        result.mensagem = $"Não foi possível localizar o token para o cadastro de integração com id {cadInteg.id}.";
                        return result;
                    }

                    // Only tipointegracao 32 is routed to Smartec; any other value falls to the
                    // else branch.
                    if (cadInteg.tipointegracao == 32)
                    {
                        // This Smartec constructor receives no configuration rows. The URL and
                        // token travel as arguments of the call instead.
                        Smartec smartec = new Smartec(log, this.EventoWindowsLog, this.EventoWindowsFonte);
                        return smartec.EnviarVeiculo(transacao, pEnviarVeiculo, url.urlws, cadInteg.token);
                    }
                    else
                    {
                        // There is no early return here. The error result leaves the using block,
                        // which disposes the transaction, and is returned at the end of the
                        // method.
                        result.erro = true;
                        result.mensagem = $"Método EnviarVeiculo não homologado para integração Veículo.";
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches failures from the repository reads and from the Smartec call alike. The
                // exception is logged under this method's name before it is folded into the
                // result.
                log.GravarLog(enuTipoLog.Error, this.ToString() + ".EnviarVeiculo", ex, true, this.EventoWindowsLog, this.EventoWindowsFonte);
                // Each part falls back to an empty string so the message can always be assembled.
                // For the inner exception, ToString is used, which includes its type, message and
                // stack trace.
                string Message = ex.Message == null ? "" : ex.Message.ToString();
                string InnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string StackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                result.erro = true;
                // For example, an exception with message x, no inner exception and stack trace "at
                // A" gives "Message: x;", a line break, " InnerException: ;", a line break, and "
                // StackTrace: at A;".
                result.mensagem = $"Message: {Message};\r\n InnerException: {InnerException};\r\n StackTrace: {StackTrace};";
            }
            // Reached only through the unsupported-type branch or after an exception; a call that
            // reaches Smartec returns earlier.
            return result;
        }

        /// <summary>
        /// Asks Smartec for a vehicle's IPVA pendencies. No integration record, URL or token is
        /// read here. Instead, the company configuration and the gerenciadoradocumentalveiculo row
        /// with id pIdGerenciadoraDocumentalVeiculo are given to the Smartec constructor, and the
        /// query itself receives only the transaction.
        /// </summary>
        public retIntegracaoVeiculo ConsultarPendenciaIPVA(int pGrupo, int pEmpresa, long pIdGerenciadoraDocumentalVeiculo)
        {
            retIntegracaoVeiculo result = new retIntegracaoVeiculo();
            try
            {
                using (Transacao transacao = new Transacao())
                {
                    transacao.SetProcedureLog(log.GravaLog);

                    empresa_configuracao empresaConfiguracao = null;
                    using (empresa_configuracaoRepositorio repo = new empresa_configuracaoRepositorio(transacao.getContext()))
                        empresaConfiguracao = repo.Get(x => x.grupo == pGrupo && x.empresa == pEmpresa).FirstOrDefault();

                    if (empresaConfiguracao == null)
                    {
                        result.erro = true;
                        result.mensagem = $"Processo Abortado! Não foi possível localizar a configuração da empresa. Grupo {pGrupo}, Empresa {pEmpresa}.";
                        return result;
                    }

                    // Presence is required because the value chosen here picks the provider
                    // further down.
                    if (!empresaConfiguracao.gerenciadoradocumentalveiculo.HasValue)
                    {
                        result.erro = true;
                        result.mensagem = $"Processo Abortado! Não foi possível identificar a gerenciadora documental. Grupo {pGrupo}, Empresa {pEmpresa}.";
                        return result;
                    }

                    gerenciadoradocumentalveiculo gerenciadora = null;
                    // The row is looked up by the caller's id, separately from the value stored in
                    // the configuration. If no row matches, the call aborts.
                    using (gerenciadoradocumentalveiculoRepositorio repo = new gerenciadoradocumentalveiculoRepositorio(transacao.getContext()))
                        gerenciadora = repo.Get(x => x.id == pIdGerenciadoraDocumentalVeiculo).FirstOrDefault();

                    if (gerenciadora == null)
                    {
                        result.erro = true;
                        result.mensagem = $"Processo Abortado! Não foi possível localizar o registro na tabela Dratevioi.GerenciadoraDocumentalVeiculo com ID {pIdGerenciadoraDocumentalVeiculo}.";
                        return result;
                    }

                    // The configuration's value selects the provider: 1 routes to Smartec and
                    // anything else yields the not-homologated error. The id passed by the caller
                    // plays no part in this choice.
                    if (empresaConfiguracao.gerenciadoradocumentalveiculo.Value == 1)
                    {
                        // This constructor keeps the configuration and the manager row, which is
                        // why the query method takes only the transaction.
                        Smartec smartec = new Smartec(log, this.EventoWindowsLog, this.EventoWindowsFonte, empresaConfiguracao, gerenciadora);
                        return smartec.ConsultaPendenciaIPVAVeiculo(transacao);
                    }
                    else
                    {
                        result.erro = true;
                        result.mensagem = $"Método ConsultarPendenciaIPVA não homologado para integração Veículo.";
                    }
                }
            }
            catch (Exception ex)
            {
                // Putting the method name in the source string separates these log entries from
                // those of the sibling methods, which share the same catch pattern.
                log.GravarLog(enuTipoLog.Error, this.ToString() + ".ConsultarPendenciaIPVA", ex, true, this.EventoWindowsLog, this.EventoWindowsFonte);
                string Message = ex.Message == null ? "" : ex.Message.ToString();
                string InnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string StackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                result.erro = true;
                result.mensagem = $"Message: {Message};\r\n InnerException: {InnerException};\r\n StackTrace: {StackTrace};";
            }
            return result;
        }

        /// <summary>
        /// Follows the same flow as ConsultarPendenciaIPVA and ends in
        /// Smartec.ConsultaPendenciaIPVADPVATVeiculo. Only the final call and the message texts
        /// differ.
        /// </summary>
        public retIntegracaoVeiculo ConsultarPendenciaIPVADPVAT(int pGrupo, int pEmpresa, long pIdGerenciadoraDocumentalVeiculo)
        {
            retIntegracaoVeiculo result = new retIntegracaoVeiculo();
            try
            {
                using (Transacao transacao = new Transacao())
                {
                    transacao.SetProcedureLog(log.GravaLog);

                    empresa_configuracao empresaConfiguracao = null;
                    using (empresa_configuracaoRepositorio repo = new empresa_configuracaoRepositorio(transacao.getContext()))
                        empresaConfiguracao = repo.Get(x => x.grupo == pGrupo && x.empresa == pEmpresa).FirstOrDefault();

                    if (empresaConfiguracao == null)
                    {
                        result.erro = true;
                        result.mensagem = $"Processo Abortado! Não foi possível localizar a configuração da empresa. Grupo {pGrupo}, Empresa {pEmpresa}.";
                        return result;
                    }

                    if (!empresaConfiguracao.gerenciadoradocumentalveiculo.HasValue)
                    {
                        result.erro = true;
                        result.mensagem = $"Processo Abortado! Não foi possível identificar a gerenciadora documental. Grupo {pGrupo}, Empresa {pEmpresa}.";
                        return result;
                    }

                    gerenciadoradocumentalveiculo gerenciadora = null;
                    using (gerenciadoradocumentalveiculoRepositorio repo = new gerenciadoradocumentalveiculoRepositorio(transacao.getContext()))
                        gerenciadora = repo.Get(x => x.id == pIdGerenciadoraDocumentalVeiculo).FirstOrDefault();

                    if (gerenciadora == null)
                    {
                        result.erro = true;
                        result.mensagem = $"Processo Abortado! Não foi possível localizar o registro na tabela Dratevioi.GerenciadoraDocumentalVeiculo com ID {pIdGerenciadoraDocumentalVeiculo}.";
                        return result;
                    }

                    // Value 1 again selects Smartec. This check is repeated in each of the three
                    // pendency methods, so supporting another provider means changing all three.
                    if (empresaConfiguracao.gerenciadoradocumentalveiculo.Value == 1)
                    {
                        Smartec smartec = new Smartec(log, this.EventoWindowsLog, this.EventoWindowsFonte, empresaConfiguracao, gerenciadora);
                        return smartec.ConsultaPendenciaIPVADPVATVeiculo(transacao);
                    }
                    else
                    {
                        result.erro = true;
                        result.mensagem = $"Método ConsultarPendenciaIPVADPVAT não homologado para integração Veículo.";
                    }
                }
            }
            catch (Exception ex)
            {
                log.GravarLog(enuTipoLog.Error, this.ToString() + ".ConsultarPendenciaIPVADPVAT", ex, true, this.EventoWindowsLog, this.EventoWindowsFonte);
                string Message = ex.Message == null ? "" : ex.Message.ToString();
                string InnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string StackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                result.erro = true;
                result.mensagem = $"Message: {Message};\r\n InnerException: {InnerException};\r\n StackTrace: {StackTrace};";
            }
            return result;
        }

        /// <summary>
        /// Follows the same flow as ConsultarPendenciaIPVA and ends in
        /// Smartec.ConsultaPendenciaDPVATVeiculo.
        /// </summary>
        public retIntegracaoVeiculo ConsultarPendenciaDPVAT(int pGrupo, int pEmpresa, long pIdGerenciadoraDocumentalVeiculo)
        {
            retIntegracaoVeiculo result = new retIntegracaoVeiculo();
            try
            {
                using (Transacao transacao = new Transacao())
                {
                    transacao.SetProcedureLog(log.GravaLog);

                    empresa_configuracao empresaConfiguracao = null;
                    using (empresa_configuracaoRepositorio repo = new empresa_configuracaoRepositorio(transacao.getContext()))
                        empresaConfiguracao = repo.Get(x => x.grupo == pGrupo && x.empresa == pEmpresa).FirstOrDefault();

                    if (empresaConfiguracao == null)
                    {
                        result.erro = true;
                        result.mensagem = $"Processo Abortado! Não foi possível localizar a configuração da empresa. Grupo {pGrupo}, Empresa {pEmpresa}.";
                        return result;
                    }

                    if (!empresaConfiguracao.gerenciadoradocumentalveiculo.HasValue)
                    {
                        result.erro = true;
                        result.mensagem = $"Processo Abortado! Não foi possível identificar a gerenciadora documental. Grupo {pGrupo}, Empresa {pEmpresa}.";
                        return result;
                    }

                    gerenciadoradocumentalveiculo gerenciadora = null;
                    using (gerenciadoradocumentalveiculoRepositorio repo = new gerenciadoradocumentalveiculoRepositorio(transacao.getContext()))
                        gerenciadora = repo.Get(x => x.id == pIdGerenciadoraDocumentalVeiculo).FirstOrDefault();

                    if (gerenciadora == null)
                    {
                        result.erro = true;
                        result.mensagem = $"Processo Abortado! Não foi possível localizar o registro na tabela Dratevioi.GerenciadoraDocumentalVeiculo com ID {pIdGerenciadoraDocumentalVeiculo}.";
                        return result;
                    }

                    // The same value-1 rule as in the other pendency methods routes this call to
                    // Smartec.
                    if (empresaConfiguracao.gerenciadoradocumentalveiculo.Value == 1)
                    {
                        Smartec smartec = new Smartec(log, this.EventoWindowsLog, this.EventoWindowsFonte, empresaConfiguracao, gerenciadora);
                        return smartec.ConsultaPendenciaDPVATVeiculo(transacao);
                    }
                    else
                    {
                        result.erro = true;
                        result.mensagem = $"Método ConsultarPendenciaDPVAT não homologado para integração Veículo.";
                    }
                }
            }
            catch (Exception ex)
            {
                log.GravarLog(enuTipoLog.Error, this.ToString() + ".ConsultarPendenciaDPVAT", ex, true, this.EventoWindowsLog, this.EventoWindowsFonte);
                string Message = ex.Message == null ? "" : ex.Message.ToString();
                string InnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string StackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                result.erro = true;
                result.mensagem = $"Message: {Message};\r\n InnerException: {InnerException};\r\n StackTrace: {StackTrace};";
            }
            return result;
        }

        /// <summary>
        /// Imports infractions for a group and company. pRenavam and pQuantidadeDiasFiltro are not
        /// interpreted here. With their defaults of an empty string and zero, they pass unchanged
        /// to Smartec.ConsultaInfracao together with grupo, empresa, URL and token.
        /// </summary>
        public retIntegracaoVeiculo ImportarInfracao(int pGrupo, int pEmpresa, string pRenavam = "", int pQuantidadeDiasFiltro = 0)
        {
            retIntegracaoVeiculo result = new retIntegracaoVeiculo();
            try
            {
                using (Transacao transacao = new Transacao())
                {
                    transacao.SetProcedureLog(log.GravaLog);

                    empresa_configuracao empresaConfiguracao = null;
                    using (empresa_configuracaoRepositorio repo = new empresa_configuracaoRepositorio(transacao.getContext()))
                        empresaConfiguracao = repo.Get(x => x.grupo == pGrupo && x.empresa == pEmpresa).FirstOrDefault();

                    if (empresaConfiguracao == null)
                    {
                        result.erro = true;
                        result.mensagem = $"Processo Abortado! Não foi possível localizar a configuração da empresa. Grupo {pGrupo}, Empresa {pEmpresa}.";
                        return result;
                    }

                    // Here the integration key itself must have a value before it is used as a
                    // lookup key. EnviarVeiculo checks gerenciadoradocumentalveiculo at this point
                    // instead.
                    if (!empresaConfiguracao.idcadastrointegracaoinfracao.HasValue)
                    {
                        result.erro = true;
                        result.mensagem = $"Processo Abortado! Não foi configurado na empresa o cadastro da integração para importação de infrações. Grupo {pGrupo}, Empresa {pEmpresa}.";
                        return result;
                    }

                    cadastrointegracao cadInteg = null;
                    using (cadastrointegracaoRepositorio repo = new cadastrointegracaoRepositorio(transacao.getContext()))
                        cadInteg = repo.Get(x => x.id == empresaConfiguracao.idcadastrointegracaoinfracao).FirstOrDefault();

                    if (cadInteg == null)
                    {
                        result.erro = true;
                        result.mensagem = $"Processo Abortado! Não foi possível localizar o cadastro da integração com id {empresaConfiguracao.idcadastrointegracaoinfracao}.";
                        return result;
                    }

                    url url = null;
                    // Uses the same URL rule as EnviarVeiculo: tipo 1 with a non-empty urlws.
                    using (urlRepositorio repo = new urlRepositorio(transacao.getContext()))
                        url = repo.Get(x => x.idcadastrointegracao == cadInteg.id && x.tipo == 1).FirstOrDefault();

                    if (url == null || string.IsNullOrEmpty(url.urlws))
                    {
                        result.erro = true;
                        result.mensagem = $"Processo Abortado! Não foi possível localizar a URL do WS para a integração de id {cadInteg.id}.";
                        return result;
                    }

                    if (string.IsNullOrEmpty(cadInteg.token))
                    {
                        result.erro = true;
                        result.mensagem = $"Não foi possível localizar o token para o cadastro de integração com id {cadInteg.id}.";
                        return result;
                    }

                    // Type 32 routes to Smartec, as in EnviarVeiculo.
                    if (cadInteg.tipointegracao == 32)
                    {
                        Smartec smartec = new Smartec(log, this.EventoWindowsLog, this.EventoWindowsFonte);
                        return smartec.ConsultaInfracao(transacao, pGrupo, pEmpresa, url.urlws, cadInteg.token, pRenavam, pQuantidadeDiasFiltro);
                    }
                    else
                    {
                        result.erro = true;
                        // Casting to CadastroIntegracao.TipoIntegracao makes the message show the
                        // member name. A value with no matching member prints as its bare number
                        // instead.
                        result.mensagem = $"Método ImportarInfracao não homologado para integração de Veículo {(CadastroIntegracao.TipoIntegracao)cadInteg.tipointegracao}";
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs under the ImportarInfracao name and then builds the same three-part message
                // as the other methods.
                log.GravarLog(enuTipoLog.Error, this.ToString() + ".ImportarInfracao", ex, true, this.EventoWindowsLog, this.EventoWindowsFonte);
                string Message = ex.Message == null ? "" : ex.Message.ToString();
                string InnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string StackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                result.erro = true;
                result.mensagem = $"Message: {Message};\r\n InnerException: {InnerException};\r\n StackTrace: {StackTrace};";
            }
            // Reached after the unsupported-type branch or after a caught exception; the Smartec
            // path returns earlier.
            return result;
        }

        #endregion
    }
}
