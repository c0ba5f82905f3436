/*
 * Declares internal WCF GET operations that return certificates, a token and two validation
 * results. Only the last two set ResponseFormat to JSON, and the others use the endpoint default.
 */
using Repositorio.Entidades.SolreZo.Interno;
using Repositorio.Entidades.TelnetoIntegra.Licenca;
using Repositorio.Services.WS.Interno;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace SolreZo
{
    [ServiceContract]
    public interface IInterno
    {
        [OperationContract]
        [WebInvoke(Method = "GET",
        BodyStyle = WebMessageBodyStyle.Bare,
        UriTemplate = "GetCertificados")]
        List<Certificado> GetCertificados();

        /// <summary>
        /// complementotoken is read from the query string, so a request without it still matches
        /// and the parameter arrives as null.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
        BodyStyle = WebMessageBodyStyle.Bare,
        UriTemplate = "GerarToken?complementotoken={complementotoken}")]
        string GerarToken(string complementotoken);

        [OperationContract]
        [WebInvoke(Method = "GET",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Bare,
            UriTemplate = "ValidarUrlEDIWSServico/{pCodigoServico}/{pNomeParametro}")]
        retValidarUrlEDIWSServico ValidarUrlEDIWSServico(string pCodigoServico, string pNomeParametro);

        /// <summary>
        /// The {*pCNPJ} wildcard captures the rest of the path, slashes included.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Bare,
            UriTemplate = "StatusTokenLicenca/{pIDProd}/{*pCNPJ}")]
        retStatusTokenLicenca StatusTokenLicenca(string pIDProd, string pCNPJ);
    }
}
