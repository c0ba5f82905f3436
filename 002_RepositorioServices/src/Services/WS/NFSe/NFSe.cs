namespace Services.WS.NFSe
{
	using System.Diagnostics;
	using System.Web.Services;
	using System.Web.Services.Protocols;
	
	/// <remarks>
	/// Cliente do serviço NFSe do EDIWS (DrateVio/EDIWS/NFSe.asmx): envio, cancelamento, retorno e DANFSe de NFS-e.
	/// </remarks>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4161.0")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Web.Services.WebServiceBindingAttribute(Name="NFSeSoap", Namespace="DrateVio")]
	public partial class NFSe : System.Web.Services.Protocols.SoapHttpClientProtocol {
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("DrateVio/Enviar", RequestNamespace="DrateVio", ResponseNamespace="DrateVio", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public RetornoNFSe Enviar(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pDiferenciadorNumero, int pSerie, int pNumero) {
			object[] results = this.Invoke("Enviar", new object[] {
						pGrupo,
						pEmpresa,
						pFilial,
						pUnidade,
						pDiferenciadorNumero,
						pSerie,
						pNumero});
			return ((RetornoNFSe)(results[0]));
		}
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("DrateVio/Cancelar", RequestNamespace="DrateVio", ResponseNamespace="DrateVio", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public RetornoNFSe Cancelar(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pDiferenciadorNumero, int pSerie, int pNumero, string pMotivo, int pCodigoUsuario) {
			object[] results = this.Invoke("Cancelar", new object[] {
						pGrupo,
						pEmpresa,
						pFilial,
						pUnidade,
						pDiferenciadorNumero,
						pSerie,
						pNumero,
						pMotivo,
						pCodigoUsuario});
			return ((RetornoNFSe)(results[0]));
		}
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("DrateVio/Reimprimir", RequestNamespace="DrateVio", ResponseNamespace="DrateVio", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public RetornoNFSe Reimprimir(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pDiferenciadorNumero, int pSerie, int pNumero) {
			object[] results = this.Invoke("Reimprimir", new object[] {
						pGrupo,
						pEmpresa,
						pFilial,
						pUnidade,
						pDiferenciadorNumero,
						pSerie,
						pNumero});
			return ((RetornoNFSe)(results[0]));
		}
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("DrateVio/ImportarXMLNFSeTerceiroMigrate", RequestNamespace="DrateVio", ResponseNamespace="DrateVio", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public RetornoNFSe ImportarXMLNFSeTerceiroMigrate(long pID) {
			object[] results = this.Invoke("ImportarXMLNFSeTerceiroMigrate", new object[] {
						pID});
			return ((RetornoNFSe)(results[0]));
		}
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("DrateVio/ProcessarRetornoNFSe", RequestNamespace="DrateVio", ResponseNamespace="DrateVio", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public RetornoNFSe ProcessarRetornoNFSe(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pDiferenciadorNumero, int pSerie, int pNumero) {
			object[] results = this.Invoke("ProcessarRetornoNFSe", new object[] {
						pGrupo,
						pEmpresa,
						pFilial,
						pUnidade,
						pDiferenciadorNumero,
						pSerie,
						pNumero});
			return ((RetornoNFSe)(results[0]));
		}
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("DrateVio/BuscarRetornoDiretorio", RequestNamespace="DrateVio", ResponseNamespace="DrateVio", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public RetornoNFSe[] BuscarRetornoDiretorio(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pCodigoUsuario) {
			object[] results = this.Invoke("BuscarRetornoDiretorio", new object[] {
						pGrupo,
						pEmpresa,
						pFilial,
						pUnidade,
						pCodigoUsuario});
			return ((RetornoNFSe[])(results[0]));
		}
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("DrateVio/ExportarDANFSe", RequestNamespace="DrateVio", ResponseNamespace="DrateVio", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public RetornoNFSe ExportarDANFSe(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pDiferenciadorNumero, int pSerie, int pNumero) {
			object[] results = this.Invoke("ExportarDANFSe", new object[] {
						pGrupo,
						pEmpresa,
						pFilial,
						pUnidade,
						pDiferenciadorNumero,
						pSerie,
						pNumero});
			return ((RetornoNFSe)(results[0]));
		}
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("DrateVio/GerarDANFSe", RequestNamespace="DrateVio", ResponseNamespace="DrateVio", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public byte[] GerarDANFSe(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pDiferenciadorNumero, int pSerie, long pNumero) {
			object[] results = this.Invoke("GerarDANFSe", new object[] {
						pGrupo,
						pEmpresa,
						pFilial,
						pUnidade,
						pDiferenciadorNumero,
						pSerie,
						pNumero});
			return ((byte[])(results[0]));
		}
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("DrateVio/PegarXmlEnvioPrefeitura", RequestNamespace="DrateVio", ResponseNamespace="DrateVio", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public string PegarXmlEnvioPrefeitura(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pDiferenciadorNumero, int pSerie, int pNumero) {
			object[] results = this.Invoke("PegarXmlEnvioPrefeitura", new object[] {
						pGrupo,
						pEmpresa,
						pFilial,
						pUnidade,
						pDiferenciadorNumero,
						pSerie,
						pNumero});
			return ((string)(results[0]));
		}
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("DrateVio/PegarXmlEnvioPrefeituraPorChaveRPS", RequestNamespace="DrateVio", ResponseNamespace="DrateVio", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public string PegarXmlEnvioPrefeituraPorChaveRPS(int pGrupo, int pEmpresa, int pFilial, string pChaveRPS) {
			object[] results = this.Invoke("PegarXmlEnvioPrefeituraPorChaveRPS", new object[] {
						pGrupo,
						pEmpresa,
						pFilial,
						pChaveRPS});
			return ((string)(results[0]));
		}
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("DrateVio/PegarXmlEnvioG2KA", RequestNamespace="DrateVio", ResponseNamespace="DrateVio", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public string PegarXmlEnvioG2KA(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pDiferenciadorNumero, int pSerie, int pNumero) {
			object[] results = this.Invoke("PegarXmlEnvioG2KA", new object[] {
						pGrupo,
						pEmpresa,
						pFilial,
						pUnidade,
						pDiferenciadorNumero,
						pSerie,
						pNumero});
			return ((string)(results[0]));
		}
	}
}
