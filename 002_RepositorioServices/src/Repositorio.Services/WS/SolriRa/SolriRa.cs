/*
 * SOAP client whose twenty operations share one shape. Each operation takes the same three
 * integers (pGrupo, pEmpresa, pIdGerenciadoraRisco) and posts them through
 * SoapHttpClientProtocol.Invoke as a wrapped, literal document request in the DrateVio namespace.
 * It then casts the single returned object to RetornoWSDrateVio. The class keeps no state of its
 * own beyond what the base class holds, such as Url and Timeout, so the operations can be called
 * in any order.
 */
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace Repositorio.Services.WS.SolriRa
{
    /// <summary>
    /// Cliente SOAP do serviço SolriRa.
    /// </summary>
    [WebServiceBinding(Name = "SolriRaSoap", Namespace = "DrateVio")]
    public class SolriRa : SoapHttpClientProtocol
    {
        /// <summary>
        /// Sends SOAPAction DrateVio/ImportarCidades; the three integers are written, in this
        /// order, as child elements of the wrapper element in the DrateVio namespace.
        /// </summary>
        [SoapDocumentMethod("DrateVio/ImportarCidades", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSDrateVio ImportarCidades(int pGrupo, int pEmpresa, int pIdGerenciadoraRisco)
        {
            // Invoke finds this method by the name string, so the string must stay equal to the C#
            // method name; renaming one without the other fails at run time.
            object[] results = Invoke("ImportarCidades", new object[] { pGrupo, pEmpresa, pIdGerenciadoraRisco });
            return (RetornoWSDrateVio)results[0];
        }

        [SoapDocumentMethod("DrateVio/ImportarCores", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSDrateVio ImportarCores(int pGrupo, int pEmpresa, int pIdGerenciadoraRisco)
        {
            // results[0] is the reply body, built by XmlSerializer from the method's declared
            // return type, so the cast matches it.
            object[] results = Invoke("ImportarCores", new object[] { pGrupo, pEmpresa, pIdGerenciadoraRisco });
            return (RetornoWSDrateVio)results[0];
        }

        /// <summary>
        /// Same three-integer request as the other operations; only the SOAPAction and the wrapper
        /// element name, both ImportarEmpresasRastreamento, differ.
        /// </summary>
        [SoapDocumentMethod("DrateVio/ImportarEmpresasRastreamento", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSDrateVio ImportarEmpresasRastreamento(int pGrupo, int pEmpresa, int pIdGerenciadoraRisco)
        {
            object[] results = Invoke("ImportarEmpresasRastreamento", new object[] { pGrupo, pEmpresa, pIdGerenciadoraRisco });
            return (RetornoWSDrateVio)results[0];
        }

        /// <summary>
        /// A SOAP fault in the reply surfaces from Invoke as a SoapException before the cast is
        /// reached, so no RetornoWSDrateVio is returned then.
        /// </summary>
        [SoapDocumentMethod("DrateVio/ImportarMarcas", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSDrateVio ImportarMarcas(int pGrupo, int pEmpresa, int pIdGerenciadoraRisco)
        {
            object[] results = Invoke("ImportarMarcas", new object[] { pGrupo, pEmpresa, pIdGerenciadoraRisco });
            return (RetornoWSDrateVio)results[0];
        }

        /// <summary>
        /// The call is synchronous: the calling thread waits for the HTTP reply, bounded by the
        /// Timeout inherited from the base client.
        /// </summary>
        [SoapDocumentMethod("DrateVio/ImportarModelos", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSDrateVio ImportarModelos(int pGrupo, int pEmpresa, int pIdGerenciadoraRisco)
        {
            object[] results = Invoke("ImportarModelos", new object[] { pGrupo, pEmpresa, pIdGerenciadoraRisco });
            return (RetornoWSDrateVio)results[0];
        }

        /// <summary>
        /// For ImportarOrgaoEmissorRG, the arguments are boxed into the object array in declaration
        /// order, which must match the parameter list for serialization.
        /// </summary>
        [SoapDocumentMethod("DrateVio/ImportarOrgaoEmissorRG", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSDrateVio ImportarOrgaoEmissorRG(int pGrupo, int pEmpresa, int pIdGerenciadoraRisco)
        {
            object[] results = Invoke("ImportarOrgaoEmissorRG", new object[] { pGrupo, pEmpresa, pIdGerenciadoraRisco });
            return (RetornoWSDrateVio)results[0];
        }

        /// <summary>
        /// Literal use means the elements carry no SOAP encoding type attributes; the values appear
        /// as plain XML text, for example &lt;pGrupo&gt;3&lt;/pGrupo&gt;.
        /// </summary>
        [SoapDocumentMethod("DrateVio/ImportarPaises", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSDrateVio ImportarPaises(int pGrupo, int pEmpresa, int pIdGerenciadoraRisco)
        {
            object[] results = Invoke("ImportarPaises", new object[] { pGrupo, pEmpresa, pIdGerenciadoraRisco });
            return (RetornoWSDrateVio)results[0];
        }

        /// <summary>
        /// For ImportarProdutos, the integers are value types with no Specified flag, so each one
        /// is always sent, even when it is 0.
        /// </summary>
        [SoapDocumentMethod("DrateVio/ImportarProdutos", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSDrateVio ImportarProdutos(int pGrupo, int pEmpresa, int pIdGerenciadoraRisco)
        {
            object[] results = Invoke("ImportarProdutos", new object[] { pGrupo, pEmpresa, pIdGerenciadoraRisco });
            return (RetornoWSDrateVio)results[0];
        }

        /// <summary>
        /// ImportarRotas returns the same RetornoWSDrateVio as every other operation here, so one
        /// routine can handle the results of any of them.
        /// </summary>
        [SoapDocumentMethod("DrateVio/ImportarRotas", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSDrateVio ImportarRotas(int pGrupo, int pEmpresa, int pIdGerenciadoraRisco)
        {
            object[] results = Invoke("ImportarRotas", new object[] { pGrupo, pEmpresa, pIdGerenciadoraRisco });
            return (RetornoWSDrateVio)results[0];
        }

        /// <summary>
        /// SOAPAction DrateVio/ImportarTipoCarroceria names the operation in the HTTP header, and
        /// the body's wrapper element carries the same name.
        /// </summary>
        [SoapDocumentMethod("DrateVio/ImportarTipoCarroceria", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSDrateVio ImportarTipoCarroceria(int pGrupo, int pEmpresa, int pIdGerenciadoraRisco)
        {
            object[] results = Invoke("ImportarTipoCarroceria", new object[] { pGrupo, pEmpresa, pIdGerenciadoraRisco });
            return (RetornoWSDrateVio)results[0];
        }

        /// <summary>
        /// The Invoke string ImportarTiposVeiculos must match the method name exactly, plural
        /// included.
        /// </summary>
        [SoapDocumentMethod("DrateVio/ImportarTiposVeiculos", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSDrateVio ImportarTiposVeiculos(int pGrupo, int pEmpresa, int pIdGerenciadoraRisco)
        {
            object[] results = Invoke("ImportarTiposVeiculos", new object[] { pGrupo, pEmpresa, pIdGerenciadoraRisco });
            return (RetornoWSDrateVio)results[0];
        }

        /// <summary>
        /// For ImportarUF, the three integers are passed through unchanged; the client applies no
        /// range check, so negative values reach the server.
        /// </summary>
        [SoapDocumentMethod("DrateVio/ImportarUF", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSDrateVio ImportarUF(int pGrupo, int pEmpresa, int pIdGerenciadoraRisco)
        {
            object[] results = Invoke("ImportarUF", new object[] { pGrupo, pEmpresa, pIdGerenciadoraRisco });
            return (RetornoWSDrateVio)results[0];
        }

        /// <summary>
        /// Invoke builds the envelope, posts it to Url and parses the reply on this thread; a
        /// transport failure surfaces as a WebException.
        /// </summary>
        [SoapDocumentMethod("DrateVio/ImportarEstadoCivil", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSDrateVio ImportarEstadoCivil(int pGrupo, int pEmpresa, int pIdGerenciadoraRisco)
        {
            object[] results = Invoke("ImportarEstadoCivil", new object[] { pGrupo, pEmpresa, pIdGerenciadoraRisco });
            return (RetornoWSDrateVio)results[0];
        }

        /// <summary>
        /// No element names are given in the attribute, so the request wrapper is
        /// ImportarTipoEndereco and the reply is read from ImportarTipoEnderecoResponse.
        /// </summary>
        [SoapDocumentMethod("DrateVio/ImportarTipoEndereco", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSDrateVio ImportarTipoEndereco(int pGrupo, int pEmpresa, int pIdGerenciadoraRisco)
        {
            object[] results = Invoke("ImportarTipoEndereco", new object[] { pGrupo, pEmpresa, pIdGerenciadoraRisco });
            return (RetornoWSDrateVio)results[0];
        }

        /// <summary>
        /// The wrapper request element is named ImportarTipoSituacaoResidencia by default, since
        /// the attribute gives no RequestElementName.
        /// </summary>
        [SoapDocumentMethod("DrateVio/ImportarTipoSituacaoResidencia", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSDrateVio ImportarTipoSituacaoResidencia(int pGrupo, int pEmpresa, int pIdGerenciadoraRisco)
        {
            object[] results = Invoke("ImportarTipoSituacaoResidencia", new object[] { pGrupo, pEmpresa, pIdGerenciadoraRisco });
            return (RetornoWSDrateVio)results[0];
        }

        /// <summary>
        /// ImportarTipoRelacionamento takes the same three arguments; a null result passes the cast
        /// and reaches the caller as null.
        /// </summary>
        [SoapDocumentMethod("DrateVio/ImportarTipoRelacionamento", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSDrateVio ImportarTipoRelacionamento(int pGrupo, int pEmpresa, int pIdGerenciadoraRisco)
        {
            object[] results = Invoke("ImportarTipoRelacionamento", new object[] { pGrupo, pEmpresa, pIdGerenciadoraRisco });
            return (RetornoWSDrateVio)results[0];
        }

        /// <summary>
        /// ImportarFiliais puts only the three integers in the body; any authentication comes from
        /// base-class settings such as Credentials.
        /// </summary>
        [SoapDocumentMethod("DrateVio/ImportarFiliais", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSDrateVio ImportarFiliais(int pGrupo, int pEmpresa, int pIdGerenciadoraRisco)
        {
            object[] results = Invoke("ImportarFiliais", new object[] { pGrupo, pEmpresa, pIdGerenciadoraRisco });
            return (RetornoWSDrateVio)results[0];
        }

        /// <summary>
        /// Calls to ImportarPerfilSeguranca on one instance reuse its Url, Timeout and Credentials,
        /// so set them once before calling any operation.
        /// </summary>
        [SoapDocumentMethod("DrateVio/ImportarPerfilSeguranca", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSDrateVio ImportarPerfilSeguranca(int pGrupo, int pEmpresa, int pIdGerenciadoraRisco)
        {
            object[] results = Invoke("ImportarPerfilSeguranca", new object[] { pGrupo, pEmpresa, pIdGerenciadoraRisco });
            return (RetornoWSDrateVio)results[0];
        }

        /// <summary>
        /// For ImportarTipoOperacao, the reply is read into a RetornoWSDrateVio; XmlSerializer
        /// skips reply elements that this type does not declare.
        /// </summary>
        [SoapDocumentMethod("DrateVio/ImportarTipoOperacao", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSDrateVio ImportarTipoOperacao(int pGrupo, int pEmpresa, int pIdGerenciadoraRisco)
        {
            object[] results = Invoke("ImportarTipoOperacao", new object[] { pGrupo, pEmpresa, pIdGerenciadoraRisco });
            return (RetornoWSDrateVio)results[0];
        }

        /// <summary>
        /// ImportarApolice is the last of the twenty operations; like the others it blocks until
        /// the reply or the timeout, then returns the cast result.
        /// </summary>
        [SoapDocumentMethod("DrateVio/ImportarApolice", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSDrateVio ImportarApolice(int pGrupo, int pEmpresa, int pIdGerenciadoraRisco)
        {
            object[] results = Invoke("ImportarApolice", new object[] { pGrupo, pEmpresa, pIdGerenciadoraRisco });
            return (RetornoWSDrateVio)results[0];
        }
    }
}
