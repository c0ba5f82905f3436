/*
 * Validates temperature-management records and routes send, query and update requests to the
 * provider class for their gerenciadora. Each public method opens its own Transacao and builds its
 * repositories on that transaction's context. It checks the records in a fixed order and returns a
 * RetornoWS with Erro set and a message at the first failed check. Only gerenciadora id 1 is
 * handled: Neokohm is built over the same transaction and its result is returned unchanged, while
 * any other id gives a "not administered" error. EnviarTemperatura serves records not yet
 * Aprovado; AtualizarTemperatura serves only Aprovado ones that already hold a management number.
 */
using DrateVio.Helpers;
using Repositorio.DAL;
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Repositorios;
using Repositorio.DAL.Repositorios.Base;
using Repositorio.Entidades;
using Repositorio.Entidades.SolreZo.GerenciamentoTemperatura;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.SolreZo.GerenciadoraTemperatura;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
using System.Linq;

namespace Repositorio.Services.SolreZo
{
    /// <summary>
    /// Keeps no connection or proxy between calls, so it is not disposable. Each method scopes its
    /// data access inside its own using blocks.
    /// </summary>
    public class GerenciamentoTemperatura
    {
        private string EventoWindowsLog;
        private string EventoWindowsFonte;
        /// <summary>
        /// Read in the constructor only, for the log switches; a default is built when the caller
        /// passes null.
        /// </summary>
        private Maintenance.SolreZo ParametroSistema;
        private Maintenance.LogIncluir log;

        /// <summary>
        /// A null pParametroSistema is replaced by a default built from the event log name and
        /// source, so the logger below always has switches to read.
        /// </summary>
        public GerenciamentoTemperatura(Maintenance.SolreZo pParametroSistema, string pEventoWindowsLog, string pEventoWindowsFonte)
        {
            EventoWindowsLog = pEventoWindowsLog;
            EventoWindowsFonte = pEventoWindowsFonte;
            if (pParametroSistema == null)
                ParametroSistema = new Maintenance.SolreZo(EventoWindowsLog, EventoWindowsFonte, null, false, null);
            else
                ParametroSistema = pParametroSistema;

            log = new LogIncluir(enuCodigoServico.SolreZo, EventoWindowsLog, EventoWindowsFonte, null, true, ParametroSistema.logDebug, ParametroSistema.logError, ParametroSistema.logWarning, ParametroSistema.logSQL);
        }

