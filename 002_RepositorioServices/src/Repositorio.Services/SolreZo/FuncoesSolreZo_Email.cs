/*
 * Runs a caller-supplied SQL query through the company repository inside a transaction and returns
 * the column list it yields. Any failure is folded into the result's isErro and erro fields
 * instead of being thrown.
 */
using Newtonsoft.Json;
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
using Repositorio.Util;
using System;
using System.Data.SqlClient;
using System.Net.Mail;

namespace Repositorio.Services.SolreZo
{
    #region "Email"
    public class Email
    {
        private string EventoWindowsLog;
        private string EventoWindowsFonte;
        private Maintenance.SolreZo ParametroSistema;
        private LogIncluir log;
        /// <summary>
        /// Same setup as the other SolreZo wrappers: the system parameters are built locally when
        /// none are passed, and the logger is configured from their flags.
        /// </summary>
        public Email(Maintenance.SolreZo pParametroSistema, string pEventoWindowsLog, string pEventoWindowsFonte)
        {
            EventoWindowsLog = pEventoWindowsLog;
            EventoWindowsFonte = pEventoWindowsFonte;

            if (pParametroSistema == null)
            {
                //Caso a chamada ocorra de forma externa
                ParametroSistema = new Maintenance.SolreZo(EventoWindowsLog, EventoWindowsFonte,
                    null,
                    false,//Passar false para LogIncluir indicando que não irá executar no inicio por conta da transação
                    null);
            }
            else
            {
                //Caso a chamada ocorra de forma interna
                ParametroSistema = pParametroSistema;
            }

            log = new LogIncluir(enuCodigoServico.SolreZo, EventoWindowsLog, EventoWindowsFonte, null, true, ParametroSistema.logDebug, ParametroSistema.logError, ParametroSistema.logWarning, ParametroSistema.logSQL);
        }

        /// <summary>
        /// pQuery is executed exactly as given. isErro and erro are set to the success state before
        /// the query runs, so a successful run leaves them that way. On an exception, campos keeps
        /// whatever it held, and erro carries only the exception message, without logging.
        /// </summary>
        public Entidades.SolreZo.Email.MontaQueryRetorno montaQuery(string pQuery)
        {
            var ret = new Entidades.SolreZo.Email.MontaQueryRetorno();

            try
            {
                using (Transacao ctx = new Transacao())
                {
                    ctx.SetProcedureLog(log.GravaLog);

                    ret.isErro = false;
                    ret.erro = "";

                    // The repository is created on the transaction's context and disposed right
                    // after the single DynamicListColumnFromSql call.
                    using (empresaRepositorio repEmpresa = new empresaRepositorio(ctx.getContext()))
                    {
                        ret.campos = repEmpresa.DynamicListColumnFromSql(pQuery);
                    }
                }
            }
            catch (Exception ex)
            {
                ret.isErro = true;
                ret.erro = ex.Message;
            }

            return ret;
        }
    }
    #endregion "Email"
}
