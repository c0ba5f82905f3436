/*
 * Declares a WCF service contract served over web HTTP. Each operation is reached by a URL whose
 * path segments bind by name to the method's string parameters, and its return value is serialized
 * as the response body. Most routes are GET and start with grupo and empresa, followed by keys
 * such as sequenciaPEF or filial, unidade and sequencia. Most return a single RetornoWSDrateVio,
 * some a list of them, and the toll, tag and RNTRC routes return RetornoWSRoterizacao or
 * RetornoWSTag. Only PagarMultiplasParcelas reads a request body. The contract holds no state; the
 * implementing class decides what each route does.
 */
using System;
using System.Collections.Generic;
using Repositorio.Entidades.SolreZo.PEF;
using System.ServiceModel;
using System.ServiceModel.Web;
using Services.WS.PEF;

namespace SolreZo
{
    /// <summary>
    /// The WebInvoke attributes only take effect on an endpoint using the web HTTP binding and
    /// behavior. Each OperationContract Name here equals its method name and fixes the wire name,
    /// so renaming a method alone leaves the operation name unchanged. Path variables in a
    /// UriTemplate bind only to string parameters, which is why every key, even sequenciaPEF, is
    /// typed string. No numeric format is enforced at this layer.
    /// </summary>
    [ServiceContract]
    public interface IPEF
    {
        //// Contratos de Frete

        [OperationContract(Name = "EnviarContratoFrete")]
        [WebInvoke(Method = "GET", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "EnviarContratoFrete/{grupo}/{empresa}/{sequenciaPEF}")]
        RetornoWSDrateVio EnviarContratoFrete(string grupo, string empresa, string sequenciaPEF);

        /// <summary>
        /// Same segments as the route above: grupo, empresa and sequenciaPEF. Only the leading
        /// literal tells the two routes apart.
        /// </summary>
        [OperationContract(Name = "EnviarPagamentoAvulso")]
        [WebInvoke(Method = "GET", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "EnviarPagamentoAvulso/{grupo}/{empresa}/{sequenciaPEF}")]
        RetornoWSDrateVio EnviarPagamentoAvulso(string grupo, string empresa, string sequenciaPEF);

        /// <summary>
        /// The third segment is usuarioEmissor rather than a sequence. The result is a list of
        /// RetornoWSDrateVio, so callers must handle several results, including an empty list.
        /// </summary>
        [OperationContract(Name = "EnviarContratosFretePendentes")]
        [WebInvoke(Method = "GET", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "EnviarContratosFretePendentes/{grupo}/{empresa}/{usuarioEmissor}")]
        List<RetornoWSDrateVio> EnviarContratosFretePendentes(string grupo, string empresa, string usuarioEmissor);

        /// <summary>
        /// motivoCancelamento travels as a path segment, so the caller must URL-encode it. An
        /// unencoded slash would split it into extra segments and the request would not match this
        /// template.
        /// </summary>
        [OperationContract(Name = "CancelarContratoFrete")]
        [WebInvoke(Method = "GET", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "CancelarContratoFrete/{grupo}/{empresa}/{sequenciaPEF}/{motivoCancelamento}")]
        RetornoWSDrateVio CancelarContratoFrete(string grupo, string empresa, string sequenciaPEF, string motivoCancelamento);

        /// <summary>
        /// The free-text motivoInterromper is again the last path segment and follows the same
        /// encoding rule as the cancel route.
        /// </summary>
        [OperationContract(Name = "InterromperContratoFrete")]
        [WebInvoke(Method = "GET", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "InterromperContratoFrete/{grupo}/{empresa}/{sequenciaPEF}/{motivoInterromper}")]
        RetornoWSDrateVio InterromperContratoFrete(string grupo, string empresa, string sequenciaPEF, string motivoInterromper);

        /// <summary>
        /// These parameter names carry a p prefix. Template variables must match parameter names,
        /// so renaming one side needs the same rename on the other.
        /// </summary>
        [OperationContract(Name = "LiberarViagemContratoFrete")]
        [WebInvoke(Method = "GET", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "LiberarViagemContratoFrete/{pGrupo}/{pEmpresa}/{pSequenciaPEF}")]
        RetornoWSDrateVio LiberarViagemContratoFrete(string pGrupo, string pEmpresa, string pSequenciaPEF);

        [OperationContract(Name = "ConsultarContratoFrete")]
        [WebInvoke(Method = "GET", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "ConsultarContratoFrete/{grupo}/{empresa}/{sequenciaPEF}")]
        RetornoWSDrateVio ConsultarContratoFrete(string grupo, string empresa, string sequenciaPEF);

