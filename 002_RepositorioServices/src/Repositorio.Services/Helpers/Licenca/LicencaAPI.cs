/*
 * Asks the licensing service, through a SolreZo.Interno built from the stored system parameters
 * and event log settings and disposed right after the call, for the token status of a product and
 * optional CNPJ, and returns that status as the result.
 */
using Repositorio.Entidades.TelnetoIntegra.Licenca;

using Repositorio.Services.SolreZo;

using Repositorio.Services.Maintenance;


namespace Repositorio.Services.Helpers.Licenca
{
    public class LicencaAPI
    {
        private string EventoWindowsLog;
        private string EventoWindowsFonte;
        private Maintenance.SolreZo ParametroSistema;
        private LogIncluir log;
         
        public LicencaAPI(LogIncluir plog, string pEventoWindowsLog, string pEventoWindowsFonte, Maintenance.SolreZo pParametros)
        {
            log = plog;
            EventoWindowsLog = pEventoWindowsLog;
            EventoWindowsFonte = pEventoWindowsFonte;
            ParametroSistema = pParametros;
        }

        public retStatusTokenLicenca ValidaLicencaAPI(int pIDProd, string pCNPJ = null)
        {
            retStatusTokenLicenca ret = new retStatusTokenLicenca();

            using (var mSolreZoInterno = new SolreZo.Interno(ParametroSistema, EventoWindowsLog, EventoWindowsFonte))
            {
                ret = mSolreZoInterno.StatusTokenLicenca(pIDProd, pCNPJ);
            }

            if (ret.erro)
            {
                return ret;
            }
            // An answer with no error but without authorization is turned into an error with a
            // fixed message, so callers only need to check erro to know whether the service may be
            // used.
            if (!ret.erro && !ret.autorizado)
            {
                ret.erro = true;
                ret.mensagem = "Serviço não disponivel.";
                return ret;
            }

            return ret;
        }
    }
}
