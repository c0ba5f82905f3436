using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace Services.WS.NFSe
{
    /// <summary>
    /// Cliente SOAP do serviço NFSe.
    /// </summary>
    [WebServiceBinding(Name = "NFSeSoap", Namespace = "DrateVio")]
    public class NFSe : SoapHttpClientProtocol
    {
        [SoapDocumentMethod("DrateVio/PegarXmlEnvioPrefeitura", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string PegarXmlEnvioPrefeitura(int pGrupo, int pEmpresa, int p3, int p4, int p5, int p6, int p7)
        {
            object[] results = Invoke("PegarXmlEnvioPrefeitura", new object[] { pGrupo, pEmpresa, p3, p4, p5, p6, p7 });
            return (string)results[0];
        }

        [SoapDocumentMethod("DrateVio/ImportarXMLNFSeTerceiroMigrate", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoNFSe ImportarXMLNFSeTerceiroMigrate(long pId)
        {
            object[] results = Invoke("ImportarXMLNFSeTerceiroMigrate", new object[] { pId });
            return (RetornoNFSe)results[0];
        }

        [SoapDocumentMethod("DrateVio/GerarDANFSe", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public byte[] GerarDANFSe(int p1, int p2, int p3, int p4, int p5, int p6, long p7)
        {
            object[] results = Invoke("GerarDANFSe", new object[] { p1, p2, p3, p4, p5, p6, p7 });
            return (byte[])results[0];
        }

        [SoapDocumentMethod("DrateVio/Enviar", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoNFSe Enviar(object pGrupo, object pEmpresa, object pFilial, object pUnidade, int pDiferenciadorNumero, int pSerie, int pNumero)
        {
            object[] results = Invoke("Enviar", new object[] { pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorNumero, pSerie, pNumero });
            return (RetornoNFSe)results[0];
        }

        [SoapDocumentMethod("DrateVio/Cancelar", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoNFSe Cancelar(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pDiferenciadorNumero, int pSerie, int pNumero, string pMotivo, int pCodigoUsuario)
        {
            object[] results = Invoke("Cancelar", new object[] { pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorNumero, pSerie, pNumero, pMotivo, pCodigoUsuario });
            return (RetornoNFSe)results[0];
        }

        [SoapDocumentMethod("DrateVio/Reimprimir", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoNFSe Reimprimir(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pDiferenciadorNumero, int pSerie, int pNumero)
        {
            object[] results = Invoke("Reimprimir", new object[] { pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorNumero, pSerie, pNumero });
            return (RetornoNFSe)results[0];
        }

        [SoapDocumentMethod("DrateVio/ProcessarRetornoNFSe", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoNFSe ProcessarRetornoNFSe(object pGrupo, object pEmpresa, object pFilial, object pUnidade, int pDiferenciadorNumero, int pSerie, int pNumero)
        {
            object[] results = Invoke("ProcessarRetornoNFSe", new object[] { pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorNumero, pSerie, pNumero });
            return (RetornoNFSe)results[0];
        }

        [SoapDocumentMethod("DrateVio/BuscarRetornoDiretorio", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoNFSe[] BuscarRetornoDiretorio(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pCodigoUsuario)
        {
            object[] results = Invoke("BuscarRetornoDiretorio", new object[] { pGrupo, pEmpresa, pFilial, pUnidade, pCodigoUsuario });
            return (RetornoNFSe[])results[0];
        }

        [SoapDocumentMethod("DrateVio/ExportarDANFSe", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoNFSe ExportarDANFSe(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pDiferenciadorNumero, int pSerie, int pNumero)
        {
            object[] results = Invoke("ExportarDANFSe", new object[] { pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorNumero, pSerie, pNumero });
            return (RetornoNFSe)results[0];
        }

        [SoapDocumentMethod("DrateVio/PegarXmlEnvioPrefeituraPorChaveRPS", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string PegarXmlEnvioPrefeituraPorChaveRPS(int pGrupo, int pEmpresa, int pFilial, string pChaveRPS)
        {
            object[] results = Invoke("PegarXmlEnvioPrefeituraPorChaveRPS", new object[] { pGrupo, pEmpresa, pFilial, pChaveRPS });
            return (string)results[0];
        }

        [SoapDocumentMethod("DrateVio/PegarXmlEnvioG2KA", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string PegarXmlEnvioG2KA(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pDiferenciadorNumero, int pSerie, int pNumero)
        {
            object[] results = Invoke("PegarXmlEnvioG2KA", new object[] { pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorNumero, pSerie, pNumero });
            return (string)results[0];
        }

        [SoapDocumentMethod("DrateVio/Dispose", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void Dispose()
        {
            Invoke("Dispose", new object[0]);
        }
    }
}