        /// <summary>
        /// Id 0 is rejected before any transaction is opened, so that input causes no database
        /// work.
        /// </summary>
        public RetornoWS EnviarTemperatura(int pIdGerenciamentoTemperatura)
        {
            RetornoWS result = new RetornoWS();
            if (pIdGerenciamentoTemperatura == 0)
            {
                result.Erro = true;
                result.Mensagem = "Processo Abrotado! ID do gerenciamento de temperatura é inválido.";
                return result;

            }

            // The transaction and all three repositories share the context from getContext(). The
            // using blocks dispose them in reverse order after any return, including the one that
            // passes back Neokohm's result.
            using (Transacao transacao = new Transacao())
            {
                gerenciamentotemperatura gerenciamentoTemperaturaSelect = null;
                using (gerenciamentotemperaturaRepositorio gerenciamentotemperaturaRepositorio = new gerenciamentotemperaturaRepositorio(transacao.getContext()))
                {
                    using (gerenciadoratemperaturaRepositorio gerenciadoratemperaturaRepositorio = new gerenciadoratemperaturaRepositorio(transacao.getContext()))
                    {
                        using (gerenciadoratemperatura_configuracaoRepositorio gerenciadoratemperatura_configuracaoRepositorio = new gerenciadoratemperatura_configuracaoRepositorio(transacao.getContext()))
                        {
                            // FirstOrDefault yields null when no row matches, and the first branch
                            // below turns that into an error.
                            gerenciamentoTemperaturaSelect = gerenciamentotemperaturaRepositorio.Get(x => x.id == pIdGerenciamentoTemperatura).FirstOrDefault();
                            if(gerenciamentoTemperaturaSelect == null)
                            {
                                result.Erro = true;
                                result.Mensagem = string.Format("Processo Abortado! Não foi possível localizar o gerenciamento de temperatura ID {0}.", pIdGerenciamentoTemperatura);
                                return result;
                            }
                            else if(gerenciamentoTemperaturaSelect.idgerenciadoratemperatura == 0)
                            {
                                result.Erro = true;
                                result.Mensagem = string.Format("Processo Abortado! Gerenciadora de temperatura não informada no gerenciamento de temperatura. ID Gerenciamento {0}.", pIdGerenciamentoTemperatura);
                                return result;
                            }
                            else if(gerenciamentoTemperaturaSelect.situacao == Entidades.SolreZo.GerenciamentoTemperatura.enuSituacaoGerenciamento.Aprovado)
                            {
                                result.Erro = true;
                                result.Mensagem = string.Format("Processo Abortado! Situação do gerenciamento está aprovado. ID Gerenciamento {0}.", pIdGerenciamentoTemperatura);
                                return result;
                            }

                            // Fetched only after the checks above, which guarantee a non-zero
                            // gerenciadora id to search for.
                            gerenciadoratemperatura gerenciadoratemperaturaSelect = gerenciadoratemperaturaRepositorio.Get(x => x.id == gerenciamentoTemperaturaSelect.idgerenciadoratemperatura).FirstOrDefault();
                            if(gerenciadoratemperaturaSelect == null)
                            {
                                result.Erro = true;
                                result.Mensagem = string.Format("Processo Abortado! Não foi possível localizar a gerenciadora de temperatura. ID {0}", gerenciamentoTemperaturaSelect.idgerenciadoratemperatura);
                                return result;
                            }
                            // The configuration is matched on its own id against the gerenciadora
                            // id, so gerenciadora 1 needs a configuration row with id 1.
                            gerenciadoratemperatura_configuracao gerenciadoratemperatura_configuracaoSelect = gerenciadoratemperatura_configuracaoRepositorio.Get(x=> x.id == gerenciamentoTemperaturaSelect.idgerenciadoratemperatura).FirstOrDefault();
                            if(gerenciadoratemperatura_configuracaoSelect == null)
                            {
                                result.Erro = true;
                                // descricao can be read here because the previous check guarantees
                                // gerenciadoratemperaturaSelect is not null.
                                result.Mensagem = string.Format("Processo Abortado! Não foi possível localizar a configuração da gerenciadora de temperatura {0}.", gerenciadoratemperaturaSelect.descricao);
                                return result;
                            }

                            // Dispatch is by the literal id 1. A new provider needs a branch here
                            // and in the two methods below, or it falls to the "not administered"
                            // error.
                            if(gerenciamentoTemperaturaSelect.idgerenciadoratemperatura == 1)
                            {
                                // Neokohm is given the open transaction, so it works on the same
                                // context as the lookups above. It receives the management record,
                                // the gerenciadora and its configuration.
                                Neokohm GTNeokohm = new Neokohm(transacao);
                                return GTNeokohm.EnviarTemperatura(gerenciamentoTemperaturaSelect, gerenciadoratemperaturaSelect, gerenciadoratemperatura_configuracaoSelect);
                            }
                            else
                            {
                                // Reached for any assigned gerenciadora other than 1, even though
                                // its row and configuration were both found.
                                result.Erro = true;
                                result.Mensagem = string.Format("Processo Abortado! Gerenciadora não administrada.");
                                return result;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Takes a gerenciadora id, not a management id, and returns before any management record
        /// is read. An id of 0 is not rejected up front and simply goes to the lookup below.
        /// </summary>
        public RetornoWS ConsultarTemperatura(int pIdGerenciadoraTemperatura)
        {
            RetornoWS result = new RetornoWS();

            // Only the two gerenciadora repositories are opened, both on the context of this one
            // transaction.
            using (Transacao transacao = new Transacao())
            {
                using (gerenciadoratemperaturaRepositorio gerenciadoratemperaturaRepositorio = new gerenciadoratemperaturaRepositorio(transacao.getContext()))
                {
                    using (gerenciadoratemperatura_configuracaoRepositorio gerenciadoratemperatura_configuracaoRepositorio = new gerenciadoratemperatura_configuracaoRepositorio(transacao.getContext()))
                    {
                        gerenciadoratemperatura gerenciadoratemperaturaSelect = gerenciadoratemperaturaRepositorio.Get(x => x.id == pIdGerenciadoraTemperatura).FirstOrDefault();
                        if (gerenciadoratemperaturaSelect == null)
                        {
                            result.Erro = true;
                            result.Mensagem = string.Format("Processo Abortado! Não foi possível localizar a gerenciadora de temperatura. ID {0}", pIdGerenciadoraTemperatura);
                            return result;
                        }
                        // Uses the same id scheme as EnviarTemperatura: the configuration's id
                        // must equal the gerenciadora id passed in.
                        gerenciadoratemperatura_configuracao gerenciadoratemperatura_configuracaoSelect = gerenciadoratemperatura_configuracaoRepositorio.Get(x => x.id == pIdGerenciadoraTemperatura).FirstOrDefault();
                        if (gerenciadoratemperatura_configuracaoSelect == null)
                        {
                            result.Erro = true;
                            result.Mensagem = string.Format("Processo Abortado! Não foi possível localizar a configuração da gerenciadora de temperatura {0}.", gerenciadoratemperaturaSelect.descricao);
                            return result;
                        }

                        // Dispatches on the parameter itself, and only the configuration row is
                        // passed to Neokohm.ConsultarTemperatura.
                        if (pIdGerenciadoraTemperatura == 1)
                        {
                            Neokohm GTNeokohm = new Neokohm(transacao);
                            return GTNeokohm.ConsultarTemperatura(gerenciadoratemperatura_configuracaoSelect);
                        }
                        else
                        {
                            result.Erro = true;
                            result.Mensagem = string.Format("Processo Abortado! Gerenciadora não administrada.");
                            return result;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Follows the same lookup chain as EnviarTemperatura, but with two different state rules
        /// on the management record.
        /// </summary>
        public RetornoWS AtualizarTemperatura(int pIdGerenciamentoTemperatura)
        {
            RetornoWS result = new RetornoWS();
            // Id 0 is rejected before any transaction is opened, as in EnviarTemperatura.
            if (pIdGerenciamentoTemperatura == 0)
            {
                result.Erro = true;
                result.Mensagem = "Processo Abrotado! ID do gerenciamento de temperatura é inválido.";
                return result;
            }

            using (Transacao transacao = new Transacao())
            {
                gerenciamentotemperatura gerenciamentoTemperaturaSelect = null;
                using (gerenciamentotemperaturaRepositorio gerenciamentotemperaturaRepositorio = new gerenciamentotemperaturaRepositorio(transacao.getContext()))
                {
                    using (gerenciadoratemperaturaRepositorio gerenciadoratemperaturaRepositorio = new gerenciadoratemperaturaRepositorio(transacao.getContext()))
                    {
                        using (gerenciadoratemperatura_configuracaoRepositorio gerenciadoratemperatura_configuracaoRepositorio = new gerenciadoratemperatura_configuracaoRepositorio(transacao.getContext()))
                        {
                            // Null here means no management record with this id exists, and the
                            // first branch returns the error.
                            gerenciamentoTemperaturaSelect = gerenciamentotemperaturaRepositorio.Get(x => x.id == pIdGerenciamentoTemperatura).FirstOrDefault();
                            if (gerenciamentoTemperaturaSelect == null)
                            {
                                result.Erro = true;
                                result.Mensagem = string.Format("Processo Abortado! Não foi possível localizar o gerenciamento de temperatura ID {0}.", pIdGerenciamentoTemperatura);
                                return result;
                            }
                            else if (gerenciamentoTemperaturaSelect.idgerenciadoratemperatura == 0)
                            {
                                result.Erro = true;
                                result.Mensagem = string.Format("Processo Abortado! Gerenciadora de temperatura não informada no gerenciamento de temperatura. ID Gerenciamento {0}.", pIdGerenciamentoTemperatura);
                                return result;
                            }
                            else if (gerenciamentoTemperaturaSelect.situacao != Entidades.SolreZo.GerenciamentoTemperatura.enuSituacaoGerenciamento.Aprovado)
                            {
                                result.Erro = true;
                                result.Mensagem = string.Format("Processo Abortado! Situação do gerenciamento está diferente de Aprovado. ID Gerenciamento {0}.", pIdGerenciamentoTemperatura);
                                return result;
                            }
                            else if (string.IsNullOrEmpty(gerenciamentoTemperaturaSelect.numerogerenciamentotemperatura))
                            {
                                result.Erro = true;
                                result.Mensagem = string.Format("Processo Abortado! Gerenciamento não tem salvo o [numerogerenciamentotemperatura] para consulta. ID Gerenciamento {0}.", pIdGerenciamentoTemperatura);
                                return result;
                            }

                            // Looked up by the gerenciadora id stored on the record, which the
                            // checks above guarantee is non-zero.
                            gerenciadoratemperatura gerenciadoratemperaturaSelect = gerenciadoratemperaturaRepositorio.Get(x => x.id == gerenciamentoTemperaturaSelect.idgerenciadoratemperatura).FirstOrDefault();
                            if (gerenciadoratemperaturaSelect == null)
                            {
                                result.Erro = true;
                                result.Mensagem = string.Format("Processo Abortado! Não foi possível localizar a gerenciadora de temperatura. ID {0}", gerenciamentoTemperaturaSelect.idgerenciadoratemperatura);
                                return result;
                            }
                            // Again the configuration is matched by the gerenciadora id, so the
                            // two tables must share ids.
                            gerenciadoratemperatura_configuracao gerenciadoratemperatura_configuracaoSelect = gerenciadoratemperatura_configuracaoRepositorio.Get(x => x.id == gerenciamentoTemperaturaSelect.idgerenciadoratemperatura).FirstOrDefault();
                            if (gerenciadoratemperatura_configuracaoSelect == null)
                            {
                                result.Erro = true;
                                result.Mensagem = string.Format("Processo Abortado! Não foi possível localizar a configuração da gerenciadora de temperatura {0}.", gerenciadoratemperaturaSelect.descricao);
                                return result;
                            }

                            // Only gerenciadora 1 is handled; any other value returns the "not
                            // administered" error.
                            if (gerenciamentoTemperaturaSelect.idgerenciadoratemperatura == 1)
                            {
                                // Receives the same transaction and all three validated records;
                                // its RetornoWS is returned as is, before the using blocks dispose
                                // the repositories and the transaction.
                                Neokohm GTNeokohm = new Neokohm(transacao);
                                return GTNeokohm.AtualizarTemperatura(gerenciamentoTemperaturaSelect, gerenciadoratemperaturaSelect, gerenciadoratemperatura_configuracaoSelect);
                            }
                            else
                            {
                                result.Erro = true;
                                result.Mensagem = string.Format("Processo Abortado! Gerenciadora não administrada.");
                                return result;
                            }
                        }
                    }
                }
            }
        }
    }
}
