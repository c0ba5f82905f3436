/*
 * Declares the WCF REST contract for the electronic quotation operations, all exposed as HTTP GET
 * with every argument taken from path segments as strings. Sending and querying a quotation and
 * registering a portal user are addressed by pGrupo, pEmpresa and an identifier. Approving,
 * closing and marking an order delivered take a single code. All of them except
 * CadastrarAtualizarUsuarioPortal return RetornoWSCotacaoEletronico.
 */
using Services.WS.CotacaoEletronica;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace SolreZo
{
    [ServiceContract]
    public interface ICotacaoEletronica
    {
        [OperationContract]
        [WebInvoke(Method = "GET", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "EnviarCotacaoEletronica/{pGrupo}/{pEmpresa}/{pIDCotacaoEletronica}")]
        RetornoWSCotacaoEletronico EnviarCotacaoEletronica(string pGrupo, string pEmpresa, string pIDCotacaoEletronica);

        [OperationContract]
        [WebInvoke(Method = "GET", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "ConsultarCotacaoEletronica/{pGrupo}/{pEmpresa}/{pIDCotacaoEletronica}")]
        RetornoWSCotacaoEletronico ConsultarCotacaoEletronica(string pGrupo, string pEmpresa, string pIDCotacaoEletronica);

        /// <summary>
        /// Neither this operation nor FecharCotacaoEletronica carries group or company in the
        /// route, so the single code segment is the only input the implementation receives.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "AprovarCotacaoEletronica/{pCodigoUsuarioMark}")]
        RetornoWSCotacaoEletronico AprovarCotacaoEletronica(string pCodigoUsuarioMark);

        [OperationContract]
        [WebInvoke(Method = "GET", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "FecharCotacaoEletronica/{pUsuarioMark}")]
        RetornoWSCotacaoEletronico FecharCotacaoEletronica(string pUsuarioMark);

        [OperationContract]
        [WebInvoke(Method = "GET", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "CadastrarAtualizarUsuarioPortal/{pGrupo}/{pEmpresa}/{pIDUsuarioCompradorPortal}")]
        RetornoWSUsuarioPortal CadastrarAtualizarUsuarioPortal(string pGrupo, string pEmpresa, string pIDUsuarioCompradorPortal);

        [OperationContract]
        [WebInvoke(Method = "GET", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "AtualizarPedidoParaEntregue/{pCodigoPedido}")]
        RetornoWSCotacaoEletronico AtualizarPedidoParaEntregue(string pCodigoPedido);
    }
}
