/*
 * Declares IEDIWS, the contract of a WCF REST service whose operations are all reached by HTTP
 * GET. Each route starts with a fixed segment, followed by variable segments that WCF binds by
 * name to string parameters. Because every operation uses the Bare body style, each result is
 * serialized as the body root without a wrapper element. No request body is read, so every input,
 * including keys and free-text justifications, travels in the URL. Many routes, though not all,
 * start their variables with chaveAcessoWS. The contract holds no state and imposes no order of
 * calls.
 */
using Repositorio.Entidades.SolreZo.Exportacao;
using Repositorio.Services.WS.Drateviovirtual2;
using Repositorio.Services.WS.Interno;
using Services.WS.SolriRa;
using Services.WS.Fusion;
using Services.WS.GNRE;
using Services.WS.NFSe;
using Services.WS.REINF;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Xml;

namespace SolreZo
{
    /// <summary>
    /// With no Name set on ServiceContract, the contract takes the interface name IEDIWS, not the
    /// file's name, so endpoint configuration must refer to SolreZo.IEDIWS.
    /// </summary>
    [ServiceContract]
    public interface IEDIWS
    {
        #region Reinf

        /// <summary>
        /// All seven inputs sit in the path, so a value with an unescaped '/' splits into extra
        /// segments and the URL no longer matches this template.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "processalotereinf/{chaveAcessoWS}/{grupo}/{empresa}/{uf}/{tipoDocumento}/{numeroLote}/{codigoUsuario}")]
        Services.WS.REINF.RetornoWSDrateVio ProcessaLoteReinf(string chaveAcessoWS, string grupo, string empresa, string uf, string tipoDocumento, string numeroLote, string codigoUsuario);

        /// <summary>
        /// The REINF qualifier on the return type is needed because the GNRE and SolriRa
        /// namespaces, also imported, each declare a RetornoWSDrateVio, so the short name would be
        /// ambiguous.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "processadeclaracaoreinf/{chaveAcessoWS}/{grupo}/{empresa}/{idDeclaracao}/{codigoUsuario}")]
        Services.WS.REINF.RetornoWSDrateVio ProcessaDeclaracaoReinf(string chaveAcessoWS, string grupo, string empresa, string idDeclaracao, string codigoUsuario);

        /// <summary>
        /// Takes the same five variable segments as ProcessaDeclaracaoReinf; only the fixed first
        /// segment tells the two routes apart.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "consultaretornofechamento/{chaveAcessoWS}/{grupo}/{empresa}/{idDeclaracao}/{codigoUsuario}")]
        Services.WS.REINF.RetornoWSDrateVio ConsultaRetornoFechamento(string chaveAcessoWS, string grupo, string empresa, string idDeclaracao, string codigoUsuario);

        #endregion

        #region Drateviovirtual2

        /// <summary>
        /// Has no chaveAcessoWS segment. For example, EnviarEventoCCe/1/2/SP/10 binds grupo "1",
        /// empresa "2", uf "SP" and numeroLote "10", all as strings, since UriTemplate path
        /// variables must be string typed.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "EnviarEventoCCe/{grupo}/{empresa}/{uf}/{numeroLote}")]
        RetornoDrateVioVirtual2 EnviarEventoCCe(string grupo, string empresa, string uf, string numeroLote);


        /// <summary>
        /// Eleven path variables. dtEmissao is a single segment, so a date written with '/'
        /// separators would break matching. The string result is serialized in the endpoint's
        /// response format rather than written as raw text.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "ExportXmlDynamic/{finalidade}/{tipoDocumento}/{grupo}/{empresa}/{filial}/{unidade}/{cnpjCpfCodigo}/{dtEmissao}/{diferenciadorNumero}/{serie}/{numeroSequencia}")]
        string ExportXmlDynamic(string finalidade, string tipoDocumento, string grupo, string empresa, string filial, string unidade, string cnpjCpfCodigo, string dtEmissao, string diferenciadorNumero, string serie, string numeroSequencia);

