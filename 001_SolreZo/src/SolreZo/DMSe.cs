/*
 * Sends DMSe batches and queries their critiques. Group, company, document type and batch number
 * are parsed from text and forwarded, with the access key and state unchanged, to a disposable
 * Repositorio.Services.SolreZo.DMSe that is created per call and disposed by a using block.
 */
using System;
using System.ServiceModel;
using Services.WS.DMSe;
using Repositorio.Services.SolreZo;
using System.ServiceModel.Web;

namespace SolreZo
{
    public class DMSe : Startup, IDMSe
    {
        /// <summary>
        /// The batch number is parsed as Int64 and the document type as Int32, so non-numeric text
        /// throws before the service method runs.
        /// </summary>
        public RetornoWSDMSe EnviarLoteDMSe(string chaveAcessoWS, string pGrupo, string pEmpresa, string pUf, string pTipodocumento, string pNumerolote)
        {
            using (Repositorio.Services.SolreZo.DMSe objDMSe = new Repositorio.Services.SolreZo.DMSe(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte))
            {
                return objDMSe.EnviarLoteDMSe(chaveAcessoWS, Int32.Parse(pGrupo), Int32.Parse(pEmpresa), pUf, Int32.Parse(pTipodocumento), Int64.Parse(pNumerolote));
            }
        }

        public RetornoWSDMSe ConsultarCriticaLoteDMSe(string chaveAcessoWS, string pGrupo, string pEmpresa, string pUf, string pTipodocumento, string pNumerolote)
        {
            using (Repositorio.Services.SolreZo.DMSe objDMSe = new Repositorio.Services.SolreZo.DMSe(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte))
            {
                return objDMSe.ConsultarCriticaLoteDMSe(chaveAcessoWS, Int32.Parse(pGrupo), Int32.Parse(pEmpresa), pUf, Int32.Parse(pTipodocumento), Int64.Parse(pNumerolote));
            }
        }
    }
}
