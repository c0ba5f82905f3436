namespace Services.WS.SimConsulta
{
	using System.Diagnostics;
	using System.Web.Services;
	using System.Web.Services.Protocols;
	
	/// <remarks>
	/// Cliente do serviço SimConsulta do EDIWS (DrateVio/EDIWS/SimConsulta.asmx): consultas de NF-e no SIM,
	/// de seguro-desemprego e do cadastro da ANTT.
	/// </remarks>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4161.0")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Web.Services.WebServiceBindingAttribute(Name="SimConsultaSoap", Namespace="DrateVio")]
	public partial class SimConsulta : System.Web.Services.Protocols.SoapHttpClientProtocol {
		
		/// <remarks/>
		public SimConsulta() {
			this.Url = "http://localhost/DrateVio/EDIWS/SimConsulta.asmx";
		}
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("DrateVio/ConsultaSimNFeCompleta", RequestNamespace="DrateVio", ResponseNamespace="DrateVio", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public RetornoWSSimConsulta ConsultaSimNFeCompleta(int pGrupo, int pEmpresa, int pFilial, string pChaveAcesso, bool pForcarDownload) {
			object[] results = this.Invoke("ConsultaSimNFeCompleta", new object[] {
						pGrupo,
						pEmpresa,
						pFilial,
						pChaveAcesso,
						pForcarDownload});
			return ((RetornoWSSimConsulta)(results[0]));
		}
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("DrateVio/ConsultaSimNFeResumida", RequestNamespace="DrateVio", ResponseNamespace="DrateVio", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public RetornoWSSimConsulta ConsultaSimNFeResumida(int pGrupo, int pEmpresa, int pFilial, string pChaveAcesso) {
			object[] results = this.Invoke("ConsultaSimNFeResumida", new object[] {
						pGrupo,
						pEmpresa,
						pFilial,
						pChaveAcesso});
			return ((RetornoWSSimConsulta)(results[0]));
		}
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("DrateVio/ConsultaSimSeguroDesemprego", RequestNamespace="DrateVio", ResponseNamespace="DrateVio", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public RetornoWSSimConsulta ConsultaSimSeguroDesemprego(int pGrupo, int pEmpresa, int pFilial, string pPIS) {
			object[] results = this.Invoke("ConsultaSimSeguroDesemprego", new object[] {
						pGrupo,
						pEmpresa,
						pFilial,
						pPIS});
			return ((RetornoWSSimConsulta)(results[0]));
		}
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("DrateVio/ConsultaSimSeguroDesempregoCPF", RequestNamespace="DrateVio", ResponseNamespace="DrateVio", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public RetornoWSSimConsulta ConsultaSimSeguroDesempregoCPF(int pGrupo, int pEmpresa, int pFilial, string pCPF) {
			object[] results = this.Invoke("ConsultaSimSeguroDesempregoCPF", new object[] {
						pGrupo,
						pEmpresa,
						pFilial,
						pCPF});
			return ((RetornoWSSimConsulta)(results[0]));
		}
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("DrateVio/ConsultaANTT", RequestNamespace="DrateVio", ResponseNamespace="DrateVio", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public RetornoWSSimConsulta ConsultaANTT(int pGrupo, int pEmpresa, string pCnpjCpf) {
			object[] results = this.Invoke("ConsultaANTT", new object[] {
						pGrupo,
						pEmpresa,
						pCnpjCpf});
			return ((RetornoWSSimConsulta)(results[0]));
		}
	}
}