        /// <summary>
        /// Three segments: the service key, the document type and the document key, returning the
        /// result as a serialized string.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "ExportXml/{chaveAcessoWS}/{tipoDocumento}/{chaveAcessoDocumento}")]
        string ExportXml(string chaveAcessoWS, string tipoDocumento, string chaveAcessoDocumento);

        /// <summary>
        /// Same three segments and return type as ExportXml; only the fixed route segment differs.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "ExportXmlCancelamento/{chaveAcessoWS}/{tipoDocumento}/{chaveAcessoDocumento}")]
        string ExportXmlCancelamento(string chaveAcessoWS, string tipoDocumento, string chaveAcessoDocumento);

        /// <summary>
        /// justificativa is free text carried in the path, so the caller must percent-encode it,
        /// and it must not contain an unescaped '/'. {chaveAcessoWs} binds to chaveAcessoWs by
        /// name.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "CancelamentoDocumentoEletronico/{chaveAcessoWs}/{tipoDocumento}/{grupo}/{empresa}/{filial}/{unidade}/{cnpjCpfCodigo}/{diferenciadorNumero}/{serie}/{numeroSequencia}/{codigoUsuario}/{justificativa}")]
        RetornoDrateVioVirtual2Simples CancelamentoDocumentoEletronico(string chaveAcessoWs, string tipoDocumento, string grupo, string empresa, string filial, string unidade, string cnpjCpfCodigo, string diferenciadorNumero, string serie, string numeroSequencia, string codigoUsuario, string justificativa);

        /// <summary>
        /// Template variables bind to parameters by name, ignoring case, so {UF} binds to UF.
        /// Renaming either side without the other makes the host reject the contract when it loads.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "EnviarLoteDocumentoEletronicoLote/{chaveAcessoWS}/{grupo}/{empresa}/{UF}/{tipoDocumento}/{numeroLote}")]
        RetornoDrateVioVirtual2 EnviarLoteDocumentoEletronicoLote(string chaveAcessoWS, string grupo, string empresa, string UF, string tipoDocumento, string numeroLote);

        /// <summary>
        /// Returns the same RetornoDrateVioVirtual2 type as the lot send, but is addressed by
        /// numeroRecibo and the filial/unidade pair instead of a lot number.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "RetornoRececaoDocumentoEletronicoLote/{chaveAcessoWS}/{tipoDocumento}/{grupo}/{empresa}/{filial}/{unidade}/{numeroRecibo}")]
        RetornoDrateVioVirtual2 RetornoRececaoDocumentoEletronicoLote(string chaveAcessoWS, string tipoDocumento, string grupo, string empresa, string filial, string unidade, string numeroRecibo);

