/*
 * Implements the document API. The constructor rejects the request with 404 when
 * ParametroSistema.ApiDocumento is off, then copies the Grupo, Empresa and Filial request headers
 * into the inherited properties. Each operation then creates a
 * Repositorio.Services.SolreZo.ApiDocumento; only ConsultaDocumentos uses the header values,
 * passing Grupo and Empresa.
 */
using Repositorio.Entidades.SolreZo.ApiDocumento;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.ServiceModel.Web;

namespace SolreZo
{
    public class ApiDocumento : Startup, IApiDocumento
    {
        #region Construtores

        public ApiDocumento()
        {
			// The flag is checked before any header is read, so a disabled API answers Not Found
			// whatever headers are sent.
			if (!ParametroSistema.ApiDocumento)
			{
				throw new WebFaultException(HttpStatusCode.NotFound);
			}

			WebOperationContext operationContext = WebOperationContext.Current;
			IncomingWebRequestContext webRequest = operationContext.IncomingRequest;

			if (webRequest != null && webRequest.Headers != null)
			{
				// GetValues returns null when the header is absent, and the null-conditional then
				// yields null, which leaves the property unchanged. Only the first value is used,
				// and Convert.ToInt32 throws FormatException on non-numeric text.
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

		/// <summary>
		/// Filial is read by the constructor but not passed here; the request body goes through
		/// unchanged.
		/// </summary>
		public retornoWsDocumento ConsultaDocumentos(BuscarDocumentos requestData)
        {
            return new Repositorio.Services.SolreZo.ApiDocumento(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte).ConsultaDocumentos(this.Grupo, this.Empresa, requestData);
        }

        public RetornoWSAssociacao ReceberAssociacaoColeta(Repositorio.Entidades.SolreZo.ApiDocumento.AssociacaoColeta.JsonAssociacaoColeta pJsonAssociacaoColeta)
        {
            return new Repositorio.Services.SolreZo.ApiDocumento(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte).ProcessarAcaoColeta(pJsonAssociacaoColeta);
        }

        public List<RetornoWSAssociacao> ReceberAssociacaoOcorrencia(List<Repositorio.Entidades.SolreZo.ApiDocumento.AssociacaoOcorrencia.JsonAssociarOcorrencia> pJsonAssociarOcorrencia)
        {
            return new Repositorio.Services.SolreZo.ApiDocumento(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte).ReceberAssociacaoOcorrencia(pJsonAssociarOcorrencia);
        }

        public RetornoReceberCadastroFornecedor ReceberCadastroFornecedor(Repositorio.Entidades.SolreZo.ApiDocumento.Cadastro.Fornecedor pFornecedor)
        {
            return new Repositorio.Services.SolreZo.ApiDocumento(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte).ReceberCadastroFornecedor(pFornecedor);
        }

        public RetornoReceberCadastroMotorista ReceberCadastroMotorista(Repositorio.Entidades.SolreZo.ApiDocumento.Cadastro.Motorista pMotorista)
        {
            return new Repositorio.Services.SolreZo.ApiDocumento(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte).ReceberCadastroMotorista(pMotorista);
        }

        public RetornoReceberCadastroVeiculo ReceberCadastroVeiculo(Repositorio.Entidades.SolreZo.ApiDocumento.Cadastro.Veiculo pVeiculo)
        {
            return new Repositorio.Services.SolreZo.ApiDocumento(this.ParametroSistema, this.EventoWindowsLog, this.EventoWindowsFonte).ReceberCadastroVeiculo(pVeiculo);
        }
    }
}
