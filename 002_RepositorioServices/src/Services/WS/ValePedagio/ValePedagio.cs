namespace Services.WS.ValePedagio
{
	using System.Diagnostics;
	using System.Web.Services;
	using System.Web.Services.Protocols;
	
	/// <remarks>
	/// Cliente do serviço IntegracaoValePedagio do EDIWS (DrateVio/EDIWS/IntegracaoValePedagio.asmx): vale-pedágio junto às administradoras, cartões e TAGs.
	/// </remarks>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4161.0")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Web.Services.WebServiceBindingAttribute(Name="ValePedagioSoap", Namespace="DrateVio")]
	public partial class ValePedagio : System.Web.Services.Protocols.SoapHttpClientProtocol {
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("DrateVio/Transmitir", RequestNamespace="DrateVio", ResponseNamespace="DrateVio", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public RetornoValePedagio Transmitir(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pDiferenciadorSequencia, int pSequencia) {
			object[] results = this.Invoke("Transmitir", new object[] {
						pGrupo,
						pEmpresa,
						pFilial,
						pUnidade,
						pDiferenciadorSequencia,
						pSequencia});
			return ((RetornoValePedagio)(results[0]));
		}
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("DrateVio/Liberar", RequestNamespace="DrateVio", ResponseNamespace="DrateVio", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public RetornoValePedagio Liberar(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pDiferenciadorSequencia, int pSequencia) {
			object[] results = this.Invoke("Liberar", new object[] {
						pGrupo,
						pEmpresa,
						pFilial,
						pUnidade,
						pDiferenciadorSequencia,
						pSequencia});
			return ((RetornoValePedagio)(results[0]));
		}
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("DrateVio/Sincronizar", RequestNamespace="DrateVio", ResponseNamespace="DrateVio", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public RetornoValePedagio Sincronizar(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pDiferenciadorSequencia, int pSequencia) {
			object[] results = this.Invoke("Sincronizar", new object[] {
						pGrupo,
						pEmpresa,
						pFilial,
						pUnidade,
						pDiferenciadorSequencia,
						pSequencia});
			return ((RetornoValePedagio)(results[0]));
		}
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("DrateVio/CancelarV2", RequestNamespace="DrateVio", ResponseNamespace="DrateVio", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public RetornoValePedagio CancelarV2(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pDiferenciadorSequencia, int pSequencia, string pMotivo) {
			object[] results = this.Invoke("CancelarV2", new object[] {
						pGrupo,
						pEmpresa,
						pFilial,
						pUnidade,
						pDiferenciadorSequencia,
						pSequencia,
						pMotivo});
			return ((RetornoValePedagio)(results[0]));
		}
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("DrateVio/ImportarExtrato", RequestNamespace="DrateVio", ResponseNamespace="DrateVio", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public RetornoValePedagio ImportarExtrato(int pGrupo, int pEmpresa) {
			object[] results = this.Invoke("ImportarExtrato", new object[] {
						pGrupo,
						pEmpresa});
			return ((RetornoValePedagio)(results[0]));
		}
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("DrateVio/ImportarPracaPedagio", RequestNamespace="DrateVio", ResponseNamespace="DrateVio", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public RetornoValePedagio ImportarPracaPedagio(int pGrupo, int pEmpresa) {
			object[] results = this.Invoke("ImportarPracaPedagio", new object[] {
						pGrupo,
						pEmpresa});
			return ((RetornoValePedagio)(results[0]));
		}
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("DrateVio/ConsultarCartao", RequestNamespace="DrateVio", ResponseNamespace="DrateVio", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public RetornoValePedagio ConsultarCartao(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pDiferenciadorSequencia, int pSequencia) {
			object[] results = this.Invoke("ConsultarCartao", new object[] {
						pGrupo,
						pEmpresa,
						pFilial,
						pUnidade,
						pDiferenciadorSequencia,
						pSequencia});
			return ((RetornoValePedagio)(results[0]));
		}
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("DrateVio/IncluirAtualizarCartao", RequestNamespace="DrateVio", ResponseNamespace="DrateVio", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public RetornoValePedagio IncluirAtualizarCartao(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pDiferenciadorSequencia, int pSequencia) {
			object[] results = this.Invoke("IncluirAtualizarCartao", new object[] {
						pGrupo,
						pEmpresa,
						pFilial,
						pUnidade,
						pDiferenciadorSequencia,
						pSequencia});
			return ((RetornoValePedagio)(results[0]));
		}
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("DrateVio/BuscarValorValePedagio", RequestNamespace="DrateVio", ResponseNamespace="DrateVio", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public RetornoValePedagio BuscarValorValePedagio(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pDiferenciadorSequencia, int pSequencia) {
			object[] results = this.Invoke("BuscarValorValePedagio", new object[] {
						pGrupo,
						pEmpresa,
						pFilial,
						pUnidade,
						pDiferenciadorSequencia,
						pSequencia});
			return ((RetornoValePedagio)(results[0]));
		}
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("DrateVio/ConsultarTagPedagio", RequestNamespace="DrateVio", ResponseNamespace="DrateVio", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public RetornoWSTag ConsultarTagPedagio(int pGrupo, int pEmpresa, string pNumeroTag, string pPlaca, string pCodigoCadastroFavorecido, int pAdministradora) {
			object[] results = this.Invoke("ConsultarTagPedagio", new object[] {
						pGrupo,
						pEmpresa,
						pNumeroTag,
						pPlaca,
						pCodigoCadastroFavorecido,
						pAdministradora});
			return ((RetornoWSTag)(results[0]));
		}
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("DrateVio/PagarPedagio", RequestNamespace="DrateVio", ResponseNamespace="DrateVio", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public RetornoValePedagio PagarPedagio(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pDiferenciadorSequencia, int pSequencia) {
			object[] results = this.Invoke("PagarPedagio", new object[] {
						pGrupo,
						pEmpresa,
						pFilial,
						pUnidade,
						pDiferenciadorSequencia,
						pSequencia});
			return ((RetornoValePedagio)(results[0]));
		}
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("DrateVio/ObterReciboValePedagio", RequestNamespace="DrateVio", ResponseNamespace="DrateVio", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public RetornoValePedagioRecibo ObterReciboValePedagio(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pDiferenciadorSequencia, int pSequencia) {
			object[] results = this.Invoke("ObterReciboValePedagio", new object[] {
						pGrupo,
						pEmpresa,
						pFilial,
						pUnidade,
						pDiferenciadorSequencia,
						pSequencia});
			return ((RetornoValePedagioRecibo)(results[0]));
		}
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("DrateVio/ConsultarSituacaoTagVeiculo", RequestNamespace="DrateVio", ResponseNamespace="DrateVio", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public RetornoWSTag ConsultarSituacaoTagVeiculo(int pGrupo, int pEmpresa, string pPlaca, int pAdministradora) {
			object[] results = this.Invoke("ConsultarSituacaoTagVeiculo", new object[] {
						pGrupo,
						pEmpresa,
						pPlaca,
						pAdministradora});
			return ((RetornoWSTag)(results[0]));
		}
	}
}