        /// <summary>
        /// ResponseFormat Xml forces an XML response whatever the endpoint default, and the
        /// returned XmlElement is written as the body element itself.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
                   BodyStyle = WebMessageBodyStyle.Bare,
                   ResponseFormat = WebMessageFormat.Xml,
                   UriTemplate = "ConsultarDocumentoEletronico/{chaveAcessoWS}/{chaveAcessoDocumento}")]
        XmlElement ConsultarDocumentoEletronico(string chaveAcessoWS, string chaveAcessoDocumento);

        /// <summary>
        /// Same XML output as ConsultarDocumentoEletronico, with grupo, empresa, filial and unidade
        /// placed before the document key.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
                   BodyStyle = WebMessageBodyStyle.Bare,
                   ResponseFormat = WebMessageFormat.Xml,
                   UriTemplate = "ConsultarDocumentoEletronicoTerceiro/{chaveAcessoWS}/{grupo}/{empresa}/{filial}/{unidade}/{chaveAcessoDocumento}")]
        XmlElement ConsultarDocumentoEletronicoTerceiro(string chaveAcessoWS, string grupo, string empresa, string filial, string unidade, string chaveAcessoDocumento);

        /// <summary>
        /// The template variable {chaveAcessoDocumenento} binds only because the parameter has
        /// exactly the same spelling, so the two must change together.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "SincronizarDocumentoEletronico/{chaveAcessoWS}/{chaveAcessoDocumenento}")]
        RetornoDrateVioVirtual2Simples SincronizarDocumentoEletronico(string chaveAcessoWS, string chaveAcessoDocumenento);

        /// <summary>
        /// Same two segments as SincronizarDocumentoEletronico, with the same simple result type.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "SincronizarEventos/{chaveAcessoWS}/{chaveAcessoDocumento}")]
        RetornoDrateVioVirtual2Simples SincronizarEventos(string chaveAcessoWS, string chaveAcessoDocumento);

        /// <summary>
        /// Acts on one document key and returns a single result, unlike InutilizarLote.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "InutilizarDocumento/{chaveAcessoWS}/{tipoDocumento}/{chaveAcesso}/{justificativa}")]
        RetornoDrateVioVirtual2Simples InutilizarDocumento(string chaveAcessoWS, string tipoDocumento, string chaveAcesso, string justificativa);

        /// <summary>
        /// Returns a list of the simple result type. With the Bare style the list is the body root,
        /// so an empty list is still a well-formed response.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "InutilizarLote/{chaveAcessoWS}/{tipoDocumento}/{grupo}/{empresa}/{UF}/{numeroLote}/{justificativa}")]
        List<RetornoDrateVioVirtual2Simples> InutilizarLote(string chaveAcessoWS, string tipoDocumento, string grupo, string empresa, string UF, string numeroLote, string justificativa);

        /// <summary>
        /// Twelve variables. ano, numeroInicial and numeroFinal arrive as strings, and the contract
        /// checks neither that they are numeric nor that numeroInicial is at most numeroFinal.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "InutilizarFaixa/{chaveAcessoWS}/{tipoDocumento}/{grupo}/{empresa}/{filial}/{unidade}/{serie}/{codigoUsuario}/{ano}/{numeroInicial}/{numeroFinal}/{justificativa}")]
        RetornoDrateVioVirtual2Simples InutilizarFaixa(string chaveAcessoWS, string tipoDocumento, string grupo, string empresa, string filial, string unidade, string serie, string codigoUsuario, string ano, string numeroInicial, string numeroFinal, string justificativa);

        /// <summary>
        /// Four segments and no chaveAcessoWS, so the route carries no service key.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "ConsultarNFeDestinatario/{grupo}/{empresa}/{filial}/{unidade}")]
        RetornoDrateVioVirtual2Simples ConsultarNFeDestinatario(string grupo, string empresa, string filial, string unidade);

        /// <summary>
        /// The fourth segment is usuarioMark, where ConsultarNFeDestinatario takes unidade.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "DownloadNFeDestinatario/{grupo}/{empresa}/{filial}/{usuarioMark}")]
        RetornoDrateVioVirtual2Simples DownloadNFeDestinatario(string grupo, string empresa, string filial, string usuarioMark);

        /// <summary>
        /// Same first three segments as DownloadNFeDestinatario; the distinct fixed segment keeps
        /// the two four-variable routes apart.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "DownloadNFeDestinatarioSeq/{grupo}/{empresa}/{filial}/{pSequencia}")]
        RetornoDrateVioVirtual2Simples DownloadNFeDestinatarioSeq(string grupo, string empresa, string filial, string pSequencia);

        /// <summary>
        /// Addressed by grupo, empresa, filial and a document chaveAcesso, with no service key.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "DownloadNFeDistribuicaoDFe/{grupo}/{empresa}/{filial}/{chaveAcesso}")]
        RetornoDrateVioVirtual2Simples DownloadNFeDistribuicaoDFe(string grupo, string empresa, string filial, string chaveAcesso);

        /// <summary>
        /// Six segments: service key, document type and the four-part grupo/empresa/filial/unidade
        /// scope.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "ConsultarStatusServico/{chaveAcessoWS}/{tipoDocumento}/{grupo}/{empresa}/{filial}/{unidade}")]
        RetornoDrateVioVirtual2Simples ConsultarStatusServico(string chaveAcessoWS, string tipoDocumento, string grupo, string empresa, string filial, string unidade);

        /// <summary>
        /// Same six segments as ConsultarStatusServico plus servicoVirtualContingencia. Callers
        /// must use the fixed segment exactly as written here.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "ConsultarStatusServicoVirtualContigencia/{chaveAcessoWS}/{tipoDocumento}/{grupo}/{empresa}/{filial}/{unidade}/{servicoVirtualContingencia}")]
        RetornoDrateVioVirtual2Simples ConsultarStatusServicoVirtualContigencia(string chaveAcessoWS, string tipoDocumento, string grupo, string empresa, string filial, string unidade, string servicoVirtualContingencia);

        #endregion

        #region GNRE

        /// <summary>
        /// Qualified with the GNRE namespace for the same ambiguity reason as the REINF operations.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "ProcessaLoteGNRE/{chaveAcessoWS}/{grupo}/{empresa}/{uf}/{numeroLote}")]
        Services.WS.GNRE.RetornoWSDrateVio ProcessaLoteGNRE(string chaveAcessoWS, string grupo, string empresa, string uf, string numeroLote);

        #endregion

        #region Diversos

        /// <summary>
        /// A fixed-only template with no variables; the string result is serialized like other
        /// string returns.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "Versao")]
        string Versao();

        /// <summary>
        /// Takes no input at all, not even a service key, and returns a bool.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "TesteWebService")]
        bool TesteWebService();

        #endregion

        #region Solrira

        /// <summary>
        /// The Solrira operations use p-prefixed parameters, and their template variables keep the
        /// prefix because binding is by name.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "CadastrarMotorista/{pGrupo}/{pEmpresa}/{pIdGR}/{pCnpjCpfCodigo}/{pCodigoUsuario}")]
        RetornoWSMotorista CadastrarMotorista(string pGrupo, string pEmpresa, string pIdGR, string pCnpjCpfCodigo, string pCodigoUsuario);

        /// <summary>
        /// Same shape as CadastrarMotorista, with pPlaca in place of pCnpjCpfCodigo, returning
        /// RetornoWSVeiculo.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "CadastrarVeiculo/{pGrupo}/{pEmpresa}/{pIdGR}/{pPlaca}/{pCodigoUsuario}")]
        RetornoWSVeiculo CadastrarVeiculo(string pGrupo, string pEmpresa, string pIdGR, string pPlaca, string pCodigoUsuario);

        /// <summary>
        /// Carries only the sequence and a free-text justification, which must be percent-encoded;
        /// the return type is qualified with SolriRa.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "CancelarGerenciamentoRisco/{pSequenciaGR}/{pJustificativa}")]
        Services.WS.SolriRa.RetornoWSDrateVio CancelarGerenciamentoRisco(string pSequenciaGR, string pJustificativa);

        /// <summary>
        /// A single-variable route addressed by pID.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "CancelarPreGerenciamentoRisco/{pID}")]
        Services.WS.SolriRa.RetornoWSDrateVio CancelarPreGerenciamentoRisco(string pID);

        /// <summary>
        /// A single-variable route addressed by pSequenciaGR.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "EnviarGerenciamentoRisco/{pSequenciaGR}")]
        Services.WS.SolriRa.RetornoWSDrateVio EnviarGerenciamentoRisco(string pSequenciaGR);

        /// <summary>
        /// Same single segment as EnviarGerenciamentoRisco; only the fixed segment differs.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "ConsultarStatusGerenciamentoRisco/{pSequenciaGR}")]
        Services.WS.SolriRa.RetornoWSDrateVio ConsultarStatusGerenciamentoRisco(string pSequenciaGR);

        /// <summary>
        /// Same pID route shape as CancelarPreGerenciamentoRisco.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "EnviarPreGerenciamentoRisco/{pID}")]
        Services.WS.SolriRa.RetornoWSDrateVio EnviarPreGerenciamentoRisco(string pID);

        /// <summary>
        /// Same five segments as CadastrarMotorista.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "PesquisarMotorista/{pGrupo}/{pEmpresa}/{pIdGR}/{pCnpjCpfCodigo}/{pCodigoUsuario}")]
        RetornoWSMotorista PesquisarMotorista(string pGrupo, string pEmpresa, string pIdGR, string pCnpjCpfCodigo, string pCodigoUsuario);

        /// <summary>
        /// Same five segments as CadastrarVeiculo.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "PesquisarVeiculo/{pGrupo}/{pEmpresa}/{pIdGR}/{pPlaca}/{pCodigoUsuario}")]
        RetornoWSVeiculo PesquisarVeiculo(string pGrupo, string pEmpresa, string pIdGR, string pPlaca, string pCodigoUsuario);

        /// <summary>
        /// Same segments and return type as PesquisarMotorista.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "ConsultarResultadoPesquisaMotorista/{pGrupo}/{pEmpresa}/{pIdGR}/{pCnpjCpfCodigo}/{pCodigoUsuario}")]
        RetornoWSMotorista ConsultarResultadoPesquisaMotorista(string pGrupo, string pEmpresa, string pIdGR, string pCnpjCpfCodigo, string pCodigoUsuario);

        /// <summary>
        /// Same segments and return type as PesquisarVeiculo.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "ConsultarResultadoPesquisaVeiculo/{pGrupo}/{pEmpresa}/{pIdGR}/{pPlaca}/{pCodigoUsuario}")]
        RetornoWSVeiculo ConsultarResultadoPesquisaVeiculo(string pGrupo, string pEmpresa, string pIdGR, string pPlaca, string pCodigoUsuario);

        /// <summary>
        /// Returns RetornoWSDocumento, addressed by pSequenciaGR alone.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "DownloadImpressaoGerenciamentoRisco/{pSequenciaGR}")]
        RetornoWSDocumento DownloadImpressaoGerenciamentoRisco(string pSequenciaGR);

        /// <summary>
        /// Scoped by grupo and empresa plus a risk-manager id and a consultation code.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "DownloadImpressaoDocumentoPesquisa/{pGrupo}/{pEmpresa}/{pIdGerenciadoraRisco}/{pCodigoPesquisaConsulta}/{pCodigoUsuario}")]
        RetornoWSDocumento DownloadImpressaoDocumentoPesquisa(string pGrupo, string pEmpresa, string pIdGerenciadoraRisco, string pCodigoPesquisaConsulta, string pCodigoUsuario);

        /// <summary>
        /// Eleven variables. pTestarSensorTemperatura and pDtAgendamento arrive as strings, so the
        /// date must avoid '/' to keep matching.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "IncluirCheckList/{pGrupo}/{pEmpresa}/{pIdGerenciadoraRisco}/{pTipoCheckList}/{pDtAgendamento}/{pVeiculo}/{pCarreta1}/{pCarreta2}/{pCarreta3}/{pTestarSensorTemperatura}/{pCodigoUsuario}")]
        RetornoWSVeiculo IncluirCheckList(string pGrupo, string pEmpresa, string pIdGerenciadoraRisco, string pTipoCheckList, string pDtAgendamento, string pVeiculo, string pCarreta1, string pCarreta2, string pCarreta3, string pTestarSensorTemperatura, string pCodigoUsuario);

        /// <summary>
        /// A single segment carrying the id pIdGerarResultadoCheckList.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
                 BodyStyle = WebMessageBodyStyle.Bare,
                 UriTemplate = "GerarResultadoCheckList/{pIdGerarResultadoCheckList}")]
        RetornoWSVeiculo GerarResultadoCheckList(string pIdGerarResultadoCheckList);


        /// <summary>
        /// Twenty-six path variables make this a long URL, so host URL length limits apply.
        /// pCarga_valor and the count fields come in as strings.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "PesquisarMotoristaFicha/{pGrupo}/{pEmpresa}/{pFilial}/{pUnidade}/{pIdGR}/{pCnpjCpfCodigo}/{pCodigoUsuario}/{pVeiculo}/{pCarreta1}/{pCarreta2}/{pCarreta3}/{pCarga_tipo}/{pCarga_valor}/{pPais_origem}/{pUf_origem}/{pCidade_origem}/{pPais_destino}/{pUf_destino}/{pCidade_destino}/{pFoi_vitima_de_roubo}/{pJa_sofreu_acidente}/{pTransportou_empresa}/{pCnpj_embarcador}/{pQtd_vezes_roubado}/{pQtd_acidentes}/{pQtd_tempo_transportou_empresa}")]
        RetornoWSMotorista PesquisarMotoristaFicha(string pGrupo, string pEmpresa, string pFilial, string pUnidade, string pIdGR, string pCnpjCpfCodigo, string pCodigoUsuario, string pVeiculo, string pCarreta1, string pCarreta2, string pCarreta3, string pCarga_tipo, string pCarga_valor, string pPais_origem, string pUf_origem, string pCidade_origem, string pPais_destino, string pUf_destino, string pCidade_destino, string pFoi_vitima_de_roubo, string pJa_sofreu_acidente, string pTransportou_empresa, string pCnpj_embarcador, string pQtd_vezes_roubado, string pQtd_acidentes, string pQtd_tempo_transportou_empresa);

        /// <summary>
        /// Takes the first nineteen segments of PesquisarMotoristaFicha, ending at pCidade_destino,
        /// and omits its last seven.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "ConsultarResultadoPesquisaMotoristaFicha/{pGrupo}/{pEmpresa}/{pFilial}/{pUnidade}/{pIdGR}/{pCnpjCpfCodigo}/{pCodigoUsuario}/{pVeiculo}/{pCarreta1}/{pCarreta2}/{pCarreta3}/{pCarga_tipo}/{pCarga_valor}/{pPais_origem}/{pUf_origem}/{pCidade_origem}/{pPais_destino}/{pUf_destino}/{pCidade_destino}")]
        RetornoWSMotorista ConsultarResultadoPesquisaMotoristaFicha(string pGrupo, string pEmpresa, string pFilial, string pUnidade, string pIdGR, string pCnpjCpfCodigo, string pCodigoUsuario, string pVeiculo, string pCarreta1, string pCarreta2, string pCarreta3, string pCarga_tipo, string pCarga_valor, string pPais_origem, string pUf_origem, string pCidade_origem, string pPais_destino, string pUf_destino, string pCidade_destino);

        #endregion

        #region Certificado

        /// <summary>
        /// Takes no input and returns a list of Certificado as the body root.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "GetCertificados")]
        List<Certificado> GetCertificados();

        #endregion

        #region Averbacao

        /// <summary>
        /// Fully qualified because Repositorio.Services.WS.Averbacao is not imported.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "Averbar/{chaveAcessoWS}/{grupo}/{empresa}/{sequenciaAverbacao}")]
        Repositorio.Services.WS.Averbacao.RetornoWSDrateVio Averbar(string chaveAcessoWS, string grupo, string empresa, string sequenciaAverbacao);

        #endregion

        #region NFSe

        /// <summary>
        /// Uses the generic fixed segment Enviar. Templates share one URI space per endpoint, so
        /// another GET with an equivalent template would clash when the host loads.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "Enviar/{grupo}/{empresa}/{filial}/{unidade}/{diferenciadornumero}/{serie}/{numero}")]
        RetornoNFSe Enviar(string grupo, string empresa, string filial, string unidade, string diferenciadornumero, string serie, string numero);

        /// <summary>
        /// Same seven segments as Enviar, with the same RetornoNFSe result.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "ProcessarRetornoNFSe/{grupo}/{empresa}/{filial}/{unidade}/{diferenciadornumero}/{serie}/{numero}")]
        RetornoNFSe ProcessarRetornoNFSe(string grupo, string empresa, string filial, string unidade, string diferenciadornumero, string serie, string numero);

        /// <summary>
        /// A single pID segment, returning RetornoNFSe.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "ImportarXMLNFSeTerceiroMigrate/{pID}")]
        RetornoNFSe ImportarXMLNFSeTerceiroMigrate(string pID);

        #endregion
    }
}
