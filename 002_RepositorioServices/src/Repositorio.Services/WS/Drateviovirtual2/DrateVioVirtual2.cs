using System.Collections.Generic;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace Repositorio.Services.WS.Drateviovirtual2
{
    /// <summary>
    /// Cliente SOAP do serviço DrateVioVirtual2.
    /// </summary>
    [WebServiceBinding(Name = "DrateVioVirtual2Soap", Namespace = "DrateVio")]
    public class DrateVioVirtual2 : SoapHttpClientProtocol
    {
        [SoapDocumentMethod("DrateVio/Versao", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string Versao()
        {
            object[] results = Invoke("Versao", new object[0]);
            return (string)results[0];
        }

        [SoapDocumentMethod("DrateVio/CancelamentoDocumentoEletronico", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoDrateVioVirtual2Simples CancelamentoDocumentoEletronico(string pChaveAcessoWS, int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, string pCnpjCpfCodigo, int pDiferenciadorNumero, int pSerie, int pNumeroSequencia, int pCodigoUsuario, string pJustificativa)
        {
            object[] results = Invoke("CancelamentoDocumentoEletronico", new object[] { pChaveAcessoWS, pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, pCnpjCpfCodigo, pDiferenciadorNumero, pSerie, pNumeroSequencia, pCodigoUsuario, pJustificativa });
            return (RetornoDrateVioVirtual2Simples)results[0];
        }

        [SoapDocumentMethod("DrateVio/ConsultarDocumentoEletronico", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode ConsultarDocumentoEletronico(string pChaveAcessoWS, string pChaveAcessoDocumento)
        {
            object[] results = Invoke("ConsultarDocumentoEletronico", new object[] { pChaveAcessoWS, pChaveAcessoDocumento });
            return (System.Xml.XmlNode)results[0];
        }

        [SoapDocumentMethod("DrateVio/ConsultarDocumentoEletronicoTerceiro", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode ConsultarDocumentoEletronicoTerceiro(string pChaveAcessoWS, int pGrupo, int pEmpresa, int pFilial, int pUnidade, string pChaveAcessoDocumento)
        {
            object[] results = Invoke("ConsultarDocumentoEletronicoTerceiro", new object[] { pChaveAcessoWS, pGrupo, pEmpresa, pFilial, pUnidade, pChaveAcessoDocumento });
            return (System.Xml.XmlNode)results[0];
        }

        [SoapDocumentMethod("DrateVio/ConsultarNFeDestinatario", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoDrateVioVirtual2Simples ConsultarNFeDestinatario(int pGrupo, int pEmpresa, int pFilial, int pUnidade)
        {
            object[] results = Invoke("ConsultarNFeDestinatario", new object[] { pGrupo, pEmpresa, pFilial, pUnidade });
            return (RetornoDrateVioVirtual2Simples)results[0];
        }

        [SoapDocumentMethod("DrateVio/ConsultarStatusServico", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoDrateVioVirtual2Simples ConsultarStatusServico(string pChaveAcessoWS, int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade)
        {
            object[] results = Invoke("ConsultarStatusServico", new object[] { pChaveAcessoWS, pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade });
            return (RetornoDrateVioVirtual2Simples)results[0];
        }

        [SoapDocumentMethod("DrateVio/ConsultarStatusServicoVirtualContigencia", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoDrateVioVirtual2Simples ConsultarStatusServicoVirtualContigencia(string pChaveAcessoWS, int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, string pServicoVirtualContingencia)
        {
            object[] results = Invoke("ConsultarStatusServicoVirtualContigencia", new object[] { pChaveAcessoWS, pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, pServicoVirtualContingencia });
            return (RetornoDrateVioVirtual2Simples)results[0];
        }

        [SoapDocumentMethod("DrateVio/DownloadNFeDestinatario", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoDrateVioVirtual2Simples DownloadNFeDestinatario(int pGrupo, int pEmpresa, int pFilial, int pUsuarioMark)
        {
            object[] results = Invoke("DownloadNFeDestinatario", new object[] { pGrupo, pEmpresa, pFilial, pUsuarioMark });
            return (RetornoDrateVioVirtual2Simples)results[0];
        }

        [SoapDocumentMethod("DrateVio/DownloadNFeDestinatarioSeq", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoDrateVioVirtual2Simples DownloadNFeDestinatarioSeq(int pGrupo, int pEmpresa, int pFilial, int pSequencia)
        {
            object[] results = Invoke("DownloadNFeDestinatarioSeq", new object[] { pGrupo, pEmpresa, pFilial, pSequencia });
            return (RetornoDrateVioVirtual2Simples)results[0];
        }

        [SoapDocumentMethod("DrateVio/DownloadNFeDistribuicaoDFe", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoDrateVioVirtual2Simples DownloadNFeDistribuicaoDFe(int pGrupo, int pEmpresa, int pFilial, string pChaveAcesso)
        {
            object[] results = Invoke("DownloadNFeDistribuicaoDFe", new object[] { pGrupo, pEmpresa, pFilial, pChaveAcesso });
            return (RetornoDrateVioVirtual2Simples)results[0];
        }

        [SoapDocumentMethod("DrateVio/EnviarEventoCCe", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoDrateVioVirtual2 EnviarEventoCCe(int pGrupo, int pEmpresa, string pUf, long pNumeroLote)
        {
            object[] results = Invoke("EnviarEventoCCe", new object[] { pGrupo, pEmpresa, pUf, pNumeroLote });
            return (RetornoDrateVioVirtual2)results[0];
        }

        [SoapDocumentMethod("DrateVio/EnviarLoteDocumentoEletronicoLote", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoDrateVioVirtual2 EnviarLoteDocumentoEletronicoLote(string pChaveAcessoWS, int pGrupo, int pEmpresa, string pUF, int pTipoDocumento, long pNumeroLote)
        {
            object[] results = Invoke("EnviarLoteDocumentoEletronicoLote", new object[] { pChaveAcessoWS, pGrupo, pEmpresa, pUF, pTipoDocumento, pNumeroLote });
            return (RetornoDrateVioVirtual2)results[0];
        }

        [SoapDocumentMethod("DrateVio/ExportXml", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string ExportXml(string pChaveAcessoWS, int pTipoDocumento, string pChaveAcessoDocumento)
        {
            object[] results = Invoke("ExportXml", new object[] { pChaveAcessoWS, pTipoDocumento, pChaveAcessoDocumento });
            return (string)results[0];
        }

        [SoapDocumentMethod("DrateVio/ExportXmlCancelamento", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string ExportXmlCancelamento(string pChaveAcessoWS, int pTipoDocumento, string pChaveAcessoDocumento)
        {
            object[] results = Invoke("ExportXmlCancelamento", new object[] { pChaveAcessoWS, pTipoDocumento, pChaveAcessoDocumento });
            return (string)results[0];
        }

        [SoapDocumentMethod("DrateVio/ExportXmlDynamic", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string ExportXmlDynamic(int pFinalidade, int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, string pCnpjCpfCodigo, string pDtEmissao, int pDiferenciadorNumero, int pSerie, int pNumeroSequencia)
        {
            object[] results = Invoke("ExportXmlDynamic", new object[] { pFinalidade, pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, pCnpjCpfCodigo, pDtEmissao, pDiferenciadorNumero, pSerie, pNumeroSequencia });
            return (string)results[0];
        }

        [SoapDocumentMethod("DrateVio/InutilizarDocumento", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoDrateVioVirtual2Simples InutilizarDocumento(string pChaveAcessoWS, int pTipoDocumento, string pChaveAcesso, string pJustificativa)
        {
            object[] results = Invoke("InutilizarDocumento", new object[] { pChaveAcessoWS, pTipoDocumento, pChaveAcesso, pJustificativa });
            return (RetornoDrateVioVirtual2Simples)results[0];
        }

        [SoapDocumentMethod("DrateVio/InutilizarFaixa", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoDrateVioVirtual2Simples InutilizarFaixa(string pChaveAcessoWS, int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pSerie, int pCodigoUsuario, int pAno, int pNumeroInicial, int pNumeroFinal, string pJustificativa)
        {
            object[] results = Invoke("InutilizarFaixa", new object[] { pChaveAcessoWS, pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, pSerie, pCodigoUsuario, pAno, pNumeroInicial, pNumeroFinal, pJustificativa });
            return (RetornoDrateVioVirtual2Simples)results[0];
        }

        [SoapDocumentMethod("DrateVio/InutilizarLote", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public List<object> InutilizarLote(string pChaveAcessoWS, int pTipoDocumento, int pGrupo, int pEmpresa, string pUF, long pNumeroLote, string pJustificativa)
        {
            object[] results = Invoke("InutilizarLote", new object[] { pChaveAcessoWS, pTipoDocumento, pGrupo, pEmpresa, pUF, pNumeroLote, pJustificativa });
            return (List<object>)results[0];
        }

        [SoapDocumentMethod("DrateVio/RetornoRecepcaoDocumentoEletronicoLote", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoDrateVioVirtual2 RetornoRecepcaoDocumentoEletronicoLote(string pChaveAcessoWS, int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, long pNumeroRecibo)
        {
            object[] results = Invoke("RetornoRecepcaoDocumentoEletronicoLote", new object[] { pChaveAcessoWS, pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, pNumeroRecibo });
            return (RetornoDrateVioVirtual2)results[0];
        }

        [SoapDocumentMethod("DrateVio/SincronizarDocumentoEletronico", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoDrateVioVirtual2Simples SincronizarDocumentoEletronico(string pChaveAcessoWS, string pChaveAcessoDocumento)
        {
            object[] results = Invoke("SincronizarDocumentoEletronico", new object[] { pChaveAcessoWS, pChaveAcessoDocumento });
            return (RetornoDrateVioVirtual2Simples)results[0];
        }

        [SoapDocumentMethod("DrateVio/SincronizarEventos", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoDrateVioVirtual2Simples SincronizarEventos(string pChaveAcessoWS, string pChaveAcessoDocumento)
        {
            object[] results = Invoke("SincronizarEventos", new object[] { pChaveAcessoWS, pChaveAcessoDocumento });
            return (RetornoDrateVioVirtual2Simples)results[0];
        }

        [SoapDocumentMethod("DrateVio/Dispose", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void Dispose()
        {
            Invoke("Dispose", new object[0]);
        }
    }
}
