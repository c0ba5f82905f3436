namespace Services.WS.CotacaoEletronica
{
	using System.Diagnostics;
	using System.Web.Services;
	using System.Web.Services.Protocols;
	
	/// <remarks>
	/// Cliente do serviço CotacaoEletronica do EDIWS (DrateVio/EDIWS/CotacaoEletronica.asmx): cotações eletrônicas no portal, usuários compradores e pedidos entregues.
	/// </remarks>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4161.0")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Web.Services.WebServiceBindingAttribute(Name="CotacaoEletronicaSoap", Namespace="DrateVio")]
	public partial class CotacaoEletronica : System.Web.Services.Protocols.SoapHttpClientProtocol {
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("DrateVio/EnviarCotacaoEletronica", RequestNamespace="DrateVio", ResponseNamespace="DrateVio", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public RetornoWSCotacaoEletronico EnviarCotacaoEletronica(int pGrupo, int pEmpresa, long pIDCotacaoEletronica) {
			object[] results = this.Invoke("EnviarCotacaoEletronica", new object[] {
						pGrupo,
						pEmpresa,
						pIDCotacaoEletronica});
			return ((RetornoWSCotacaoEletronico)(results[0]));
		}
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("DrateVio/ConsultarCotacaoEletronica", RequestNamespace="DrateVio", ResponseNamespace="DrateVio", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public RetornoWSCotacaoEletronico ConsultarCotacaoEletronica(int pGrupo, int pEmpresa, long pIDCotacaoEletronica) {
			object[] results = this.Invoke("ConsultarCotacaoEletronica", new object[] {
						pGrupo,
						pEmpresa,
						pIDCotacaoEletronica});
			return ((RetornoWSCotacaoEletronico)(results[0]));
		}
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("DrateVio/AprovarCotacaoEletronica", RequestNamespace="DrateVio", ResponseNamespace="DrateVio", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public RetornoWSCotacaoEletronico AprovarCotacaoEletronica(int pCodigoUsuarioMark) {
			object[] results = this.Invoke("AprovarCotacaoEletronica", new object[] {
						pCodigoUsuarioMark});
			return ((RetornoWSCotacaoEletronico)(results[0]));
		}
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("DrateVio/FecharCotacaoEletronica", RequestNamespace="DrateVio", ResponseNamespace="DrateVio", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public RetornoWSCotacaoEletronico FecharCotacaoEletronica(int pUsuarioMark) {
			object[] results = this.Invoke("FecharCotacaoEletronica", new object[] {
						pUsuarioMark});
			return ((RetornoWSCotacaoEletronico)(results[0]));
		}
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("DrateVio/CadastrarAtualizarUsuarioPortal", RequestNamespace="DrateVio", ResponseNamespace="DrateVio", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public RetornoWSUsuarioPortal CadastrarAtualizarUsuarioPortal(int pGrupo, int pEmpresa, long pIDUsuarioCompradorPortal) {
			object[] results = this.Invoke("CadastrarAtualizarUsuarioPortal", new object[] {
						pGrupo,
						pEmpresa,
						pIDUsuarioCompradorPortal});
			return ((RetornoWSUsuarioPortal)(results[0]));
		}
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("DrateVio/AtualizarPedidoParaEntregue", RequestNamespace="DrateVio", ResponseNamespace="DrateVio", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public RetornoWSCotacaoEletronico AtualizarPedidoParaEntregue(string pCodigoPedido) {
			object[] results = this.Invoke("AtualizarPedidoParaEntregue", new object[] {
						pCodigoPedido});
			return ((RetornoWSCotacaoEletronico)(results[0]));
		}
	}
}
