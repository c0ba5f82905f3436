namespace Services.WS.Smartec
{
	using System.Web.Services;
	using System.Web.Services.Description;
	using System.Web.Services.Protocols;

	/// <remarks>
	/// Cliente do WebService.asmx da Smartec (gerenciadora documental de veículos): pendências de IPVA e DPVAT pelo
	/// Renavam, em JSON. O endereço vem da configuração "SmartecWebService" (appSettings).
	/// </remarks>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4161.0")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[WebServiceBinding(Name = "WebServiceSoap", Namespace = "http://tempuri.org/")]
	public partial class WebService : SoapHttpClientProtocol {

		/// <remarks/>
		public WebService() {
			string urlSetting = System.Configuration.ConfigurationManager.AppSettings["SmartecWebService"];
			if ((urlSetting != null)) {
				this.Url = urlSetting;
			}
			else {
				this.Url = "http://localhost/WebService.asmx";
			}
		}

		/// <remarks/>
		[SoapDocumentMethod("http://tempuri.org/IpvaRenavamVencimento", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public string IpvaRenavamVencimento(string token, string renavam, string dataBase) {
			object[] results = this.Invoke("IpvaRenavamVencimento", new object[] {
						token,
						renavam,
						dataBase});
			return ((string)(results[0]));
		}

		/// <remarks/>
		[SoapDocumentMethod("http://tempuri.org/DpvatRenavamVencimento", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public string DpvatRenavamVencimento(string token, string renavam, string dataBase) {
			object[] results = this.Invoke("DpvatRenavamVencimento", new object[] {
						token,
						renavam,
						dataBase});
			return ((string)(results[0]));
		}
	}
}
