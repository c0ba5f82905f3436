using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace Services.WS.ValePedagio
{
    /// <summary>
    /// Cliente SOAP do serviço ValePedagio.
    /// </summary>
    [WebServiceBinding(Name = "ValePedagioSoap", Namespace = "DrateVio")]
    public class ValePedagio : SoapHttpClientProtocol
    {
        [SoapDocumentMethod("DrateVio/Transmitir", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoValePedagio Transmitir(object pGrupo, object pEmpresa, object pFilial, object pUnidade, object pDiferenciadorSequencia, int pSequencia)
        {
            object[] results = Invoke("Transmitir", new object[] { pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorSequencia, pSequencia });
            return (RetornoValePedagio)results[0];
        }

        [SoapDocumentMethod("DrateVio/Liberar", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoValePedagio Liberar(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pDiferenciadorSequencia, int pSequencia)
        {
            object[] results = Invoke("Liberar", new object[] { pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorSequencia, pSequencia });
            return (RetornoValePedagio)results[0];
        }

        [SoapDocumentMethod("DrateVio/Sincronizar", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoValePedagio Sincronizar(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pDiferenciadorSequencia, int pSequencia)
        {
            object[] results = Invoke("Sincronizar", new object[] { pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorSequencia, pSequencia });
            return (RetornoValePedagio)results[0];
        }

        [SoapDocumentMethod("DrateVio/CancelarV2", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoValePedagio CancelarV2(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pDiferenciadorSequencia, int pSequencia, string pMotivo)
        {
            object[] results = Invoke("CancelarV2", new object[] { pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorSequencia, pSequencia, pMotivo });
            return (RetornoValePedagio)results[0];
        }

        [SoapDocumentMethod("DrateVio/ImportarExtrato", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoValePedagio ImportarExtrato(int pGrupo, int pEmpresa)
        {
            object[] results = Invoke("ImportarExtrato", new object[] { pGrupo, pEmpresa });
            return (RetornoValePedagio)results[0];
        }

        [SoapDocumentMethod("DrateVio/ImportarPracaPedagio", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoValePedagio ImportarPracaPedagio(int pGrupo, int pEmpresa)
        {
            object[] results = Invoke("ImportarPracaPedagio", new object[] { pGrupo, pEmpresa });
            return (RetornoValePedagio)results[0];
        }

        [SoapDocumentMethod("DrateVio/ConsultarCartao", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoValePedagio ConsultarCartao(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pDiferenciadorSequencia, int pSequencia)
        {
            object[] results = Invoke("ConsultarCartao", new object[] { pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorSequencia, pSequencia });
            return (RetornoValePedagio)results[0];
        }

        [SoapDocumentMethod("DrateVio/IncluirAtualizarCartao", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoValePedagio IncluirAtualizarCartao(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pDiferenciadorSequencia, int pSequencia)
        {
            object[] results = Invoke("IncluirAtualizarCartao", new object[] { pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorSequencia, pSequencia });
            return (RetornoValePedagio)results[0];
        }

        [SoapDocumentMethod("DrateVio/BuscarValorValePedagio", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoValePedagio BuscarValorValePedagio(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pDiferenciadorSequencia, int pSequencia)
        {
            object[] results = Invoke("BuscarValorValePedagio", new object[] { pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorSequencia, pSequencia });
            return (RetornoValePedagio)results[0];
        }

        [SoapDocumentMethod("DrateVio/ConsultarTagPedagio", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSTag ConsultarTagPedagio(int pGrupo, int pEmpresa, string pNumeroTag, string pPlaca, string pCodigoCadastroFavorecido, int pAdministradora)
        {
            object[] results = Invoke("ConsultarTagPedagio", new object[] { pGrupo, pEmpresa, pNumeroTag, pPlaca, pCodigoCadastroFavorecido, pAdministradora });
            return (RetornoWSTag)results[0];
        }

        [SoapDocumentMethod("DrateVio/PagarPedagio", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoValePedagio PagarPedagio(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pDiferenciadorSequencia, int pSequencia)
        {
            object[] results = Invoke("PagarPedagio", new object[] { pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorSequencia, pSequencia });
            return (RetornoValePedagio)results[0];
        }

        [SoapDocumentMethod("DrateVio/ObterReciboValePedagio", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoValePedagioRecibo ObterReciboValePedagio(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pDiferenciadorSequencia, int pSequencia)
        {
            object[] results = Invoke("ObterReciboValePedagio", new object[] { pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorSequencia, pSequencia });
            return (RetornoValePedagioRecibo)results[0];
        }

        [SoapDocumentMethod("DrateVio/ConsultarSituacaoTagVeiculo", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSTag ConsultarSituacaoTagVeiculo(int pGrupo, int pEmpresa, string pPlaca, int pAdministradora)
        {
            object[] results = Invoke("ConsultarSituacaoTagVeiculo", new object[] { pGrupo, pEmpresa, pPlaca, pAdministradora });
            return (RetornoWSTag)results[0];
        }

        [SoapDocumentMethod("DrateVio/Dispose", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void Dispose()
        {
            Invoke("Dispose", new object[0]);
        }
    }
}
