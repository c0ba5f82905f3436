/*
 * Declares a web HTTP WCF contract whose GET routes all begin with grupo, empresa and
 * idRastreadora and all return RetRastreadora. The last segment differs by route: teclado, placa,
 * pCodigoConta, or none. No operation reads a body, and every parameter is a string because path
 * variables bind only to strings.
 */
using System;using System.Collections.Generic;using System.Linq;using System.Runtime.Serialization;using System.ServiceModel;using System.Text;using System.ServiceModel.Web;using Repositorio.Entidades.SolreZo.Rastreadora;
namespace SolreZo
{
    [ServiceContract]
    public interface IRastreadora
    {
        [OperationContract(Name = "ObterMacros")]
        [WebInvoke(Method = "GET", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "ObterMacros/{grupo}/{empresa}/{idRastreadora}/{teclado}")]
        RetRastreadora ObterMacros(string grupo, string empresa, string idRastreadora, string teclado);

        /// <summary>
        /// AutorizarVeiculo and RemoverAutorizarVeiculo take identical segments, so the leading
        /// literal alone decides which operation runs.
        /// </summary>
        [OperationContract(Name = "AutorizarVeiculo")]
        [WebInvoke(Method = "GET", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "AutorizarVeiculo/{grupo}/{empresa}/{idRastreadora}/{placa}")]
        RetRastreadora AutorizarVeiculo(string grupo, string empresa, string idRastreadora, string placa);

        [OperationContract(Name = "RemoverAutorizarVeiculo")]
        [WebInvoke(Method = "GET", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "RemoverAutorizarVeiculo/{grupo}/{empresa}/{idRastreadora}/{placa}")]
        RetRastreadora RemoverAutorizarVeiculo(string grupo, string empresa, string idRastreadora, string placa);

        /// <summary>
        /// With only three segments, this is the shortest route here, and no key beyond
        /// idRastreadora is needed.
        /// </summary>
        [OperationContract(Name = "BuscarContasRastreadora")]
        [WebInvoke(Method = "GET", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "BuscarContasRastreadora/{grupo}/{empresa}/{idRastreadora}")]
        RetRastreadora BuscarContasRastreadora(string grupo, string empresa, string idRastreadora);

        /// <summary>
        /// Unlike the other parameters here, pCodigoConta keeps a p prefix, and the template
        /// variable must keep matching that name.
        /// </summary>
        [OperationContract(Name = "BuscarVeiculoContaRastreadora")]
        [WebInvoke(Method = "GET", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "BuscarVeiculoContaRastreadora/{grupo}/{empresa}/{idRastreadora}/{pCodigoConta}")]
        RetRastreadora BuscarVeiculoContaRastreadora(string grupo, string empresa, string idRastreadora, string pCodigoConta);
    }
}
