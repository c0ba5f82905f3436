/*
 * Each test calls one ValePedagio operation directly, with the base class having pointed URLEDIWS
 * at the local stub. It then checks the status and the exact message that come back.
 */
using Services.WS.ValePedagio;
using Xunit;

namespace Tests
{
    /// <summary>
    /// ValePedagio.svc: vale-pedágio e TAGs pelo EDIWS (o substituto de stubs/Substitutos, neste processo).
    /// </summary>
    public class ValePedagioTestes : TestesEDIWS
    {
        [Fact]
        public void TransmitirEnviaOValePedagioAAdministradora()
        {
            // The first three arguments are the group, company and branch, and the last three form
            // the voucher id. The expected message shows this with 9, 9, 9 and 0-0-9401.
            var retorno = new SolreZo.ValePedagio().Transmitir("9", "9", "9", "0", "0", "9401");

            Assert.Equal(SituacaoEnvio.Item0, retorno.SituacaoEnvio);
            Assert.StartsWith("Vale-pedágio 0-0-9401 (grupo 9, empresa 9, filial 9) transmitido à administradora sob o nº", retorno.MensagemCompleta);
        }

        [Fact]
        public void LiberarValeNaoTransmitidoVoltaComoErro()
        {
            var retorno = new SolreZo.ValePedagio().Liberar("9", "9", "9", "0", "0", "9402");

            Assert.Equal(SituacaoEnvio.Item2, retorno.SituacaoEnvio);
            Assert.Equal("Vale-pedágio 0-0-9402 (grupo 9, empresa 9, filial 9) não foi transmitido à administradora.", retorno.MensagemCompleta);
        }

        [Fact]
        public void ConsultarTagComPlacaInvalidaVoltaErro()
        {
            var retorno = new SolreZo.ValePedagio().ConsultarSituacaoTagVeiculo("9", "9", "AB12", "1");

            Assert.True(retorno.Erro);
            Assert.Equal("Placa inválida: AB12", retorno.MensagemCompleta);
        }
    }
}
