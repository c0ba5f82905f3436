/*
 * Declares a web HTTP WCF contract of thirteen GET routes. No OperationContract here sets Name, so
 * each operation's contract name is its method name. Nine routes address a record by the same six
 * segments: pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorSequencia and pSequencia. Most of
 * those nine return RetornoValePedagio. The two import routes need only pGrupo and pEmpresa, and
 * the two tag routes take pPlaca and pAdministradora and return RetornoWSTag.
 */
using System;using System.Collections.Generic;using System.Linq;using System.Runtime.Serialization;using System.ServiceModel;using System.Text;using System.ServiceModel.Web;using Services.WS.ValePedagio;
namespace SolreZo
{
    [ServiceContract]
    public interface IValePedagio
    {
        /// <summary>
        /// Without a Name, renaming this method also renames the operation. The UriTemplate literal
        /// is separate, so the URL stays the same unless the template changes too.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "Transmitir/{pGrupo}/{pEmpresa}/{pFilial}/{pUnidade}/{pDiferenciadorSequencia}/{pSequencia}")]
        RetornoValePedagio Transmitir(string pGrupo, string pEmpresa, string pFilial, string pUnidade, string pDiferenciadorSequencia, string pSequencia);

        /// <summary>
        /// Identical segments to Transmitir, so only the literal Liberar routes a request here.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "Liberar/{pGrupo}/{pEmpresa}/{pFilial}/{pUnidade}/{pDiferenciadorSequencia}/{pSequencia}")]
        RetornoValePedagio Liberar(string pGrupo, string pEmpresa, string pFilial, string pUnidade, string pDiferenciadorSequencia, string pSequencia);

        [OperationContract]
        [WebInvoke(Method = "GET", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "Sincronizar/{pGrupo}/{pEmpresa}/{pFilial}/{pUnidade}/{pDiferenciadorSequencia}/{pSequencia}")]
        RetornoValePedagio Sincronizar(string pGrupo, string pEmpresa, string pFilial, string pUnidade, string pDiferenciadorSequencia, string pSequencia);

        /// <summary>
        /// Cancelar is the only six-key route with a seventh segment. pMotivo is free text in the
        /// path and must be URL-encoded, since a raw slash would add a segment and fail to match.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "Cancelar/{pGrupo}/{pEmpresa}/{pFilial}/{pUnidade}/{pDiferenciadorSequencia}/{pSequencia}/{pMotivo}")]
        RetornoValePedagio Cancelar(string pGrupo, string pEmpresa, string pFilial, string pUnidade, string pDiferenciadorSequencia, string pSequencia, string pMotivo);

        /// <summary>
        /// Takes only pGrupo and pEmpresa, so it is not tied to any single record.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "ImportarExtrato/{pGrupo}/{pEmpresa}")]
        RetornoValePedagio ImportarExtrato(string pGrupo, string pEmpresa);

        [OperationContract]
        [WebInvoke(Method = "GET", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "ImportarPracaPedagio/{pGrupo}/{pEmpresa}")]
        RetornoValePedagio ImportarPracaPedagio(string pGrupo, string pEmpresa);

        [OperationContract]
        [WebInvoke(Method = "GET", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "ConsultarCartao/{pGrupo}/{pEmpresa}/{pFilial}/{pUnidade}/{pDiferenciadorSequencia}/{pSequencia}")]
        RetornoValePedagio ConsultarCartao(string pGrupo, string pEmpresa, string pFilial, string pUnidade, string pDiferenciadorSequencia, string pSequencia);

        [OperationContract]
        [WebInvoke(Method = "GET", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "IncluirAtualizarCartao/{pGrupo}/{pEmpresa}/{pFilial}/{pUnidade}/{pDiferenciadorSequencia}/{pSequencia}")]
        RetornoValePedagio IncluirAtualizarCartao(string pGrupo, string pEmpresa, string pFilial, string pUnidade, string pDiferenciadorSequencia, string pSequencia);

        /// <summary>
        /// IPEF also declares BuscarValorValePedagio, with a different template and return type.
        /// Each contract resolves its own routes, so this one keeps the six record keys.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "BuscarValorValePedagio/{pGrupo}/{pEmpresa}/{pFilial}/{pUnidade}/{pDiferenciadorSequencia}/{pSequencia}")]
        RetornoValePedagio BuscarValorValePedagio(string pGrupo, string pEmpresa, string pFilial, string pUnidade, string pDiferenciadorSequencia, string pSequencia);

        /// <summary>
        /// The segment order matches IPEF's ConsultarTagPedagio, but these parameter names carry a
        /// p prefix, and the template variables must keep matching them.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "ConsultarTagPedagio/{pGrupo}/{pEmpresa}/{pNumeroTag}/{pPlaca}/{pCodigoCadastroFavorecido}/{pAdministradora}")]
        RetornoWSTag ConsultarTagPedagio(string pGrupo, string pEmpresa, string pNumeroTag, string pPlaca, string pCodigoCadastroFavorecido, string pAdministradora);

        [OperationContract]
        [WebInvoke(Method = "GET", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "PagarPedagio/{pGrupo}/{pEmpresa}/{pFilial}/{pUnidade}/{pDiferenciadorSequencia}/{pSequencia}")]
        RetornoValePedagio PagarPedagio(string pGrupo, string pEmpresa, string pFilial, string pUnidade, string pDiferenciadorSequencia, string pSequencia);

        /// <summary>
        /// Same six keys as the other record routes, but the result is a RetornoValePedagioRecibo
        /// instead of a RetornoValePedagio.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "ObterReciboValePedagio/{pGrupo}/{pEmpresa}/{pFilial}/{pUnidade}/{pDiferenciadorSequencia}/{pSequencia}")]
        RetornoValePedagioRecibo ObterReciboValePedagio(string pGrupo, string pEmpresa, string pFilial, string pUnidade, string pDiferenciadorSequencia, string pSequencia);

        /// <summary>
        /// Needs only pPlaca and pAdministradora after grupo and empresa, with no record keys.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "ConsultarSituacaoTagVeiculo/{pGrupo}/{pEmpresa}/{pPlaca}/{pAdministradora}")]
        RetornoWSTag ConsultarSituacaoTagVeiculo(string pGrupo, string pEmpresa, string pPlaca, string pAdministradora);
    }
}
