/*
 * Receives documents issued by third parties. The constructor copies the Grupo, Empresa and Filial
 * request headers into the inherited properties, with no feature flag check. Each operation
 * forwards to a new Repositorio.Services.SolreZo.DocumentoEmitidoTerceiro. Import uses all three
 * header values, consultation uses Grupo and Empresa, and cancellation uses only its body.
 */
using System;
using System.Linq;
using System.ServiceModel;
using Repositorio.Entidades.SolreZo.DocumentoEmitidoTerceiro;
using Repositorio.Services.SolreZo;
using System.ServiceModel.Web;

namespace SolreZo
{
    public class DocumentoEmitidoTerceiro : Startup, IDocumentoEmitidoTerceiro
    {
        #region Construtores

        public DocumentoEmitidoTerceiro()
		{
            WebOperationContext operationContext = WebOperationContext.Current;
            IncomingWebRequestContext webRequest = operationContext.IncomingRequest;

            if (webRequest != null && webRequest.Headers != null)
            {
                // An absent header leaves the property at its inherited value, and a non-numeric
                // one makes Convert.ToInt32 throw FormatException.
                string Grupo = webRequest.Headers.GetValues("Grupo")?.FirstOrDefault();
                if (!string.IsNullOrEmpty(Grupo))
                {
                    this.Grupo = Convert.ToInt32(Grupo);
                }

                string Empresa = webRequest.Headers.GetValues("Empresa")?.FirstOrDefault();
                if (!string.IsNullOrEmpty(Empresa))
                {
                    this.Empresa = Convert.ToInt32(Empresa);
                }

                string Filial = webRequest.Headers.GetValues("Filial")?.FirstOrDefault();
                if (!string.IsNullOrEmpty(Filial))
                {
                    this.Filial = Convert.ToInt32(Filial);
                }
            }
        }

		#endregion

		public void ImportaDocumento()
        {
            // The operation has no parameters. The whole incoming message is turned into text with
            // ToString and passed to Importa with the three header values.
            string pContext = OperationContext.Current.RequestContext.RequestMessage.ToString();
            new Repositorio.Services.SolreZo.DocumentoEmitidoTerceiro(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte).Importa(this.Grupo, this.Empresa, this.Filial, pContext);
        }

        public void CancelaDocumento(DadosCancelamento pDadosCancelamento)
        {
            new Repositorio.Services.SolreZo.DocumentoEmitidoTerceiro(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte).Cancela(pDadosCancelamento);
        }

        public retornoWs consultaDocumento(
            string token, 
            string cnpjFilial, 
            string dataInicial, 
            string dataFinal)
        {
            // The token, branch CNPJ and both date strings go through as text, unparsed.
            return new Repositorio.Services.SolreZo.DocumentoEmitidoTerceiro(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte).ConsultaDocumento(this.Grupo, this.Empresa, token, cnpjFilial, dataInicial, dataFinal);
        }
    }
}