        [OperationContract(Name = "AtualizarContratoFrete")]
        [WebInvoke(Method = "GET", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "AtualizarContratoFrete/{grupo}/{empresa}/{sequenciaPEF}")]
        RetornoWSDrateVio AtualizarContratoFrete(string grupo, string empresa, string sequenciaPEF);

        [OperationContract(Name = "EncerrarContratoFrete")]
        [WebInvoke(Method = "GET", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "EncerrarContratoFrete/{grupo}/{empresa}/{sequenciaPEF}")]
        RetornoWSDrateVio EncerrarContratoFrete(string grupo, string empresa, string sequenciaPEF);

        [OperationContract(Name = "RetificarContratoFrete")]
        [WebInvoke(Method = "GET", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "RetificarContratoFrete/{grupo}/{empresa}/{sequenciaPEF}")]
        RetornoWSDrateVio RetificarContratoFrete(string grupo, string empresa, string sequenciaPEF);

        [OperationContract(Name = "AlterarValoresContratoFrete")]
        [WebInvoke(Method = "GET", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "AlterarValoresContratoFrete/{grupo}/{empresa}/{sequenciaPEF}")]
        RetornoWSDrateVio AlterarValoresContratoFrete(string grupo, string empresa, string sequenciaPEF);

        /// <summary>
        /// pDocumentoViagem is a fourth key after sequenciaPEF. The return type is
        /// RetornoWSDrateVio rather than a Stream, so the response is the serialized object, not
        /// raw file bytes.
        /// </summary>
        [OperationContract(Name = "ContratoFretePDF")]
        [WebInvoke(Method = "GET", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "ContratoFretePDF/{grupo}/{empresa}/{sequenciaPEF}/{pDocumentoViagem}")]
        RetornoWSDrateVio ContratoFretePDF(string grupo, string empresa, string sequenciaPEF, string pDocumentoViagem);

        /// <summary>
        /// Keyed by administradoraPEF in place of sequenciaPEF, so no single contract sequence is
        /// addressed.
        /// </summary>
        [OperationContract(Name = "ImportarOperacao")]
        [WebInvoke(Method = "GET", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "ImportarOperacao/{grupo}/{empresa}/{administradoraPEF}")]
        RetornoWSDrateVio ImportarOperacao(string grupo, string empresa, string administradoraPEF);

        /// <summary>
        /// pDataConsulta is a date carried as text in the path, and this contract fixes no format
        /// for it. Caller and implementation must agree on a form without slashes, since a slash
        /// would add a segment.
        /// </summary>
        [OperationContract(Name = "ImportarConciliacaoFinanceira")]
        [WebInvoke(Method = "GET", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "ImportarConciliacaoFinanceira/{pUsuario}/{pGrupo}/{pEmpresa}/{pAdministradoraPEF}/{pDataConsulta}")]
        RetornoWSDrateVio ImportarConciliacaoFinanceira(string pUsuario, string pGrupo, string pEmpresa, string pAdministradoraPEF, string pDataConsulta);

        /// <summary>
        /// From here, parcel routes key by grupo, empresa, filial, unidade and sequencia instead of
        /// sequenciaPEF. This one adds situacaoParcela as a sixth segment.
        /// </summary>
        [OperationContract(Name = "AlterarSituacaoParcela")]
        [WebInvoke(Method = "GET", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "AlterarSituacaoParcela/{grupo}/{empresa}/{filial}/{unidade}/{sequencia}/{situacaoParcela}")]
        RetornoWSDrateVio AlterarSituacaoParcela(string grupo, string empresa, string filial, string unidade, string sequencia, string situacaoParcela);

        [OperationContract(Name = "PagarParcela")]
        [WebInvoke(Method = "GET", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "PagarParcela/{grupo}/{empresa}/{filial}/{unidade}/{sequencia}")]
        RetornoWSDrateVio PagarParcela(string grupo, string empresa, string filial, string unidade, string sequencia);

