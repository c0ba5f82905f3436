/*
 * Exposes the IInterno operations like the other Startup services. Each call builds a
 * Repositorio.Services.SolreZo.Interno from the parameters and event-log identity set by Startup,
 * delegates to the method of the same name and disposes the object when it returns.
 */
using System.Collections.Generic;
using Repositorio.Entidades.SolreZo.Interno;
using Repositorio.Entidades.TelnetoIntegra.Licenca;
using Repositorio.Services.WS.Interno;

namespace SolreZo
{
    public class Interno : Startup, IInterno
    {
        public List<Certificado> GetCertificados()
        {
            using (Repositorio.Services.SolreZo.Interno interno = new Repositorio.Services.SolreZo.Interno(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte))
                return interno.GetCertificados();
        }

        /// <summary>
        /// complementotoken is forwarded exactly as received, with no parsing step.
        /// </summary>
        public string GerarToken(string complementotoken)
        {
            using (Repositorio.Services.SolreZo.Interno interno = new Repositorio.Services.SolreZo.Interno(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte))
                return interno.GerarToken(complementotoken);
        }

        /// <summary>
        /// pCodigoServico must parse as Int32. Text such as "x1" throws FormatException after the
        /// Interno object exists, and the using block still disposes it.
        /// </summary>
        public retValidarUrlEDIWSServico ValidarUrlEDIWSServico(string pCodigoServico, string pNomeParametro)
        {
            using (Repositorio.Services.SolreZo.Interno interno = new Repositorio.Services.SolreZo.Interno(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte))
                return interno.ValidarUrlEDIWSServico(int.Parse(pCodigoServico), pNomeParametro);
        }

        public retStatusTokenLicenca StatusTokenLicenca(string pIDProd, string pCNPJ)
        {
            using (Repositorio.Services.SolreZo.Interno interno = new Repositorio.Services.SolreZo.Interno(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte))
                return interno.StatusTokenLicenca(int.Parse(pIDProd), pCNPJ);
        }
    }
}
