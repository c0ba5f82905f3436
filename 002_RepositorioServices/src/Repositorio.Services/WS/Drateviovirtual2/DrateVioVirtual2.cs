/*
 * Calls the operations of one SOAP document/literal service, one public method per operation, each
 * a thin wrapper around the inherited Invoke. The attribute above each method fixes the SOAPAction
 * and the request and response namespace. Invoke wraps the arguments in an element named after the
 * operation, with one child per parameter named after that parameter, sends it to the inherited
 * Url and deserializes the reply. This class sets no Url, so a caller sets it before the first
 * call. Replies come back as a success/description pair or an array of such pairs, a batch record
 * with lot and processing state, a raw XmlNode, or a plain string, and a SOAP fault surfaces as an
 * exception from Invoke rather than as a return value.
 */
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml;

namespace Repositorio.Services.WS.Drateviovirtual2
{
    /// <summary>
    /// Cliente SOAP do serviço DrateVioVirtual2 do EDIWS (DrateVio/EDIWS/DrateVioVirtual2.asmx): documentos fiscais eletrônicos.
    /// </summary>
    [WebServiceBinding(Name = "DrateVioVirtual2Soap", Namespace = "http://services.example/ediws")]
    public class DrateVioVirtual2 : SoapHttpClientProtocol
    {
        /// <summary>
        /// Versao takes no arguments, so Invoke gets an empty array and sends the wrapper element
        /// with no children; results[0] is the string the service returns.
        /// </summary>
        [SoapDocumentMethod("http://services.example/ediws/Versao", RequestNamespace = "http://services.example/ediws", ResponseNamespace = "http://services.example/ediws", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string Versao()
        {
            object[] results = Invoke("Versao", new object[0]);
            return (string)results[0];
        }

        /// <summary>
        /// Sends twelve values in the order of the parameter list, because Invoke matches the array
        /// to the parameters by position: the key, document type, the four unit codes,
        /// pCnpjCpfCodigo, pDiferenciadorNumero, series, sequence, user and justification. The
        /// reply is only the pass/fail pair.
        /// </summary>
        [SoapDocumentMethod("http://services.example/ediws/CancelamentoDocumentoEletronico", RequestNamespace = "http://services.example/ediws", ResponseNamespace = "http://services.example/ediws", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoDrateVioVirtual2Simples CancelamentoDocumentoEletronico(string pChaveAcessoWS, int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, string pCnpjCpfCodigo, int pDiferenciadorNumero, int pSerie, int pNumeroSequencia, int pCodigoUsuario, string pJustificativa)
        {
            object[] results = Invoke("CancelamentoDocumentoEletronico", new object[] { pChaveAcessoWS, pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, pCnpjCpfCodigo, pDiferenciadorNumero, pSerie, pNumeroSequencia, pCodigoUsuario, pJustificativa });
            return (RetornoDrateVioVirtual2Simples)results[0];
        }

        /// <summary>
        /// Only two strings are sent, pChaveAcessoWS and pChaveAcessoDocumento. The reply is
        /// returned as an untyped XmlNode, so the caller navigates the XML itself, and no class
        /// here gives it a shape.
        /// </summary>
        [SoapDocumentMethod("http://services.example/ediws/ConsultarDocumentoEletronico", RequestNamespace = "http://services.example/ediws", ResponseNamespace = "http://services.example/ediws", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public XmlNode ConsultarDocumentoEletronico(string pChaveAcessoWS, string pChaveAcessoDocumento)
        {
            object[] results = Invoke("ConsultarDocumentoEletronico", new object[] { pChaveAcessoWS, pChaveAcessoDocumento });
            return (XmlNode)results[0];
        }

        /// <summary>
        /// Gives the same XmlNode reply as ConsultarDocumentoEletronico, but pGrupo, pEmpresa,
        /// pFilial and pUnidade sit between the two keys, and the elements go out in that order.
        /// </summary>
        [SoapDocumentMethod("http://services.example/ediws/ConsultarDocumentoEletronicoTerceiro", RequestNamespace = "http://services.example/ediws", ResponseNamespace = "http://services.example/ediws", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public XmlNode ConsultarDocumentoEletronicoTerceiro(string pChaveAcessoWS, int pGrupo, int pEmpresa, int pFilial, int pUnidade, string pChaveAcessoDocumento)
        {
            object[] results = Invoke("ConsultarDocumentoEletronicoTerceiro", new object[] { pChaveAcessoWS, pGrupo, pEmpresa, pFilial, pUnidade, pChaveAcessoDocumento });
            return (XmlNode)results[0];
        }

        /// <summary>
        /// Like the three Download operations, EnviarEventoCCe and ExportXmlDynamic, this call
        /// sends no pChaveAcessoWS. It carries only four integers and returns the pass/fail pair.
        /// </summary>
        [SoapDocumentMethod("http://services.example/ediws/ConsultarNFeDestinatario", RequestNamespace = "http://services.example/ediws", ResponseNamespace = "http://services.example/ediws", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoDrateVioVirtual2Simples ConsultarNFeDestinatario(int pGrupo, int pEmpresa, int pFilial, int pUnidade)
        {
            object[] results = Invoke("ConsultarNFeDestinatario", new object[] { pGrupo, pEmpresa, pFilial, pUnidade });
            return (RetornoDrateVioVirtual2Simples)results[0];
        }

        /// <summary>
        /// Sends the key, the document type and the four unit codes. CodigoRetorno in the reply
        /// carries the outcome as a bool, and DescricaoRetorno carries its text.
        /// </summary>
        [SoapDocumentMethod("http://services.example/ediws/ConsultarStatusServico", RequestNamespace = "http://services.example/ediws", ResponseNamespace = "http://services.example/ediws", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoDrateVioVirtual2Simples ConsultarStatusServico(string pChaveAcessoWS, int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade)
        {
            object[] results = Invoke("ConsultarStatusServico", new object[] { pChaveAcessoWS, pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade });
            return (RetornoDrateVioVirtual2Simples)results[0];
        }

        /// <summary>
        /// Sends the same request as ConsultarStatusServico with pServicoVirtualContingencia added
        /// as a seventh, trailing string. The operation name and the parameter name are spelled
        /// differently, and both go on the wire as written, so neither can be renamed on this side
        /// alone.
        /// </summary>
        [SoapDocumentMethod("http://services.example/ediws/ConsultarStatusServicoVirtualContigencia", RequestNamespace = "http://services.example/ediws", ResponseNamespace = "http://services.example/ediws", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoDrateVioVirtual2Simples ConsultarStatusServicoVirtualContigencia(string pChaveAcessoWS, int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, string pServicoVirtualContingencia)
        {
            object[] results = Invoke("ConsultarStatusServicoVirtualContigencia", new object[] { pChaveAcessoWS, pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, pServicoVirtualContingencia });
            return (RetornoDrateVioVirtual2Simples)results[0];
        }

        /// <summary>
        /// DownloadNFeDestinatario and the two Download operations below all send pGrupo, pEmpresa
        /// and pFilial. They differ only in the fourth value: pUsuarioMark here, pSequencia in the
        /// Seq variant, and a string pChaveAcesso in DownloadNFeDistribuicaoDFe.
        /// </summary>
        [SoapDocumentMethod("http://services.example/ediws/DownloadNFeDestinatario", RequestNamespace = "http://services.example/ediws", ResponseNamespace = "http://services.example/ediws", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoDrateVioVirtual2Simples DownloadNFeDestinatario(int pGrupo, int pEmpresa, int pFilial, int pUsuarioMark)
        {
            object[] results = Invoke("DownloadNFeDestinatario", new object[] { pGrupo, pEmpresa, pFilial, pUsuarioMark });
            return (RetornoDrateVioVirtual2Simples)results[0];
        }

        /// <summary>
        /// Sends pSequencia as the fourth element under its own operation name and SOAPAction, and
        /// returns the same pass/fail reply.
        /// </summary>
        [SoapDocumentMethod("http://services.example/ediws/DownloadNFeDestinatarioSeq", RequestNamespace = "http://services.example/ediws", ResponseNamespace = "http://services.example/ediws", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoDrateVioVirtual2Simples DownloadNFeDestinatarioSeq(int pGrupo, int pEmpresa, int pFilial, int pSequencia)
        {
            object[] results = Invoke("DownloadNFeDestinatarioSeq", new object[] { pGrupo, pEmpresa, pFilial, pSequencia });
            return (RetornoDrateVioVirtual2Simples)results[0];
        }

        /// <summary>
        /// The fourth argument here is the string pChaveAcesso rather than an int, and the reply is
        /// the pass/fail pair.
        /// </summary>
        [SoapDocumentMethod("http://services.example/ediws/DownloadNFeDistribuicaoDFe", RequestNamespace = "http://services.example/ediws", ResponseNamespace = "http://services.example/ediws", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoDrateVioVirtual2Simples DownloadNFeDistribuicaoDFe(int pGrupo, int pEmpresa, int pFilial, string pChaveAcesso)
        {
            object[] results = Invoke("DownloadNFeDistribuicaoDFe", new object[] { pGrupo, pEmpresa, pFilial, pChaveAcesso });
            return (RetornoDrateVioVirtual2Simples)results[0];
        }

        /// <summary>
        /// Returns the fuller RetornoDrateVioVirtual2 record instead of the pass/fail pair, so the
        /// caller gets the type, group, company, UF, lot number, processing state and message back.
        /// pNumeroLote is a long, matching the record's NumeroLote.
        /// </summary>
        [SoapDocumentMethod("http://services.example/ediws/EnviarEventoCCe", RequestNamespace = "http://services.example/ediws", ResponseNamespace = "http://services.example/ediws", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoDrateVioVirtual2 EnviarEventoCCe(int pGrupo, int pEmpresa, string pUf, long pNumeroLote)
        {
            object[] results = Invoke("EnviarEventoCCe", new object[] { pGrupo, pEmpresa, pUf, pNumeroLote });
            return (RetornoDrateVioVirtual2)results[0];
        }

        /// <summary>
        /// Also returns the batch record. The state parameter is pUF here but pUf in
        /// EnviarEventoCCe, and since element names come from parameter names and XML names are
        /// case-sensitive, each casing must stay as written. pTipoDocumento comes after the state
        /// here, not second.
        /// </summary>
        [SoapDocumentMethod("http://services.example/ediws/EnviarLoteDocumentoEletronicoLote", RequestNamespace = "http://services.example/ediws", ResponseNamespace = "http://services.example/ediws", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoDrateVioVirtual2 EnviarLoteDocumentoEletronicoLote(string pChaveAcessoWS, int pGrupo, int pEmpresa, string pUF, int pTipoDocumento, long pNumeroLote)
        {
            object[] results = Invoke("EnviarLoteDocumentoEletronicoLote", new object[] { pChaveAcessoWS, pGrupo, pEmpresa, pUF, pTipoDocumento, pNumeroLote });
            return (RetornoDrateVioVirtual2)results[0];
        }

        /// <summary>
        /// Returns the reply as a plain string rather than an XmlNode. ExportXmlCancelamento takes
        /// the same three arguments under a different operation name.
        /// </summary>
        [SoapDocumentMethod("http://services.example/ediws/ExportXml", RequestNamespace = "http://services.example/ediws", ResponseNamespace = "http://services.example/ediws", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string ExportXml(string pChaveAcessoWS, int pTipoDocumento, string pChaveAcessoDocumento)
        {
            object[] results = Invoke("ExportXml", new object[] { pChaveAcessoWS, pTipoDocumento, pChaveAcessoDocumento });
            return (string)results[0];
        }

        /// <summary>
        /// Sends the same arguments and gets the same string reply as ExportXml; only the operation
        /// name and SOAPAction differ.
        /// </summary>
        [SoapDocumentMethod("http://services.example/ediws/ExportXmlCancelamento", RequestNamespace = "http://services.example/ediws", ResponseNamespace = "http://services.example/ediws", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string ExportXmlCancelamento(string pChaveAcessoWS, int pTipoDocumento, string pChaveAcessoDocumento)
        {
            object[] results = Invoke("ExportXmlCancelamento", new object[] { pChaveAcessoWS, pTipoDocumento, pChaveAcessoDocumento });
            return (string)results[0];
        }

        /// <summary>
        /// Sends eleven values and no pChaveAcessoWS. pDtEmissao travels as a string, so whatever
        /// text the caller builds is sent as it is, with no DateTime serialization applied.
        /// </summary>
        [SoapDocumentMethod("http://services.example/ediws/ExportXmlDynamic", RequestNamespace = "http://services.example/ediws", ResponseNamespace = "http://services.example/ediws", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string ExportXmlDynamic(int pFinalidade, int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, string pCnpjCpfCodigo, string pDtEmissao, int pDiferenciadorNumero, int pSerie, int pNumeroSequencia)
        {
            object[] results = Invoke("ExportXmlDynamic", new object[] { pFinalidade, pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, pCnpjCpfCodigo, pDtEmissao, pDiferenciadorNumero, pSerie, pNumeroSequencia });
            return (string)results[0];
        }

        /// <summary>
        /// Sends four values, including the string pChaveAcesso and a justification, and returns
        /// one pass/fail pair.
        /// </summary>
        [SoapDocumentMethod("http://services.example/ediws/InutilizarDocumento", RequestNamespace = "http://services.example/ediws", ResponseNamespace = "http://services.example/ediws", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoDrateVioVirtual2Simples InutilizarDocumento(string pChaveAcessoWS, int pTipoDocumento, string pChaveAcesso, string pJustificativa)
        {
            object[] results = Invoke("InutilizarDocumento", new object[] { pChaveAcessoWS, pTipoDocumento, pChaveAcesso, pJustificativa });
            return (RetornoDrateVioVirtual2Simples)results[0];
        }

        /// <summary>
        /// Sends twelve values, with pNumeroInicial and pNumeroFinal giving the range alongside
        /// pAno and pSerie. This wrapper does not compare the two bounds, so whatever pair the
        /// caller gives is sent.
        /// </summary>
        [SoapDocumentMethod("http://services.example/ediws/InutilizarFaixa", RequestNamespace = "http://services.example/ediws", ResponseNamespace = "http://services.example/ediws", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoDrateVioVirtual2Simples InutilizarFaixa(string pChaveAcessoWS, int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pSerie, int pCodigoUsuario, int pAno, int pNumeroInicial, int pNumeroFinal, string pJustificativa)
        {
            object[] results = Invoke("InutilizarFaixa", new object[] { pChaveAcessoWS, pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, pSerie, pCodigoUsuario, pAno, pNumeroInicial, pNumeroFinal, pJustificativa });
            return (RetornoDrateVioVirtual2Simples)results[0];
        }

        /// <summary>
        /// This is the only operation here that returns an array. results[0] is cast to
        /// RetornoDrateVioVirtual2Simples[], so callers iterate the pairs instead of reading a
        /// single CodigoRetorno.
        /// </summary>
        [SoapDocumentMethod("http://services.example/ediws/InutilizarLote", RequestNamespace = "http://services.example/ediws", ResponseNamespace = "http://services.example/ediws", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoDrateVioVirtual2Simples[] InutilizarLote(string pChaveAcessoWS, int pTipoDocumento, int pGrupo, int pEmpresa, string pUF, long pNumeroLote, string pJustificativa)
        {
            object[] results = Invoke("InutilizarLote", new object[] { pChaveAcessoWS, pTipoDocumento, pGrupo, pEmpresa, pUF, pNumeroLote, pJustificativa });
            return (RetornoDrateVioVirtual2Simples[])results[0];
        }

        /// <summary>
        /// Takes pNumeroRecibo as a long along with the key, type and unit codes, and returns the
        /// batch record with its SituacaoProcessamento and Mensagem.
        /// </summary>
        [SoapDocumentMethod("http://services.example/ediws/RetornoRecepcaoDocumentoEletronicoLote", RequestNamespace = "http://services.example/ediws", ResponseNamespace = "http://services.example/ediws", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoDrateVioVirtual2 RetornoRecepcaoDocumentoEletronicoLote(string pChaveAcessoWS, int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, long pNumeroRecibo)
        {
            object[] results = Invoke("RetornoRecepcaoDocumentoEletronicoLote", new object[] { pChaveAcessoWS, pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, pNumeroRecibo });
            return (RetornoDrateVioVirtual2)results[0];
        }

        /// <summary>
        /// SincronizarDocumentoEletronico and SincronizarEventos below send the same two strings
        /// and get the pass/fail pair; only the operation name and SOAPAction tell them apart.
        /// </summary>
        [SoapDocumentMethod("http://services.example/ediws/SincronizarDocumentoEletronico", RequestNamespace = "http://services.example/ediws", ResponseNamespace = "http://services.example/ediws", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoDrateVioVirtual2Simples SincronizarDocumentoEletronico(string pChaveAcessoWS, string pChaveAcessoDocumento)
        {
            object[] results = Invoke("SincronizarDocumentoEletronico", new object[] { pChaveAcessoWS, pChaveAcessoDocumento });
            return (RetornoDrateVioVirtual2Simples)results[0];
        }

        [SoapDocumentMethod("http://services.example/ediws/SincronizarEventos", RequestNamespace = "http://services.example/ediws", ResponseNamespace = "http://services.example/ediws", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoDrateVioVirtual2Simples SincronizarEventos(string pChaveAcessoWS, string pChaveAcessoDocumento)
        {
            object[] results = Invoke("SincronizarEventos", new object[] { pChaveAcessoWS, pChaveAcessoDocumento });
            return (RetornoDrateVioVirtual2Simples)results[0];
        }
    }
}
