/*
 * Declares a WCF REST contract of six POST operations, each taking one JSON request body and
 * answering with JSON. Because BodyStyle is Bare, the body is deserialized straight into the
 * single parameter and the return value is written as the whole response, with no wrapper element,
 * so client payloads must match the entity types as they stand. Each UriTemplate is a fixed path
 * with no variables, so routing depends only on the path and the POST verb.
 */
using Repositorio.Entidades.SolreZo.ApiDocumento;
using Repositorio.Entidades.SolreZo.ApiDocumento.AssociacaoColeta;
using Repositorio.Entidades.SolreZo.ApiDocumento.AssociacaoOcorrencia;
using Repositorio.Entidades.SolreZo.ApiDocumento.Cadastro;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace SolreZo
{
    /// <summary>
    /// ServiceContract on the interface and OperationContract on each method are what make WCF
    /// expose these methods; a method here without OperationContract would not become an endpoint.
    /// </summary>
    [ServiceContract]
    public interface IApiDocumento
    {
        #region ConsultaDocumentos

        [OperationContract]
        [WebInvoke(Method = "POST",
                   BodyStyle = WebMessageBodyStyle.Bare,
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   UriTemplate = "ConsultaDocumentos")]
        retornoWsDocumento ConsultaDocumentos(BuscarDocumentos requestData);
        #endregion

        #region ReceberAssociacaoColeta

        [OperationContract]
        [WebInvoke(Method = "POST",
                   BodyStyle = WebMessageBodyStyle.Bare,
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   UriTemplate = "ReceberAssociacaoColeta")]
        RetornoWSAssociacao ReceberAssociacaoColeta(JsonAssociacaoColeta pJsonAssociacaoColeta);
        #endregion

        #region ReceberAssociacaoOcorrencia

        /// <summary>
        /// Unlike the other operations, this one takes a JSON array and returns an array, so the
        /// request body must be a top-level JSON list rather than an object.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST",
                   BodyStyle = WebMessageBodyStyle.Bare,
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   UriTemplate = "ReceberAssociacaoOcorrencia")]
        List<RetornoWSAssociacao> ReceberAssociacaoOcorrencia(List<JsonAssociarOcorrencia> pJsonAssociarOcorrencia);
        #endregion

        #region ReceberCadastroFornecedor

        /// <summary>
        /// The three Cadastro operations each return their own response type rather than a shared
        /// one.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST",
                    BodyStyle = WebMessageBodyStyle.Bare,
                    RequestFormat = WebMessageFormat.Json,
                    ResponseFormat = WebMessageFormat.Json,
                    UriTemplate = "ReceberCadastroFornecedor")]
        RetornoReceberCadastroFornecedor ReceberCadastroFornecedor(Fornecedor pFornecedor);
        #endregion

        #region ReceberCadastroMotorista

        [OperationContract]
        [WebInvoke(Method = "POST",
                   BodyStyle = WebMessageBodyStyle.Bare,
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   UriTemplate = "ReceberCadastroMotorista")]
        RetornoReceberCadastroMotorista ReceberCadastroMotorista(Motorista pMotorista);
        #endregion

        #region ReceberCadastroVeiculo

        [OperationContract]
        [WebInvoke(Method = "POST",
                   BodyStyle = WebMessageBodyStyle.Bare,
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   UriTemplate = "ReceberCadastroVeiculo")]
        RetornoReceberCadastroVeiculo ReceberCadastroVeiculo(Veiculo pVeiculo);
        #endregion
    }
}
