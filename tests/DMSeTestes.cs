/*
 * Checks DMS-e lot sending and rejection lookup through the EDIWS, plus the error returned when
 * the EDIWS address points to a closed port.
 */
using Services.WS.DMSe;
using Xunit;

namespace Tests
{
    /// <summary>
    /// DMSe.svc: lotes da DMS-e pelo EDIWS em AvaCorp/EDIWS/DMSe.asmx (o substituto de stubs/Substitutos, neste processo).
    /// </summary>
    public class DMSeTestes : TestesEDIWS
    {
        [Fact]
        public void EnviarLoteDMSePassaOLoteAPrefeitura()
        {
            // The UF is passed in lower case and comes back upper case in the message.
            var retorno = new SolreZo.DMSe().EnviarLoteDMSe("chave-9", "9", "9", "go", "1", "9201");

            Assert.Equal(SituacaoLoteDmse.Item0, retorno.SituacaoLoteDmse);
            Assert.Equal("Lote 9201 da DMS-e (grupo 9, empresa 9, UF GO, tipo de documento 1) recebido pela prefeitura.", retorno.Mensagem);
        }

        [Fact]
        public void CriticaDeLoteNuncaEnviadoVoltaComoErro()
        {
            // No lot was ever sent with number 9202, so the lookup answers with Item5 and a "not
            // sent" message.
            var retorno = new SolreZo.DMSe().ConsultarCriticaLoteDMSe("chave-9", "9", "9", "GO", "1", "9202");

            Assert.Equal(SituacaoLoteDmse.Item5, retorno.SituacaoLoteDmse);
            Assert.EndsWith("não foi enviado.", retorno.Mensagem);
        }

        [Fact]
        public void EDIWSForaDoArRetornaErroComAUrl()
        {
            // Points the EDIWS at port 1 on loopback, so the call fails and the message ends with
            // the full DMSe.asmx URL built from that address.
            ApontarEDIWS("http://127.0.0.1:1");

            var retorno = new SolreZo.DMSe().EnviarLoteDMSe("chave-9", "9", "9", "GO", "1", "9203");

            Assert.Equal(SituacaoLoteDmse.Item5, retorno.SituacaoLoteDmse);
            Assert.EndsWith("http://127.0.0.1:1/AvaCorp/EDIWS/DMSe.asmx", retorno.Mensagem);
        }
    }
}
