/*
 * Exposes bank billing and PIX operations behind two switches. The constructor refuses the request
 * with 401 when ParametroSistema.ApiFinanceiro is off, and every operation first calls
 * VerificaCobranca, which also requires ApiCobranca. After that check, each method parses its keys
 * from text and awaits or returns the task of a new Cobranca1 built from the inherited parameters
 * and event log settings.
 */
using Repositorio.Entidades.SolreZo.ApiFinanceiro;
using System;
using System.Net;
using System.ServiceModel.Web;
using System.Threading.Tasks;
using System.Web;

namespace SolreZo
{
    public class ApiFinanceiro : Startup, IApiFinanceiro
    {
        #region Construtores
        public ApiFinanceiro()
        {
            // This check runs at construction, so a disabled financial API fails before any
            // operation or the billing check is reached.
            if (!ParametroSistema.ApiFinanceiro)
            {
                throw new WebFaultException(HttpStatusCode.Unauthorized);
            }
        }
        #endregion

        /// <summary>
        /// Because the method is async, a 401 from VerificaCobranca or a FormatException from
        /// int.Parse is stored in the returned task rather than thrown during the call.
        /// </summary>
        public async Task<retornoWsFinanceiro> RegistraFaturaNoBanco(string pcGrupo, string pcEmpresa, string pcFilial, string pcUnidade, string pcSequencia)
        {
            VerificaCobranca();
            Repositorio.Services.SolreZo.ApiFinanceiro.Cobranca1 objCobranca = new Repositorio.Services.SolreZo.ApiFinanceiro.Cobranca1(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte);
            var retorno = await objCobranca.RegistraFaturaNoBanco(
                int.Parse(pcGrupo),
                int.Parse(pcEmpresa),
                int.Parse(pcFilial),
                int.Parse(pcUnidade),
                int.Parse(pcSequencia));

            return retorno;
        }

        /// <summary>
        /// Not async: the service task is returned directly, so a failed check or parse throws
        /// synchronously to the caller instead of faulting a task.
        /// </summary>
        public Task<retornoWsFinanceiro> ListaBoletos(string pcGrupo, string pcEmpresa, string pcBanco, string pcAgencia, string pcConta, string pcCodigocedente, string pcModalidadecobranca, string pcIndicadorSituacao, string pcDataInicial)
        {
            VerificaCobranca();
            Repositorio.Services.SolreZo.ApiFinanceiro.Cobranca1 objCobranca = new Repositorio.Services.SolreZo.ApiFinanceiro.Cobranca1(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte);
            // Only grupo, empresa and banco are parsed to int; agency, account and the remaining
            // codes pass as text. DateTime.Parse reads pcDataInicial with the current culture.
            return objCobranca.ListaBoletos(
                int.Parse(pcGrupo),
                int.Parse(pcEmpresa),
                int.Parse(pcBanco),
                pcAgencia,
                pcConta,
                pcCodigocedente,
                pcModalidadecobranca,
                pcIndicadorSituacao,
                DateTime.Parse(pcDataInicial));
        }

        /// <summary>
        /// Baixar and the three PIX operations below share one shape: run the check, parse the five
        /// int keys, and await the Cobranca1 method of the same name.
        /// </summary>
        public async Task<retornoWsFinanceiro> Baixar(string pcGrupo, string pcEmpresa, string pcFilial, string pcUnidade, string pcSequencia)
        {
            VerificaCobranca();
            Repositorio.Services.SolreZo.ApiFinanceiro.Cobranca1 objCobranca = new Repositorio.Services.SolreZo.ApiFinanceiro.Cobranca1(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte);
            return await objCobranca.Baixar(
                int.Parse(pcGrupo),
                int.Parse(pcEmpresa),
                int.Parse(pcFilial),
                int.Parse(pcUnidade),
                int.Parse(pcSequencia));
        }

        public async Task<retornoWsFinanceiro> CancelarPix(string pcGrupo, string pcEmpresa, string pcFilial, string pcUnidade, string pcSequencia)
        {
            VerificaCobranca();
            Repositorio.Services.SolreZo.ApiFinanceiro.Cobranca1 objCobranca = new Repositorio.Services.SolreZo.ApiFinanceiro.Cobranca1(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte);
            return await objCobranca.CancelarPix(
                int.Parse(pcGrupo),
                int.Parse(pcEmpresa),
                int.Parse(pcFilial),
                int.Parse(pcUnidade),
                int.Parse(pcSequencia));
        }

        public async Task<retornoWsFinanceiro> GerarPix(string pcGrupo, string pcEmpresa, string pcFilial, string pcUnidade, string pcSequencia)
        {
            VerificaCobranca();
            Repositorio.Services.SolreZo.ApiFinanceiro.Cobranca1 objCobranca = new Repositorio.Services.SolreZo.ApiFinanceiro.Cobranca1(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte);
            return await objCobranca.GerarPix(
                int.Parse(pcGrupo),
                int.Parse(pcEmpresa),
                int.Parse(pcFilial),
                int.Parse(pcUnidade),
                int.Parse(pcSequencia));
        }

        public async Task<retornoWsFinanceiro> ConsultarPix(string pcGrupo, string pcEmpresa, string pcFilial, string pcUnidade, string pcSequencia)
        {
            VerificaCobranca();
            Repositorio.Services.SolreZo.ApiFinanceiro.Cobranca1 objCobranca = new Repositorio.Services.SolreZo.ApiFinanceiro.Cobranca1(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte);
            return await objCobranca.ConsultarPix(
                int.Parse(pcGrupo),
                int.Parse(pcEmpresa),
                int.Parse(pcFilial),
                int.Parse(pcUnidade),
                int.Parse(pcSequencia));
        }
        /// <summary>
        /// Throws a 401 WebFaultException when ApiCobranca is off and returns normally otherwise.
        /// </summary>
        public void VerificaCobranca()
        {
            if (!ParametroSistema.ApiCobranca)
            {
                throw new WebFaultException(HttpStatusCode.Unauthorized);
            }
        }
    }
}
