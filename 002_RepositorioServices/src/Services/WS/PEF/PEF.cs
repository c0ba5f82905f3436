/*
 * Exposes the PEF SOAP operations as blocking calls that share no state beyond the inherited Url,
 * Credentials and Timeout. Each method copies its arguments, in declaration order, into an object
 * array, passes it to Invoke with the operation name, and casts the first reply element to its
 * return type: RetornoWSTag for the two tag calls, RetornoWSRoterizacao for
 * BuscarValorValePedagio, IncluirRota and ConsultarRNTRC, and RetornoWSDrateVio, or an array of
 * it, for the rest. The ContratoFrete calls are keyed by pGrupo, pEmpresa and pSequenciaPEF, the
 * parcel calls by pGrupo, pEmpresa, pFilial, pUnidade and pSequencia. Url is never assigned here,
 * so it must be set before the first call.
 */
using System;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace Services.WS.PEF
{
    /// <summary>
    /// Cliente SOAP do serviço PEF do EDIWS (DrateVio/EDIWS/PEF.asmx): contratos de frete, parcelas, vale-pedágio, TAG e RNTRC junto às administradoras.
    /// </summary>
    [WebServiceBinding(Name = "PEFSoap", Namespace = "DrateVio")]
    public class PEF : SoapHttpClientProtocol
    {
        /// <summary>
        /// EnviarContratoFrete is keyed by pGrupo, pEmpresa and pSequenciaPEF, the same triple used
        /// by most contract calls below.
        /// </summary>
        [SoapDocumentMethod("DrateVio/EnviarContratoFrete", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSDrateVio EnviarContratoFrete(int pGrupo, int pEmpresa, long pSequenciaPEF)
        {
            // Invoke looks the operation up by this string, so it must stay equal to the method
            // name, and the array order must match the parameter order.
            object[] results = Invoke("EnviarContratoFrete", new object[] { pGrupo, pEmpresa, pSequenciaPEF });
            // The cast throws only on a type mismatch; a null first element comes back as null, so
            // callers check before reading fields.
            return (RetornoWSDrateVio)results[0];
        }

        /// <summary>
        /// Same key triple as EnviarContratoFrete, sent under the EnviarPagamentoAvulso operation.
        /// </summary>
        [SoapDocumentMethod("DrateVio/EnviarPagamentoAvulso", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSDrateVio EnviarPagamentoAvulso(int pGrupo, int pEmpresa, long pSequenciaPEF)
        {
            object[] results = Invoke("EnviarPagamentoAvulso", new object[] { pGrupo, pEmpresa, pSequenciaPEF });
            return (RetornoWSDrateVio)results[0];
        }

        /// <summary>
        /// Keyed by pGrupo, pEmpresa and pCodigoUsuario instead of one contract, and returns an
        /// array of results.
        /// </summary>
        [SoapDocumentMethod("DrateVio/EnviarContratosFretePendentes", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSDrateVio[] EnviarContratosFretePendentes(int pGrupo, int pEmpresa, int pCodigoUsuario)
        {
            object[] results = Invoke("EnviarContratosFretePendentes", new object[] { pGrupo, pEmpresa, pCodigoUsuario });
            // The array cast passes a null through, so a null array can reach the caller besides
            // the empty case.
            return (RetornoWSDrateVio[])results[0];
        }

        /// <summary>
        /// Adds pMotivoCancelamento as the fourth element of the wrapped request; nothing here
        /// checks it for null or empty.
        /// </summary>
        [SoapDocumentMethod("DrateVio/CancelarContratoFrete", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSDrateVio CancelarContratoFrete(int pGrupo, int pEmpresa, long pSequenciaPEF, string pMotivoCancelamento)
        {
            object[] results = Invoke("CancelarContratoFrete", new object[] { pGrupo, pEmpresa, pSequenciaPEF, pMotivoCancelamento });
            return (RetornoWSDrateVio)results[0];
        }

        /// <summary>
        /// Mirrors CancelarContratoFrete, with pMotivoInterromper as the text argument.
        /// </summary>
        [SoapDocumentMethod("DrateVio/InterromperContratoFrete", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSDrateVio InterromperContratoFrete(int pGrupo, int pEmpresa, long pSequenciaPEF, string pMotivoInterromper)
        {
            object[] results = Invoke("InterromperContratoFrete", new object[] { pGrupo, pEmpresa, pSequenciaPEF, pMotivoInterromper });
            return (RetornoWSDrateVio)results[0];
        }

        /// <summary>
        /// LiberarViagemContratoFrete, ConsultarContratoFrete, AtualizarContratoFrete,
        /// RetificarContratoFrete, EncerrarContratoFrete and AlterarValoresContratoFrete all send
        /// the same three keys and differ only in the operation name.
        /// </summary>
        [SoapDocumentMethod("DrateVio/LiberarViagemContratoFrete", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSDrateVio LiberarViagemContratoFrete(int pGrupo, int pEmpresa, long pSequenciaPEF)
        {
            // Because these calls share one signature, a wrong operation string would still
            // compile and run a different server action.
            object[] results = Invoke("LiberarViagemContratoFrete", new object[] { pGrupo, pEmpresa, pSequenciaPEF });
            return (RetornoWSDrateVio)results[0];
        }

        [SoapDocumentMethod("DrateVio/ConsultarContratoFrete", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSDrateVio ConsultarContratoFrete(int pGrupo, int pEmpresa, long pSequenciaPEF)
        {
            object[] results = Invoke("ConsultarContratoFrete", new object[] { pGrupo, pEmpresa, pSequenciaPEF });
            return (RetornoWSDrateVio)results[0];
        }

        [SoapDocumentMethod("DrateVio/AtualizarContratoFrete", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSDrateVio AtualizarContratoFrete(int pGrupo, int pEmpresa, long pSequenciaPEF)
        {
            object[] results = Invoke("AtualizarContratoFrete", new object[] { pGrupo, pEmpresa, pSequenciaPEF });
            return (RetornoWSDrateVio)results[0];
        }

        [SoapDocumentMethod("DrateVio/RetificarContratoFrete", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSDrateVio RetificarContratoFrete(int pGrupo, int pEmpresa, long pSequenciaPEF)
        {
            object[] results = Invoke("RetificarContratoFrete", new object[] { pGrupo, pEmpresa, pSequenciaPEF });
            return (RetornoWSDrateVio)results[0];
        }

        [SoapDocumentMethod("DrateVio/EncerrarContratoFrete", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSDrateVio EncerrarContratoFrete(int pGrupo, int pEmpresa, long pSequenciaPEF)
        {
            object[] results = Invoke("EncerrarContratoFrete", new object[] { pGrupo, pEmpresa, pSequenciaPEF });
            return (RetornoWSDrateVio)results[0];
        }

        [SoapDocumentMethod("DrateVio/AlterarValoresContratoFrete", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSDrateVio AlterarValoresContratoFrete(int pGrupo, int pEmpresa, long pSequenciaPEF)
        {
            object[] results = Invoke("AlterarValoresContratoFrete", new object[] { pGrupo, pEmpresa, pSequenciaPEF });
            return (RetornoWSDrateVio)results[0];
        }

        /// <summary>
        /// ContratoFretePDF adds pDocumentoViagem as a fourth string after the contract keys.
        /// </summary>
        [SoapDocumentMethod("DrateVio/ContratoFretePDF", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSDrateVio ContratoFretePDF(int pGrupo, int pEmpresa, long pSequenciaPEF, string pDocumentoViagem)
        {
            object[] results = Invoke("ContratoFretePDF", new object[] { pGrupo, pEmpresa, pSequenciaPEF, pDocumentoViagem });
            return (RetornoWSDrateVio)results[0];
        }

        /// <summary>
        /// ImportarOperacao takes pAdministradoraPEF in place of the contract sequence.
        /// </summary>
        [SoapDocumentMethod("DrateVio/ImportarOperacao", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSDrateVio ImportarOperacao(int pGrupo, int pEmpresa, int pAdministradoraPEF)
        {
            object[] results = Invoke("ImportarOperacao", new object[] { pGrupo, pEmpresa, pAdministradoraPEF });
            return (RetornoWSDrateVio)results[0];
        }

        /// <summary>
        /// Puts pUsuario first, ahead of pGrupo, unlike every other call here, so argument order
        /// needs checking at each call site.
        /// </summary>
        [SoapDocumentMethod("DrateVio/ImportarConciliacaoFinanceira", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSDrateVio ImportarConciliacaoFinanceira(int pUsuario, int pGrupo, int pEmpresa, int pAdministradoraPEF, DateTime pDataConsulta)
        {
            // pDataConsulta is a DateTime, which XmlSerializer writes in xs:dateTime form with its
            // time part included.
            object[] results = Invoke("ImportarConciliacaoFinanceira", new object[] { pUsuario, pGrupo, pEmpresa, pAdministradoraPEF, pDataConsulta });
            return (RetornoWSDrateVio)results[0];
        }

        /// <summary>
        /// Parcel calls switch to a five-part key, pGrupo, pEmpresa, pFilial, pUnidade and
        /// pSequencia; this one also sends pSituacaoParcela as a plain int.
        /// </summary>
        [SoapDocumentMethod("DrateVio/AlterarSituacaoParcela", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSDrateVio AlterarSituacaoParcela(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pSequencia, int pSituacaoParcela)
        {
            object[] results = Invoke("AlterarSituacaoParcela", new object[] { pGrupo, pEmpresa, pFilial, pUnidade, pSequencia, pSituacaoParcela });
            return (RetornoWSDrateVio)results[0];
        }

        /// <summary>
        /// PagarParcela, ConsultarSituacaoParcela and AtualizarSituacaoParcela send the same five
        /// keys and differ only by operation name.
        /// </summary>
        [SoapDocumentMethod("DrateVio/PagarParcela", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSDrateVio PagarParcela(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pSequencia)
        {
            object[] results = Invoke("PagarParcela", new object[] { pGrupo, pEmpresa, pFilial, pUnidade, pSequencia });
            return (RetornoWSDrateVio)results[0];
        }

        /// <summary>
        /// Replaces pSequencia with pUsuarioMark and returns an array of results rather than one.
        /// </summary>
        [SoapDocumentMethod("DrateVio/PagarParcelasMarcadas", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSDrateVio[] PagarParcelasMarcadas(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pUsuarioMark)
        {
            object[] results = Invoke("PagarParcelasMarcadas", new object[] { pGrupo, pEmpresa, pFilial, pUnidade, pUsuarioMark });
            // Same null pass-through as the other array casts.
            return (RetornoWSDrateVio[])results[0];
        }

        [SoapDocumentMethod("DrateVio/ConsultarSituacaoParcela", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSDrateVio ConsultarSituacaoParcela(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pSequencia)
        {
            object[] results = Invoke("ConsultarSituacaoParcela", new object[] { pGrupo, pEmpresa, pFilial, pUnidade, pSequencia });
            return (RetornoWSDrateVio)results[0];
        }

        [SoapDocumentMethod("DrateVio/AtualizarSituacaoParcela", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSDrateVio AtualizarSituacaoParcela(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pSequencia)
        {
            object[] results = Invoke("AtualizarSituacaoParcela", new object[] { pGrupo, pEmpresa, pFilial, pUnidade, pSequencia });
            return (RetornoWSDrateVio)results[0];
        }

        /// <summary>
        /// Omits pSequencia, so the request names a pFilial and pUnidade rather than one parcel,
        /// and returns an array.
        /// </summary>
        [SoapDocumentMethod("DrateVio/AtualizarSituacaoParacelasEmProcessamento", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSDrateVio[] AtualizarSituacaoParacelasEmProcessamento(int pGrupo, int pEmpresa, int pFilial, int pUnidade)
        {
            object[] results = Invoke("AtualizarSituacaoParacelasEmProcessamento", new object[] { pGrupo, pEmpresa, pFilial, pUnidade });
            return (RetornoWSDrateVio[])results[0];
        }

        /// <summary>
        /// Same four keys as the call above, but returns a single RetornoWSDrateVio.
        /// </summary>
        [SoapDocumentMethod("DrateVio/VerificaStatusParcelaAdiantamentosEfetivados", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSDrateVio VerificaStatusParcelaAdiantamentosEfetivados(int pGrupo, int pEmpresa, int pFilial, int pUnidade)
        {
            object[] results = Invoke("VerificaStatusParcelaAdiantamentosEfetivados", new object[] { pGrupo, pEmpresa, pFilial, pUnidade });
            return (RetornoWSDrateVio)results[0];
        }

        /// <summary>
        /// Sends nine arguments, with pCategoriaVeiculo and pCaminho as strings and pAdministradora
        /// last, and returns RetornoWSRoterizacao.
        /// </summary>
        [SoapDocumentMethod("DrateVio/BuscarValorValePedagio", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSRoterizacao BuscarValorValePedagio(int pGrupo, int pEmpresa, int pFilial, int pUnidade, string pCategoriaVeiculo, int pTrajeto, int pIdaVolta, string pCaminho, int pAdministradora)
        {
            // With nine positional arguments, a swapped pair of ints such as pTrajeto and
            // pIdaVolta still compiles, so the array must follow the signature exactly.
            object[] results = Invoke("BuscarValorValePedagio", new object[] { pGrupo, pEmpresa, pFilial, pUnidade, pCategoriaVeiculo, pTrajeto, pIdaVolta, pCaminho, pAdministradora });
            return (RetornoWSRoterizacao)results[0];
        }

        /// <summary>
        /// IncluirRota sends the four location keys, pTrajeto and pAdministradora.
        /// </summary>
        [SoapDocumentMethod("DrateVio/IncluirRota", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSRoterizacao IncluirRota(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pTrajeto, int pAdministradora)
        {
            object[] results = Invoke("IncluirRota", new object[] { pGrupo, pEmpresa, pFilial, pUnidade, pTrajeto, pAdministradora });
            return (RetornoWSRoterizacao)results[0];
        }

        /// <summary>
        /// ConsultarRNTRC identifies the record by the string pCodigoCadastro and also returns
        /// RetornoWSRoterizacao.
        /// </summary>
        [SoapDocumentMethod("DrateVio/ConsultarRNTRC", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSRoterizacao ConsultarRNTRC(int pGrupo, int pEmpresa, int pFilial, int pUnidade, string pCodigoCadastro, int pAdministradora)
        {
            object[] results = Invoke("ConsultarRNTRC", new object[] { pGrupo, pEmpresa, pFilial, pUnidade, pCodigoCadastro, pAdministradora });
            return (RetornoWSRoterizacao)results[0];
        }

        /// <summary>
        /// This tag query sends pGrupo and pEmpresa without pFilial or pUnidade, then pNumeroTag,
        /// pPlaca and pCodigoCadastro.
        /// </summary>
        [SoapDocumentMethod("DrateVio/ConsultarTagPedagio", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSTag ConsultarTagPedagio(int pGrupo, int pEmpresa, string pNumeroTag, string pPlaca, string pCodigoCadastro, int pAdministradora)
        {
            object[] results = Invoke("ConsultarTagPedagio", new object[] { pGrupo, pEmpresa, pNumeroTag, pPlaca, pCodigoCadastro, pAdministradora });
            return (RetornoWSTag)results[0];
        }

        /// <summary>
        /// IncluirAdesaoTagPedagio takes nine arguments; pPlaca comes after pCodigoCadastro here
        /// but before it in ConsultarTagPedagio, so an argument list reused between them puts
        /// values in the wrong slots.
        /// </summary>
        [SoapDocumentMethod("DrateVio/IncluirAdesaoTagPedagio", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSTag IncluirAdesaoTagPedagio(int pGrupo, int pEmpresa, int pFilial, int pUnidade, string pCodigoCadastro, string pPlaca, string pCategoriaVeiculo, string pNumeroTag, int pAdministradora)
        {
            object[] results = Invoke("IncluirAdesaoTagPedagio", new object[] { pGrupo, pEmpresa, pFilial, pUnidade, pCodigoCadastro, pPlaca, pCategoriaVeiculo, pNumeroTag, pAdministradora });
            // Like every call here, this blocks the thread until the reply arrives or the
            // inherited Timeout expires.
            return (RetornoWSTag)results[0];
        }
    }
}
