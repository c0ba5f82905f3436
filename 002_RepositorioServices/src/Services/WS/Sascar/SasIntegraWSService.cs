namespace Services.WS.Sascar
{
	using System.Web.Services;
	using System.Web.Services.Description;
	using System.Web.Services.Protocols;
	using System.Xml.Schema;
	using System.Xml.Serialization;

	/// <remarks>
	/// Cliente do SasIntegra da Sascar (SasIntegraWSService, SOAP document/literal): macros dos teclados e troca de senha.
	/// </remarks>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4161.0")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[WebServiceBinding(Name = "SasIntegraWSServiceSoapBinding", Namespace = "http://webservice.web.integracao.sascar.com.br/")]
	public partial class SasIntegraWSService : SoapHttpClientProtocol {

		/// <remarks/>
		public SasIntegraWSService() {
			this.Url = "https://sasintegra.sascar.com.br/SasIntegra/SasIntegraWSService";
		}

		/// <remarks/>
		[SoapDocumentMethod("", RequestNamespace = "http://webservice.web.integracao.sascar.com.br/", ResponseNamespace = "http://webservice.web.integracao.sascar.com.br/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		[return: XmlElement("return", Form = XmlSchemaForm.Unqualified)]
		public macroTd50Tmcd[] obterMacroTd50Tmcd([XmlElement(Form = XmlSchemaForm.Unqualified)] string usuario, [XmlElement(Form = XmlSchemaForm.Unqualified)] string senha, [XmlElement(Form = XmlSchemaForm.Unqualified)] tipoTeclado tipoTeclado, [XmlIgnore] bool tipoTecladoSpecified) {
			object[] results = this.Invoke("obterMacroTd50Tmcd", new object[] {
						usuario,
						senha,
						tipoTeclado,
						tipoTecladoSpecified});
			return ((macroTd50Tmcd[])(results[0]));
		}

		/// <remarks/>
		[SoapDocumentMethod("", RequestNamespace = "http://webservice.web.integracao.sascar.com.br/", ResponseNamespace = "http://webservice.web.integracao.sascar.com.br/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		[return: XmlElement("return", Form = XmlSchemaForm.Unqualified)]
		public string atualizarSenha([XmlElement(Form = XmlSchemaForm.Unqualified)] string usuario, [XmlElement(Form = XmlSchemaForm.Unqualified)] string senha, [XmlElement(Form = XmlSchemaForm.Unqualified)] string novaSenha) {
			object[] results = this.Invoke("atualizarSenha", new object[] {
						usuario,
						senha,
						novaSenha});
			return ((string)(results[0]));
		}
	}
}
