/*
 * Checks the electronic quotation service for a published quotation and for an order the portal
 * does not know, asserting the status and message returned.
 */
using Services.WS.CotacaoEletronica;
using Xunit;

namespace Tests
{
    /// <summary>
    /// CotacaoEletronica.svc: cotações e pedidos no portal pelo EDIWS (o substituto de stubs/Substitutos, neste processo).
    /// </summary>
    public class CotacaoEletronicaTestes : TestesEDIWS
    {
        [Fact]
        public void EnviarCotacaoEletronicaPublicaNoPortal()
        {
            var retorno = new SolreZo.CotacaoEletronica().EnviarCotacaoEletronica("9", "9", "9301");

            Assert.Equal(SituacaoEnvio.Item0, retorno.SituacaoEnvio);
            Assert.Equal("Cotação eletrônica 9301 (grupo 9, empresa 9) publicada no portal.", retorno.Mensagem);
        }

        [Fact]
        public void PedidoInexistenteVoltaComoErro()
        {
            var retorno = new SolreZo.CotacaoEletronica().AtualizarPedidoParaEntregue("9-9-9302");

            // The unknown order gets status Item2, where the successful publication above got
            // Item0.
            Assert.Equal(SituacaoEnvio.Item2, retorno.SituacaoEnvio);
            Assert.Equal("Pedido 9-9-9302 não existe no portal.", retorno.Mensagem);
        }
    }
}
