/*
 * Calls the SolreZo NFSe client against the EDIWS endpoint that the TestesEDIWS base sets up,
 * covering three cases: sending an RPS, cancelling an RPS that was never sent, and asking for the
 * XML of an unknown RPS key. The expected messages show how the arguments map: the first three
 * strings are group, company and branch, and the next four are joined with dashes into the RPS
 * key.
 */
using Services.WS.NFSe;
using Xunit;

namespace Tests
{
    /// <summary>
    /// NFSe.svc: envio, cancelamento e XML de RPS pelo EDIWS (o substituto de stubs/Substitutos, neste processo).
    /// </summary>
    public class NFSeTestes : TestesEDIWS
    {
        [Fact]
        public void EnviarPassaORPSAPrefeitura()
        {
            // RPS number 9101 is used only here, so the "enviado" message can be matched exactly.
            // It reads back as key 0-0-1-9101 for group 9, company 9, branch 9.
            var retorno = new SolreZo.NFSe().Enviar("9", "9", "9", "0", "0", "1", "9101");

            Assert.Equal(SituacaoProcessamento.Item0, retorno.SituacaoProcessamento);
            Assert.Equal(SituacaoArquivo.OK, retorno.SituacaoNFSe);
            Assert.Contains("RPS 0-0-1-9101 (grupo 9, empresa 9, filial 9) enviado à prefeitura no lote", retorno.Mensagem);
        }

        [Fact]
        public void CancelarRPSNuncaEnviadoVoltaComoErro()
        {
            // Number 9102 is not sent by any other test in this class, so the cancellation must
            // come back as Item2 with the "não foi enviado" message.
            var retorno = new SolreZo.NFSe().Cancelar("9", "9", "9", "0", "0", "1", "9102", "Serviço não prestado", "5");

            Assert.Equal(SituacaoProcessamento.Item2, retorno.SituacaoProcessamento);
            Assert.Equal("RPS 0-0-1-9102 (grupo 9, empresa 9, filial 9) não foi enviado à prefeitura.", retorno.Mensagem);
        }

        [Fact]
        public void XmlDeChaveRPSDesconhecidaVoltaNulo()
        {
            // The key uses the same dashed form that the send and cancel messages print.
            Assert.Null(new SolreZo.NFSe().PegarXmlEnvioPrefeituraPorChaveRPS("9", "9", "9", "0-0-1-9103"));
        }
    }
}