        /// <summary>
        /// This is the only POST in this contract. envPagarMultiplasParcelas is deserialized from
        /// the raw JSON body, and retPagarMultiplasParcelas is written back as JSON. With a bare
        /// body style the JSON must be the object itself, not wrapped in a property named after the
        /// parameter, and only one body parameter is allowed.
        /// </summary>
        [OperationContract(Name = "PagarMultiplasParcelas")]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "PagarMultiplasParcelas")]
        retPagarMultiplasParcelas PagarMultiplasParcelas(envPagarMultiplasParcelas pParcelas);

        /// <summary>
        /// usuarioMark takes the place of sequencia, and the list result means several answers can
        /// come back from one call.
        /// </summary>
        [OperationContract(Name = "PagarParcelasMarcadas")]
        [WebInvoke(Method = "GET", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "PagarParcelasMarcadas/{grupo}/{empresa}/{filial}/{unidade}/{usuarioMark}")]
        List<RetornoWSDrateVio> PagarParcelasMarcadas(string grupo, string empresa, string filial, string unidade, string usuarioMark);

        [OperationContract(Name = "ConsultarSituacaoParcela")]
        [WebInvoke(Method = "GET", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "ConsultarSituacaoParcela/{grupo}/{empresa}/{filial}/{unidade}/{sequencia}")]
        RetornoWSDrateVio ConsultarSituacaoParcela(string grupo, string empresa, string filial, string unidade, string sequencia);

        [OperationContract(Name = "AtualizarSituacaoParcela")]
        [WebInvoke(Method = "GET", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "AtualizarSituacaoParcela/{grupo}/{empresa}/{filial}/{unidade}/{sequencia}")]
        RetornoWSDrateVio AtualizarSituacaoParcela(string grupo, string empresa, string filial, string unidade, string sequencia);

        /// <summary>
        /// Only four segments, with no sequencia, and a list result. The operation name and the
        /// route both keep the spelling Paracelas, and clients must use it exactly.
        /// </summary>
        [OperationContract(Name = "AtualizarSituacaoParacelasEmProcessamento")]
        [WebInvoke(Method = "GET", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "AtualizarSituacaoParacelasEmProcessamento/{grupo}/{empresa}/{filial}/{unidade}")]
        List<RetornoWSDrateVio> AtualizarSituacaoParacelasEmProcessamento(string grupo, string empresa, string filial, string unidade);

        [OperationContract(Name = "VerificaStatusParcelaAdiantamentosEfetivados")]
        [WebInvoke(Method = "GET", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "VerificaStatusParcelaAdiantamentosEfetivados/{grupo}/{empresa}/{filial}/{unidade}")]
        RetornoWSDrateVio VerificaStatusParcelaAdiantamentosEfetivados(string grupo, string empresa, string filial, string unidade);

        /// <summary>
        /// Nine segments after the literal make this the longest template in this contract, and the
        /// result type switches to RetornoWSRoterizacao.
        /// </summary>
        [OperationContract(Name = "BuscarValorValePedagio")]
        [WebInvoke(Method = "GET", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "BuscarValorValePedagio/{grupo}/{empresa}/{filial}/{unidade}/{categoriaVeiculo}/{trajeto}/{idaVolta}/{caminho}/{administradora}")]
        RetornoWSRoterizacao BuscarValorValePedagio(string grupo, string empresa, string filial, string unidade, string categoriaVeiculo, string trajeto, string idaVolta, string caminho, string administradora);

        [OperationContract(Name = "IncluirRota")]
        [WebInvoke(Method = "GET", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "IncluirRota/{grupo}/{empresa}/{filial}/{unidade}/{trajeto}/{administradora}")]
        RetornoWSRoterizacao IncluirRota(string grupo, string empresa, string filial, string unidade, string trajeto, string administradora);

        /// <summary>
        /// ConsultarTagPedagio is also declared in IValePedagio, with the same segment order but
        /// p-prefixed names. As separate contracts the two declarations do not clash.
        /// </summary>
        [OperationContract(Name = "ConsultarTagPedagio")]
        [WebInvoke(Method = "GET", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "ConsultarTagPedagio/{grupo}/{empresa}/{numeroTAG}/{placa}/{codigoCadastroFavorecido}/{administradora}")]
        RetornoWSTag ConsultarTagPedagio(string grupo, string empresa, string numeroTAG, string placa, string codigoCadastroFavorecido, string administradora);

        /// <summary>
        /// Takes nine segments, like BuscarValorValePedagio, ending with administradora, and
        /// returns RetornoWSTag.
        /// </summary>
        [OperationContract(Name = "IncluirAdesaoTagPedagio")]
        [WebInvoke(Method = "GET", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "IncluirAdesaoTagPedagio/{grupo}/{empresa}/{filial}/{unidade}/{codigoCadastroFavorecido}/{placa}/{categoriaVeiculo}/{numeroTAG}/{administradora}")]
        RetornoWSTag IncluirAdesaoTagPedagio(string grupo, string empresa, string filial, string unidade, string codigoCadastroFavorecido, string placa, string categoriaVeiculo, string numeroTAG, string administradora);

        /// <summary>
        /// Returns RetornoWSRoterizacao, the same type as the toll routes, although its key is
        /// codigoCadastro.
        /// </summary>
        [OperationContract(Name = "ConsultarRNTRC")]
        [WebInvoke(Method = "GET", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "ConsultarRNTRC/{grupo}/{empresa}/{filial}/{unidade}/{codigoCadastro}/{administradora}")]
        RetornoWSRoterizacao ConsultarRNTRC(string grupo, string empresa, string filial, string unidade, string codigoCadastro, string administradora);
    }
}
