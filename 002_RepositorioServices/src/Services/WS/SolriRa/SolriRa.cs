/*
 * Synchronous SOAP client built on SoapHttpClientProtocol, with one public method per remote
 * operation and no fields of its own. Each method puts its arguments, in signature order, into an
 * object array and passes it to the inherited Invoke along with the operation name. Invoke
 * serializes a wrapped document/literal request in the DrateVio namespace, posts it, and
 * deserializes the reply. The method then casts the first result to one of the small Retorno
 * classes, which read only SituacaoEnvio and a message. Calls need no particular order, but they
 * share the inherited connection settings, and nothing here sets Url, so it must point at the
 * service before the first call.
 */
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace Services.WS.SolriRa
{
    /// <summary>
    /// Cliente SOAP do serviço SolriRa do EDIWS (DrateVio/EDIWS/SolriRa.asmx): gerenciamento de risco (gerenciadoras de risco).
    /// </summary>
    [WebServiceBinding(Name = "SolriRaSoap", Namespace = "DrateVio")]
    public class SolriRa : SoapHttpClientProtocol
    {
        /// <summary>
        /// The first argument becomes the SOAPAction header. With Wrapped, the request body is an
        /// element named after the operation with one child per parameter, named after the C#
        /// parameter, so renaming pCnpjCpfCodigo changes the XML that is sent.
        /// </summary>
        [SoapDocumentMethod("DrateVio/CadastrarMotorista", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSMotorista CadastrarMotorista(int pGrupo, int pEmpresa, int pIdGR, string pCnpjCpfCodigo, int pCodigoUsuario)
        {
            // Invoke looks this method up by the string name, so the string must match the C#
            // method name exactly. The array must list the arguments in signature order. A SOAP
            // fault comes back as SoapException and a transport failure as WebException; neither
            // is caught here.
            object[] results = Invoke("CadastrarMotorista", new object[] { pGrupo, pEmpresa, pIdGR, pCnpjCpfCodigo, pCodigoUsuario });
            // results[0] is the return element, already deserialized. For example, a reply of
            // <SituacaoEnvio>1</SituacaoEnvio> becomes SituacaoEnvio.Item1, the same value as
            // EnviadoSucesso.Sim, while an enum text other than 1, 2 or 3 makes deserialization
            // throw.
            return (RetornoWSMotorista)results[0];
        }

        /// <summary>
        /// Same shape as CadastrarMotorista, except that the plate goes in a pPlaca element instead
        /// of the document number.
        /// </summary>
        [SoapDocumentMethod("DrateVio/CadastrarVeiculo", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSVeiculo CadastrarVeiculo(int pGrupo, int pEmpresa, int pIdGR, string pPlaca, int pCodigoUsuario)
        {
            object[] results = Invoke("CadastrarVeiculo", new object[] { pGrupo, pEmpresa, pIdGR, pPlaca, pCodigoUsuario });
            return (RetornoWSVeiculo)results[0];
        }

        /// <summary>
        /// The route is sent as the int pTrajeto, not as text.
        /// </summary>
        [SoapDocumentMethod("DrateVio/CadastrarRota", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSRota CadastrarRota(int pGrupo, int pEmpresa, int pIdGR, int pTrajeto, int pCodigoUsuario)
        {
            object[] results = Invoke("CadastrarRota", new object[] { pGrupo, pEmpresa, pIdGR, pTrajeto, pCodigoUsuario });
            return (RetornoWSRota)results[0];
        }

        /// <summary>
        /// Cancels by the long pSequenciaGR, which is the key shared by Enviar, Encerrar,
        /// ConsultarStatus and DownloadImpressaoGerenciamentoRisco. This is the only operation here
        /// that also sends a free-text justification.
        /// </summary>
        [SoapDocumentMethod("DrateVio/CancelarGerenciamentoRisco", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSDrateVio CancelarGerenciamentoRisco(long pSequenciaGR, string pJustificativa)
        {
            object[] results = Invoke("CancelarGerenciamentoRisco", new object[] { pSequenciaGR, pJustificativa });
            return (RetornoWSDrateVio)results[0];
        }

        /// <summary>
        /// Keyed by pID, not pSequenciaGR, as is EnviarPreGerenciamentoRisco, so the two pre-risk
        /// calls travel under a different element name.
        /// </summary>
        [SoapDocumentMethod("DrateVio/CancelarPreGerenciamentoRisco", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSDrateVio CancelarPreGerenciamentoRisco(long pID)
        {
            object[] results = Invoke("CancelarPreGerenciamentoRisco", new object[] { pID });
            return (RetornoWSDrateVio)results[0];
        }

        /// <summary>
        /// RetornoWSDrateVio here resolves to the Services.WS.SolriRa class, with SituacaoEnvio and
        /// Mensagem. It is not the REINF class of the same name, which has sucesso and mensagem.
        /// </summary>
        [SoapDocumentMethod("DrateVio/EnviarGerenciamentoRisco", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSDrateVio EnviarGerenciamentoRisco(long pSequenciaGR)
        {
            object[] results = Invoke("EnviarGerenciamentoRisco", new object[] { pSequenciaGR });
            return (RetornoWSDrateVio)results[0];
        }

        [SoapDocumentMethod("DrateVio/EncerrarGerenciamentoRisco", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSDrateVio EncerrarGerenciamentoRisco(long pSequenciaGR)
        {
            object[] results = Invoke("EncerrarGerenciamentoRisco", new object[] { pSequenciaGR });
            return (RetornoWSDrateVio)results[0];
        }

        /// <summary>
        /// The status returns in the same two fields as the send and close calls, so callers tell
        /// replies apart only by which method they called.
        /// </summary>
        [SoapDocumentMethod("DrateVio/ConsultarStatusGerenciamentoRisco", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSDrateVio ConsultarStatusGerenciamentoRisco(long pSequenciaGR)
        {
            object[] results = Invoke("ConsultarStatusGerenciamentoRisco", new object[] { pSequenciaGR });
            return (RetornoWSDrateVio)results[0];
        }

        [SoapDocumentMethod("DrateVio/EnviarPreGerenciamentoRisco", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSDrateVio EnviarPreGerenciamentoRisco(long pID)
        {
            object[] results = Invoke("EnviarPreGerenciamentoRisco", new object[] { pID });
            return (RetornoWSDrateVio)results[0];
        }

        /// <summary>
        /// Takes exactly the same five arguments as CadastrarMotorista and
        /// ConsultarResultadoPesquisaMotorista; only the operation name and SOAPAction differ.
        /// </summary>
        [SoapDocumentMethod("DrateVio/PesquisarMotorista", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSMotorista PesquisarMotorista(int pGrupo, int pEmpresa, int pIdGR, string pCnpjCpfCodigo, int pCodigoUsuario)
        {
            object[] results = Invoke("PesquisarMotorista", new object[] { pGrupo, pEmpresa, pIdGR, pCnpjCpfCodigo, pCodigoUsuario });
            return (RetornoWSMotorista)results[0];
        }

        [SoapDocumentMethod("DrateVio/PesquisarVeiculo", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSVeiculo PesquisarVeiculo(int pGrupo, int pEmpresa, int pIdGR, string pPlaca, int pCodigoUsuario)
        {
            object[] results = Invoke("PesquisarVeiculo", new object[] { pGrupo, pEmpresa, pIdGR, pPlaca, pCodigoUsuario });
            return (RetornoWSVeiculo)results[0];
        }

        /// <summary>
        /// A reply whose SituacaoEnvio text is 3 deserializes to Item3, so callers must compare
        /// against the enum member rather than the number.
        /// </summary>
        [SoapDocumentMethod("DrateVio/ConsultarResultadoPesquisaMotorista", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSMotorista ConsultarResultadoPesquisaMotorista(int pGrupo, int pEmpresa, int pIdGR, string pCnpjCpfCodigo, int pCodigoUsuario)
        {
            object[] results = Invoke("ConsultarResultadoPesquisaMotorista", new object[] { pGrupo, pEmpresa, pIdGR, pCnpjCpfCodigo, pCodigoUsuario });
            return (RetornoWSMotorista)results[0];
        }

        [SoapDocumentMethod("DrateVio/ConsultarResultadoPesquisaVeiculo", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSVeiculo ConsultarResultadoPesquisaVeiculo(int pGrupo, int pEmpresa, int pIdGR, string pPlaca, int pCodigoUsuario)
        {
            object[] results = Invoke("ConsultarResultadoPesquisaVeiculo", new object[] { pGrupo, pEmpresa, pIdGR, pPlaca, pCodigoUsuario });
            return (RetornoWSVeiculo)results[0];
        }

        /// <summary>
        /// The risk-manager id travels here as pIdGerenciadoraRisco, not pIdGR. RetornoWSDocumento
        /// has only SituacaoEnvio and Mensagem, and the serializer skips reply elements it has no
        /// member for, so only those two values reach the caller.
        /// </summary>
        [SoapDocumentMethod("DrateVio/DownloadImpressaoDocumentoPesquisa", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSDocumento DownloadImpressaoDocumentoPesquisa(int pGrupo, int pEmpresa, int pIdGerenciadoraRisco, string pCodigoPesquisaConsulta, int pCodigoUsuario)
        {
            object[] results = Invoke("DownloadImpressaoDocumentoPesquisa", new object[] { pGrupo, pEmpresa, pIdGerenciadoraRisco, pCodigoPesquisaConsulta, pCodigoUsuario });
            return (RetornoWSDocumento)results[0];
        }

        /// <summary>
        /// Same key as the other risk-management calls, but the reply is cast to
        /// RetornoWSDocumento.
        /// </summary>
        [SoapDocumentMethod("DrateVio/DownloadImpressaoGerenciamentoRisco", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSDocumento DownloadImpressaoGerenciamentoRisco(long pSequenciaGR)
        {
            object[] results = Invoke("DownloadImpressaoGerenciamentoRisco", new object[] { pSequenciaGR });
            return (RetornoWSDocumento)results[0];
        }

        /// <summary>
        /// Eleven arguments. The schedule date goes as the string pDtAgendamento, so its text
        /// format is whatever the caller builds. The temperature-sensor test flag is an int, not a
        /// bool. The reply is read as RetornoWSVeiculo.
        /// </summary>
        [SoapDocumentMethod("DrateVio/IncluirCheckList", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSVeiculo IncluirCheckList(int pGrupo, int pEmpresa, int pIdGerenciadoraRisco, int pTipoCheckList, string pDtAgendamento, string pVeiculo, string pCarreta1, string pCarreta2, string pCarreta3, int pTestarSensorTemperatura, int pCodigoUsuario)
        {
            object[] results = Invoke("IncluirCheckList", new object[] { pGrupo, pEmpresa, pIdGerenciadoraRisco, pTipoCheckList, pDtAgendamento, pVeiculo, pCarreta1, pCarreta2, pCarreta3, pTestarSensorTemperatura, pCodigoUsuario });
            return (RetornoWSVeiculo)results[0];
        }

        /// <summary>
        /// Sends only the long id and reads the reply as RetornoWSVeiculo, like IncluirCheckList.
        /// </summary>
        [SoapDocumentMethod("DrateVio/GerarResultadoCheckList", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSVeiculo GerarResultadoCheckList(long pIdGerarResultadoCheckList)
        {
            object[] results = Invoke("GerarResultadoCheckList", new object[] { pIdGerarResultadoCheckList });
            return (RetornoWSVeiculo)results[0];
        }

        /// <summary>
        /// Twenty-six arguments. Cargo value and the quantities go as strings, so number
        /// formatting, such as the decimal separator, is left to the caller. Element names keep
        /// their underscores, for example pCarga_tipo.
        /// </summary>
        [SoapDocumentMethod("DrateVio/PesquisarMotoristaFicha", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSMotorista PesquisarMotoristaFicha(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pIdGR, string pCnpjCpfCodigo, int pCodigoUsuario, string pVeiculo, string pCarreta1, string pCarreta2, string pCarreta3, string pCarga_tipo, string pCarga_valor, string pPais_origem, string pUf_origem, string pCidade_origem, string pPais_destino, string pUf_destino, string pCidade_destino, string pFoi_vitima_de_roubo, string pJa_sofreu_acidente, string pTransportou_empresa, string pCnpj_embarcador, string pQtd_vezes_roubado, string pQtd_acidentes, string pQtd_tempo_transportou_empresa)
        {
            object[] results = Invoke("PesquisarMotoristaFicha", new object[] { pGrupo, pEmpresa, pFilial, pUnidade, pIdGR, pCnpjCpfCodigo, pCodigoUsuario, pVeiculo, pCarreta1, pCarreta2, pCarreta3, pCarga_tipo, pCarga_valor, pPais_origem, pUf_origem, pCidade_origem, pPais_destino, pUf_destino, pCidade_destino, pFoi_vitima_de_roubo, pJa_sofreu_acidente, pTransportou_empresa, pCnpj_embarcador, pQtd_vezes_roubado, pQtd_acidentes, pQtd_tempo_transportou_empresa });
            return (RetornoWSMotorista)results[0];
        }

        /// <summary>
        /// Its 19 parameters are the first 19 of PesquisarMotoristaFicha in the same order. It
        /// leaves out the seven that run from pFoi_vitima_de_roubo to
        /// pQtd_tempo_transportou_empresa.
        /// </summary>
        [SoapDocumentMethod("DrateVio/ConsultarResultadoPesquisaMotoristaFicha", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSMotorista ConsultarResultadoPesquisaMotoristaFicha(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pIdGR, string pCnpjCpfCodigo, int pCodigoUsuario, string pVeiculo, string pCarreta1, string pCarreta2, string pCarreta3, string pCarga_tipo, string pCarga_valor, string pPais_origem, string pUf_origem, string pCidade_origem, string pPais_destino, string pUf_destino, string pCidade_destino)
        {
            // The array must keep exactly this order, since the values are serialized in sequence.
            object[] results = Invoke("ConsultarResultadoPesquisaMotoristaFicha", new object[] { pGrupo, pEmpresa, pFilial, pUnidade, pIdGR, pCnpjCpfCodigo, pCodigoUsuario, pVeiculo, pCarreta1, pCarreta2, pCarreta3, pCarga_tipo, pCarga_valor, pPais_origem, pUf_origem, pCidade_origem, pPais_destino, pUf_destino, pCidade_destino });
            return (RetornoWSMotorista)results[0];
        }
    }
}
