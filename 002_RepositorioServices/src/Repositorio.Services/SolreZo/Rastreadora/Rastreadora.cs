/*
 * Routes tracking-provider requests for a company group to a provider-specific class chosen by the
 * numeric tracker id. Any failure becomes a RetRastreadora with Sucesso false and a message
 * instead of an exception. The constructor prepares one LogIncluir that each call hands to the
 * provider object it creates, together with the Windows event log name and source. Macro retrieval
 * goes to Sascar when the id is 4; vehicle authorization, its removal, and account and vehicle
 * lookups go to Autotrac when the id is 1. Any other id raises "Rastreadora não homologada", which
 * the method's own catch turns into the error result.
 */
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Funcoes;
using Repositorio.Entidades.SolreZo.Rastreadora;
using Repositorio.Entidades.Funcoes;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
using System;
using System.Runtime.Remoting.Messaging;

namespace Repositorio.Services.SolreZo.Rastreadora
{
    public class Rastreadora
    {
        private string EventoWindowsLog = null;
        private string EventoWindowsFonte = null;
        /// <summary>
        /// System parameters whose log flags decide which levels the shared logger writes.
        /// </summary>
        private Repositorio.Services.Maintenance.SolreZo ParametroSistema;
        private LogIncluir log;

        public Rastreadora(Repositorio.Services.Maintenance.SolreZo pParametroSistema, string pEventoWindowsLog, string pEventoWindowsFonte)
        {
            this.EventoWindowsLog = pEventoWindowsLog;
            this.EventoWindowsFonte = pEventoWindowsFonte;

            // When no parameters object is passed, one is built from the event log name and
            // source; this has to happen first because the logger below reads its flags from
            // ParametroSistema.
            if (pParametroSistema == null)
                ParametroSistema = new Repositorio.Services.Maintenance.SolreZo(EventoWindowsLog, EventoWindowsFonte, null, false, null);
            else
                ParametroSistema = pParametroSistema;

            // One logger for the object's lifetime, tagged with the SolreZo service code and given
            // the debug, error, warning and SQL switches from ParametroSistema; every provider
            // object receives this same instance.
            log = new LogIncluir(enuCodigoServico.SolreZo, EventoWindowsLog, EventoWindowsFonte, null, true, ParametroSistema.logDebug, ParametroSistema.logError, ParametroSistema.logWarning, ParametroSistema.logSQL);
        }


        /// <summary>
        /// Validates the arguments before dispatch, and the first failing check wins: grupo 0
        /// reports only the missing group even when the other values are also zero.
        /// </summary>
        public RetRastreadora ObterMacros(int pGrupo, int pEmpresa, int pIdRastreadora, int pTeclado)
        {
            RetRastreadora ret = new RetRastreadora();
            // Success is assumed up front and cleared only in the catch; when the Sascar branch
            // runs, ret is replaced by whatever that call returns, including its own Sucesso and
            // message.
            ret.Sucesso = true;

            try
            {

                if (pGrupo == 0)
                    throw new Exception("Grupo não informado");
                if (pEmpresa == 0)
                    throw new Exception("Empresa não informado");
                if (pIdRastreadora == 0)
                    throw new Exception("Id da Administradora não informado");
                if (pTeclado == 0)
                    throw new Exception("Teclado não informado não informado");

                // Only keyboards 1 and 2 pass; for example 3 clears the zero check above but is
                // rejected here. Sascar maps 1 to the full keyboard type and any other value to
                // the single-key type.
                if (pTeclado != 1 && pTeclado != 2)
                    throw new Exception("Teclado informado não informado não é válido");

                if (pIdRastreadora == 4)
                {
                    Sascar sas = new Sascar(log, EventoWindowsLog, EventoWindowsFonte);
                    // Sascar catches its own exceptions and reports them through Sucesso and
                    // MensagemErro, so failures inside it come back in this return value rather
                    // than reaching the catch below.
                    ret = sas.ObterMacros(pGrupo, pEmpresa, pIdRastreadora, pTeclado);
                }
                else
                    throw new Exception("Processo Abortado! Rastreadora não homologada.");
            }
            catch (Exception ex)
            {
                // The log source label is this object's ToString (the type name, since the class
                // does not override it) plus a method suffix.
                log.GravarLog(enuTipoLog.Error, ToString() + ".RetRastreadora", ex, true, EventoWindowsLog, EventoWindowsFonte);
                // Prefers the inner exception's message: a wrapper with inner message "timeout"
                // yields "timeout"; with no inner exception the outer message is used, and a null
                // message becomes an empty string.
                String msgErro = ex.InnerException == null ? (ex.Message == null ? "" : ex.Message.ToString()) : ex.InnerException.Message.ToString();
                ret.MensagemErro = "Erro ao Obter Macros. " + msgErro;
                ret.Sucesso = false;
            }

            return ret;

        }

