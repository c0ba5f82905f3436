using Xunit;

namespace Tests
{
    /// <summary>
    /// Fusion.svc: integração com o Fusion pelo EDIWS (substituto de stubs/Substitutos, neste processo).
    /// </summary>
    public class FusionTestes : TestesEDIWS
    {
        [Fact]
        public void EntregaEnviadaAoFusion()
        {
            var retorno = new SolreZo.Fusion().EnviarEntrega("9201");

            Assert.False(retorno.erro, retorno.mensagem);
            // The message must repeat the delivery number given to EnviarEntrega.
            Assert.Equal("Entrega 9201 enviada ao Fusion.", retorno.mensagem);
        }
    }
}
