/*
 * Calls SolreZo's SimConsulta client against the EDIWS endpoint of the TestesEDIWS base. One test
 * checks that the query data reaches EDIWS, and the other that an unreachable EDIWS comes back as
 * an error that includes the URL.
 */
using Xunit;

namespace Tests
{
    /// <summary>
    /// SimConsulta.svc: consultas ao EDIWS (o substituto de stubs/Substitutos, neste processo).
    /// </summary>
    public class SimConsultaTestes : TestesEDIWS
    {
        [Fact]
        public void ConsultaSimNFeCompletaPassaAChaveAoEDIWS()
        {
            // The assertions read values back from the message: the group/company/branch triple
            // and the "download forçado" wording that follows the "true" flag.
            var retorno = new SolreZo.SimConsulta().ConsultaSimNFeCompleta("1", "2", "3", "35261112345678000195550010000012341000012346", "true");

            Assert.False(retorno.erro, retorno.mensagem);
            Assert.Contains("número 1234, emitente CNPJ 12345678000195", retorno.mensagem);
            Assert.Contains("(grupo 1, empresa 2, filial 3), download forçado", retorno.mensagem);
        }

        [Fact]
        public void EDIWSForaDoArRetornaErroComAUrl()
        {
            // Nothing listens on port 1, so the call fails to connect. The error message shows the
            // full address built from this base plus /DrateVio/EDIWS/SimConsulta.asmx.
            ApontarEDIWS("http://127.0.0.1:1");

            var retorno = new SolreZo.SimConsulta().ConsultaANTT("1", "1", "11222333000181");

            Assert.True(retorno.erro);
            Assert.Contains("UrlWebService: http://127.0.0.1:1/DrateVio/EDIWS/SimConsulta.asmx", retorno.mensagem);
        }
    }
}
