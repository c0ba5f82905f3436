using Repositorio.Entidades.SolreZo.IntegracaoPneu;
using Xunit;

namespace Tests
{
    /// <summary>
    /// IntegracaoPneu (sem serviço na API): veículos, marcas e pneus enviados à Aferineu, pelo substituto.
    /// </summary>
    public class IntegracaoPneuTestes : TestesServicosDeFora
    {
        private readonly Repositorio.Services.SolreZo.IntegracaoPneu.IntegracaoPneu integracao = new Repositorio.Services.SolreZo.IntegracaoPneu.IntegracaoPneu(null, null, null);

        public IntegracaoPneuTestes()
        {
            Banco.Executar($@"DELETE FROM integracaopneu_configuracao WHERE id = 12140;
                INSERT INTO integracaopneu_configuracao (id, idintegracaopneu, urlwebservice, token) VALUES (12140, 1, '{Substitutos}aferineu', 'token-aferineu-' || txid_current());");
        }

        [Fact]
        public void EnviarVeiculoCadastraAPlaca()
        {
            var retorno = integracao.EnviarVeiculo(new envEnviarVeiculo { idcontaintegracaopneu = 12140, placa = "PNU1A12" });

            Assert.False(retorno.erro, retorno.mensagem);
            Assert.Equal("Veículo PNU1A12 cadastrado.", retorno.mensagem);
        }

        [Fact]
        public void EnviarMarcaPneuCadastraAMarca()
        {
            var retorno = integracao.EnviarMarcaPneu(new envEnviarMarcaPneu { idcontaintegracaopneu = 12140, descricao = "Pirelli" });

            Assert.False(retorno.erro, retorno.mensagem);
            Assert.Equal("Marca Pirelli cadastrada.", retorno.mensagem);
        }

        [Fact]
        public void EnviarPneuDeMarcaJaEnviada()
        {
            integracao.EnviarMarcaPneu(new envEnviarMarcaPneu { idcontaintegracaopneu = 12140, descricao = "Michelin" });

            var retorno = integracao.EnviarPneu(new envEnviarPneu { idcontaintegracaopneu = 12140, numerofogo = "F-1201", marca = "Michelin" });

            Assert.False(retorno.erro, retorno.mensagem);
            Assert.Equal("Pneu F-1201 cadastrado.", retorno.mensagem);
        }
    }
}
