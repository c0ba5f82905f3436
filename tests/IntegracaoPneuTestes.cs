/*
 * Calls the tire-integration service class directly, not through a web endpoint. Configuration
 * 12140 points it at the stub's aferineu path. Each test sends brands, models, tires or vehicles
 * through the one configuration id, then checks erro and the exact mensagem. Some tests send a
 * brand first because models and tires refer to a brand by its name. The constructor replaces the
 * configuration row on every run.
 */
using Repositorio.Entidades.SolreZo.IntegracaoPneu;
using Xunit;

namespace Tests
{
    /// <summary>
    /// IntegracaoPneu (sem serviço na API): veículos, marcas, modelos e pneus enviados à Aferineu e suas consultas, pelo substituto.
    /// </summary>
    public class IntegracaoPneuTestes : TestesServicosDeFora
    {
        /// <summary>
        /// xUnit builds a new class instance for each test, so each test gets its own service
        /// object. Its three constructor arguments are null.
        /// </summary>
        private readonly Repositorio.Services.SolreZo.IntegracaoPneu.IntegracaoPneu integracao = new Repositorio.Services.SolreZo.IntegracaoPneu.IntegracaoPneu(null, null, null);

        public IntegracaoPneuTestes()
        {
            // txid_current() makes the token differ from one constructor run to the next. Several
            // tests expect to see only the items they sent themselves, such as the exact brand and
            // model lists in BuscarDadosAuxiliares.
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
            // The brand is sent first. Without it, a model is refused, as
            // EnviarModeloPneuDeMarcaNaoEnviadaERecusado shows.
            integracao.EnviarMarcaPneu(new envEnviarMarcaPneu { idcontaintegracaopneu = 12140, descricao = "Michelin" });

            var retorno = integracao.EnviarPneu(new envEnviarPneu { idcontaintegracaopneu = 12140, numerofogo = "F-1201", marca = "Michelin" });

            Assert.False(retorno.erro, retorno.mensagem);
            Assert.Equal("Pneu F-1201 cadastrado.", retorno.mensagem);
        }

        [Fact]
        public void EnviarModeloPneuDeMarcaJaEnviada()
        {
            integracao.EnviarMarcaPneu(new envEnviarMarcaPneu { idcontaintegracaopneu = 12140, descricao = "Michelin" });

            var retorno = integracao.EnviarModeloPneu(new envEnviarModeloPneu { idcontaintegracaopneu = 12140, descricao = "XZE2", marca = "Michelin" });

            Assert.False(retorno.erro, retorno.mensagem);
            Assert.Equal("Modelo XZE2 cadastrado.", retorno.mensagem);
        }

        [Fact]
        public void EnviarModeloPneuDeMarcaNaoEnviadaERecusado()
        {
            // No Goodyear brand was sent under this test's token, so the model is expected to be
            // refused with erro set.
            var retorno = integracao.EnviarModeloPneu(new envEnviarModeloPneu { idcontaintegracaopneu = 12140, descricao = "Eagle", marca = "Goodyear" });

            Assert.True(retorno.erro);
            Assert.Equal("Marca Goodyear não cadastrada.", retorno.mensagem);
        }

        [Fact]
        public void BuscarDadosAuxiliaresTrazMarcasEModelos()
        {
            integracao.EnviarMarcaPneu(new envEnviarMarcaPneu { idcontaintegracaopneu = 12140, descricao = "Pirelli" });
            integracao.EnviarModeloPneu(new envEnviarModeloPneu { idcontaintegracaopneu = 12140, descricao = "FR85", marca = "Pirelli" });

            var retorno = integracao.BuscarDadosAuxiliares(12140);

            Assert.False(retorno.erro, retorno.mensagem);
            // Brands and models are listed in one message, with each model followed by its brand
            // in parentheses.
            Assert.Equal("Marcas: Pirelli. Modelos: FR85 (Pirelli).", retorno.mensagem);
        }

        [Fact]
        public void ImportarAfericoesDoPeriodo()
        {
            integracao.EnviarMarcaPneu(new envEnviarMarcaPneu { idcontaintegracaopneu = 12140, descricao = "Michelin" });
            integracao.EnviarPneu(new envEnviarPneu { idcontaintegracaopneu = 12140, numerofogo = "F-1301", marca = "Michelin" });
            // The tire just sent is expected to show one measurement dated today in the result.
            string hoje = System.DateTime.Today.ToString("yyyy-MM-dd");

            var retorno = integracao.ImportarAfericoes(12140, System.DateTime.Today.AddDays(-7), System.DateTime.Today);
            // The second period ends yesterday and leaves out today's measurement, so its message
            // is expected to end with ": nenhuma.".
            var anterior = integracao.ImportarAfericoes(12140, System.DateTime.Today.AddDays(-7), System.DateTime.Today.AddDays(-1));

            Assert.False(retorno.erro, retorno.mensagem);
            Assert.Equal($"Aferições de {System.DateTime.Today.AddDays(-7):yyyy-MM-dd} a {hoje}: F-1301 em {hoje}.", retorno.mensagem);
            Assert.EndsWith(": nenhuma.", anterior.mensagem);
        }

        [Fact]
        public void SincronizarPneuTrazOsPneusDaPlaca()
        {
            integracao.EnviarMarcaPneu(new envEnviarMarcaPneu { idcontaintegracaopneu = 12140, descricao = "Michelin" });
            integracao.EnviarPneu(new envEnviarPneu { idcontaintegracaopneu = 12140, numerofogo = "F-1401", marca = "Michelin", placa = "PNU1A14" });
            integracao.EnviarPneu(new envEnviarPneu { idcontaintegracaopneu = 12140, numerofogo = "F-1402", marca = "Michelin", placa = "PNU1A15" });

            // Two tires are sent on different plates. Only the one on PNU1A14 should be listed.
            var retorno = integracao.SincronizarPneu(12140, "PNU1A14");

            Assert.False(retorno.erro, retorno.mensagem);
            Assert.Equal("Pneus do veículo PNU1A14: F-1401 (Michelin).", retorno.mensagem);
        }
    }
}
