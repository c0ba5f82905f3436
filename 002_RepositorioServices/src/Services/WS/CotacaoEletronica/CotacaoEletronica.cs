using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace Services.WS.CotacaoEletronica
{
    /// <summary>
    /// Cliente SOAP do serviço CotacaoEletronica.
    /// </summary>
    [WebServiceBinding(Name = "CotacaoEletronicaSoap", Namespace = "DrateVio")]
    public class CotacaoEletronica : SoapHttpClientProtocol
    {
        [SoapDocumentMethod("DrateVio/EnviarCotacaoEletronica", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSCotacaoEletronico EnviarCotacaoEletronica(int pGrupo, int pEmpresa, long pIDCotacaoEletronica)
        {
            object[] results = Invoke("EnviarCotacaoEletronica", new object[] { pGrupo, pEmpresa, pIDCotacaoEletronica });
            return (RetornoWSCotacaoEletronico)results[0];
        }

        [SoapDocumentMethod("DrateVio/ConsultarCotacaoEletronica", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSCotacaoEletronico ConsultarCotacaoEletronica(int pGrupo, int pEmpresa, long pIDCotacaoEletronica)
        {
            object[] results = Invoke("ConsultarCotacaoEletronica", new object[] { pGrupo, pEmpresa, pIDCotacaoEletronica });
            return (RetornoWSCotacaoEletronico)results[0];
        }

        [SoapDocumentMethod("DrateVio/AprovarCotacaoEletronica", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSCotacaoEletronico AprovarCotacaoEletronica(int pCodigoUsuarioMark)
        {
            object[] results = Invoke("AprovarCotacaoEletronica", new object[] { pCodigoUsuarioMark });
            return (RetornoWSCotacaoEletronico)results[0];
        }

        [SoapDocumentMethod("DrateVio/FecharCotacaoEletronica", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSCotacaoEletronico FecharCotacaoEletronica(int pUsuarioMark)
        {
            object[] results = Invoke("FecharCotacaoEletronica", new object[] { pUsuarioMark });
            return (RetornoWSCotacaoEletronico)results[0];
        }

        [SoapDocumentMethod("DrateVio/CadastrarAtualizarUsuarioPortal", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSUsuarioPortal CadastrarAtualizarUsuarioPortal(int pGrupo, int pEmpresa, long pIDUsuarioCompradorPortal)
        {
            object[] results = Invoke("CadastrarAtualizarUsuarioPortal", new object[] { pGrupo, pEmpresa, pIDUsuarioCompradorPortal });
            return (RetornoWSUsuarioPortal)results[0];
        }

        [SoapDocumentMethod("DrateVio/AtualizarPedidoParaEntregue", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSCotacaoEletronico AtualizarPedidoParaEntregue(object pCodigoPedido)
        {
            object[] results = Invoke("AtualizarPedidoParaEntregue", new object[] { pCodigoPedido });
            return (RetornoWSCotacaoEletronico)results[0];
        }

        [SoapDocumentMethod("DrateVio/Dispose", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void Dispose()
        {
            Invoke("Dispose", new object[0]);
        }
    }
}