        /// <summary>
        /// Handled only for tracker id 1, by a new Autotrac instance per call, with no argument
        /// checks here; the result Autotrac returns is passed back unchanged on success.
        /// </summary>
        public RetRastreadora AutorizarVeiculo(int pGrupo, int pEmpresa, int pIdRastreadora, string pPlaca)
        {
            RetRastreadora ret = new RetRastreadora();
            try
            {
                if (pIdRastreadora == 1)
                {
                    Autotrac sas = new Autotrac(log, EventoWindowsLog, EventoWindowsFonte);
                    ret = sas.AutorizarVeiculo(pGrupo, pEmpresa, pIdRastreadora, pPlaca);

                }
                else
                    throw new Exception("Processo Abortado! Rastreadora não homologada.");

            }
            catch (Exception ex)
            {
                log.GravarLog(enuTipoLog.Error, ToString() + ".AutorizarVeiculo", ex, true, EventoWindowsLog, EventoWindowsFonte);
                String msgErro = ex.InnerException == null ? (ex.Message == null ? "" : ex.Message.ToString()) : ex.InnerException.Message.ToString();
                // Sucesso is set only here on failure; on success it is whatever Autotrac put in
                // its result.
                ret.MensagemErro = "Erro ao Autorizar Veículo. " + msgErro;
                ret.Sucesso = false;
            }
            return ret;
        }

        /// <summary>
        /// Same dispatch as AutorizarVeiculo, calling the removal operation for the plate on
        /// tracker id 1.
        /// </summary>
        public RetRastreadora RemoverAutorizarVeiculo(int pGrupo, int pEmpresa, int pIdRastreadora, string pPlaca)
        {
            RetRastreadora ret = new RetRastreadora();
            try
            {
                if (pIdRastreadora == 1)
                {
                    Autotrac sas = new Autotrac(log, EventoWindowsLog, EventoWindowsFonte);
                    ret = sas.RemoverAutorizarVeiculo(pGrupo, pEmpresa, pIdRastreadora, pPlaca);

                }
                else
                    throw new Exception("Processo Abortado! Rastreadora não homologada.");

            }
            catch (Exception ex)
            {
                log.GravarLog(enuTipoLog.Error, ToString() + ".RemoverAutorizarVeiculo", ex, true, EventoWindowsLog, EventoWindowsFonte);
                String msgErro = ex.InnerException == null ? (ex.Message == null ? "" : ex.Message.ToString()) : ex.InnerException.Message.ToString();
                ret.MensagemErro = "Erro ao Remover Autorizar Veículo. " + msgErro;
                ret.Sucesso = false;
            }
            return ret;
        }

        /// <summary>
        /// Account lookup for tracker id 1; zero group or company values are not rejected here and
        /// reach Autotrac as they are.
        /// </summary>
        public RetRastreadora BuscarContasRastreadora(int pGrupo, int pEmpresa, int pIdRastreadora)
        {
            RetRastreadora ret = new RetRastreadora();
            try
            {
                if (pIdRastreadora == 1)
                {
                    Autotrac sas = new Autotrac(log, EventoWindowsLog, EventoWindowsFonte);
                    ret = sas.BuscarContasRastreadora(pGrupo, pEmpresa, pIdRastreadora);

                }
                else
                    throw new Exception("Processo Abortado! Rastreadora não homologada.");

            }
            catch (Exception ex)
            {
                log.GravarLog(enuTipoLog.Error, ToString() + ".BuscarContasRastreadora", ex, true, EventoWindowsLog, EventoWindowsFonte);
                String msgErro = ex.InnerException == null ? (ex.Message == null ? "" : ex.Message.ToString()) : ex.InnerException.Message.ToString();
                ret.MensagemErro = "Erro ao Buscar contas na Rastreadora. " + msgErro;
                ret.Sucesso = false;
            }
            return ret;
        }

        /// <summary>
        /// Vehicles for one account code on tracker id 1; failures reuse the same error prefix as
        /// BuscarContasRastreadora.
        /// </summary>
        public RetRastreadora BuscarVeiculoContaRastreadora(int pGrupo, int pEmpresa, int pIdRastreadora, string pCodigoConta)
        {
            RetRastreadora ret = new RetRastreadora();
            try
            {
                if (pIdRastreadora == 1)
                {
                    Autotrac sas = new Autotrac(log, EventoWindowsLog, EventoWindowsFonte);
                    ret = sas.BuscarVeiculoContaRastreadora(pGrupo, pEmpresa, pIdRastreadora, pCodigoConta);
                }
                else
                    throw new Exception("Processo Abortado! Rastreadora não homologada.");

            }
            catch (Exception ex)
            {
                log.GravarLog(enuTipoLog.Error, ToString() + ".BuscarVeiculoContaRastreadora", ex, true, EventoWindowsLog, EventoWindowsFonte);
                String msgErro = ex.InnerException == null ? (ex.Message == null ? "" : ex.Message.ToString()) : ex.InnerException.Message.ToString();
                ret.MensagemErro = "Erro ao Buscar contas na Rastreadora. " + msgErro;
                ret.Sucesso = false;
            }
            return ret;
        }
    }
}
