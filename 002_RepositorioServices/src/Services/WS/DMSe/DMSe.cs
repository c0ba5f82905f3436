namespace Services.WS.DMSe
{
	using System.Diagnostics;
	using System.Web.Services;
	using System.Web.Services.Protocols;
	
	/// <remarks>
	/// Cliente do serviço DMSe do EDIWS (AvaCorp/EDIWS/DMSe.asmx): envio e consulta das críticas de lotes da DMS-e.
	/// </remarks>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4161.0")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Web.Services.WebServiceBindingAttribute(Name="DMSeSoap", Namespace="DrateVio")]
	public partial class DMSe : System.Web.Services.Protocols.SoapHttpClientProtocol {
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("DrateVio/EnviarLoteDMSe", RequestNamespace="DrateVio", ResponseNamespace="DrateVio", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public RetornoWSDMSe EnviarLoteDMSe(string pChaveAcessoWS, int pGrupo, int pEmpresa, string pUf, int pTipodocumento, long pNumerolote) {
			object[] results = this.Invoke("EnviarLoteDMSe", new object[] {
						pChaveAcessoWS,
						pGrupo,
						pEmpresa,
						pUf,
						pTipodocumento,
						pNumerolote});
			return ((RetornoWSDMSe)(results[0]));
		}
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("DrateVio/ConsultarCriticaLoteDMSe", RequestNamespace="DrateVio", ResponseNamespace="DrateVio", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public RetornoWSDMSe ConsultarCriticaLoteDMSe(string pChaveAcessoWS, int pGrupo, int pEmpresa, string pUf, int pTipodocumento, long pNumerolote) {
			object[] results = this.Invoke("ConsultarCriticaLoteDMSe", new object[] {
						pChaveAcessoWS,
						pGrupo,
						pEmpresa,
						pUf,
						pTipodocumento,
						pNumerolote});
			return ((RetornoWSDMSe)(results[0]));
		}
	}
}
