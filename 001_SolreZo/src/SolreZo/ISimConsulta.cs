/*
 * Declares a web HTTP WCF contract of GET lookups that all take pGrupo and pEmpresa first and
 * return RetornoWSSimConsulta. Every route except ConsultaANTT also takes pFilial before the value
 * being looked up. No route reads a body.
 */
using System.ServiceModel;
using System.ServiceModel.Web;
using Services.WS.SimConsulta;

namespace SolreZo
{
    [ServiceContract]
    public interface ISimConsulta
    {
        /// <summary>
        /// pForcarDownload is a string segment, so how its text is read is left to the
        /// implementation. Apart from the literal, it is the only difference from the resumida
        /// route.
        /// </summary>
        [OperationContract(Name = "ConsultaSimNFeCompleta")]
        [WebInvoke(Method = "GET", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "ConsultaSimNFeCompleta/{pGrupo}/{pEmpresa}/{pFilial}/{pChaveAcesso}/{pForcarDownload}")]
        RetornoWSSimConsulta ConsultaSimNFeCompleta(string pGrupo, string pEmpresa, string pFilial, string pChaveAcesso, string pForcarDownload);

        [OperationContract(Name = "ConsultaSimNFeResumida")]
        [WebInvoke(Method = "GET", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "ConsultaSimNFeResumida/{pGrupo}/{pEmpresa}/{pFilial}/{pChaveAcesso}")]
        RetornoWSSimConsulta ConsultaSimNFeResumida(string pGrupo, string pEmpresa, string pFilial, string pChaveAcesso);


        /// <summary>
        /// Keyed by pPIS, which must be sent as a single path segment.
        /// </summary>
        [OperationContract(Name = "ConsultaSimSeguroDesemprego")]
        [WebInvoke(Method = "GET", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "ConsultaSimSeguroDesemprego/{pGrupo}/{pEmpresa}/{pFilial}/{pPIS}")]
        RetornoWSSimConsulta ConsultaSimSeguroDesemprego(string pGrupo, string pEmpresa, string pFilial, string pPIS);

        /// <summary>
        /// Same route shape as the previous one, with pCPF in place of pPIS; only the literal tells
        /// them apart.
        /// </summary>
        [OperationContract(Name = "ConsultaSimSeguroDesempregoCPF")]
        [WebInvoke(Method = "GET", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "ConsultaSimSeguroDesempregoCPF/{pGrupo}/{pEmpresa}/{pFilial}/{pCPF}")]
        RetornoWSSimConsulta ConsultaSimSeguroDesempregoCPF(string pGrupo, string pEmpresa, string pFilial, string pCPF);

        /// <summary>
        /// pCnpjCpf is one path segment, and a formatted CNPJ contains a slash. Send digits only or
        /// encode it, or the URL will not match.
        /// </summary>
        [OperationContract(Name = "ConsultaANTT")]
        [WebInvoke(Method = "GET", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "ConsultaANTT/{pGrupo}/{pEmpresa}/{pCnpjCpf}")]
        RetornoWSSimConsulta ConsultaANTT(string pGrupo, string pEmpresa, string pCnpjCpf);
    }
}
