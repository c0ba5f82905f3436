/*
 * Checks SolreZo's Rastreadora client against the Substitutos services. The constructor points
 * urlproducao for rastreadora ids 1 and 4 there through Apontar, then rebuilds the group 1201
 * data: two configurations, one account, one antenna and vehicle RST1A12. Authorizations done by a
 * test outlive that rebuild, because a repeated AutorizarVeiculo call fails as "já autorizado".
 * For that reason every test that authorizes also calls Remover.
 */
using Xunit;

namespace Tests
{
    /// <summary>
    /// Rastreadora.svc: macros da Sascar (SOAP) e autorização de veículos na Autotrac (REST), pelos substitutos.
    /// </summary>
    public class RastreadoraTestes : TestesServicosDeFora
    {
        public RastreadoraTestes()
        {
            Apontar("rastreadora_urlwebservice", "urlproducao", "idrastreadora = 1");
            Apontar("rastreadora_urlwebservice", "urlproducao", "idrastreadora = 4");
            // Deletes come before inserts, so a rerun does not hit duplicate ids. Configuration
            // 12040 (rastreadora 4) has a novasenha. Configuration 12010 (rastreadora 1) owns
            // account 912012 and antenna 120120. The vehicle row links to both through
            // codigocontarastreadora 1201 and numeroantena 120120.
            Banco.Executar(@"DELETE FROM rastreadora_configuracao WHERE grupo = 1201;
                DELETE FROM rastreadora_conta WHERE id = 12011; DELETE FROM rastreadora_veiculo WHERE idrastcfg = 12010; DELETE FROM veiculo WHERE placa = 'RST1A12';
                INSERT INTO rastreadora_configuracao (id, grupo, empresa, idrastreadora, tiposervidorintegracao, filapositronposicao, usuario, senha, novasenha) VALUES
                    (12040, 1201, 1, 4, 5, NULL, 'sascar12', 'senha12', 'senha12-nova'),
                    (12010, 1201, 1, 1, 5, 'chave-atic-12', 'autotrac12', 'senha12', NULL);
                INSERT INTO rastreadora_conta (id, idrastcfg, codigoconta, codigointegracao) VALUES (12011, 12010, '1201', '912012');
                INSERT INTO rastreadora_veiculo (idrastcfg, idrastcta, numeroantena, codigointegracao) VALUES (12010, 12011, '120120', '7120120');
                INSERT INTO veiculo (placa, codigocontarastreadora, numeroantena) VALUES ('RST1A12', '1201', '120120');");
        }

        /// <summary>
        /// Arguments are group 1201, company 1, rastreadora 1 and the plate. The third argument
        /// selects the configuration by idrastreadora.
        /// </summary>
        private static Repositorio.Entidades.SolreZo.Rastreadora.RetRastreadora Remover()
        {
            return new SolreZo.Rastreadora().RemoverAutorizarVeiculo("1201", "1", "1", "RST1A12");
        }

        [Fact]
        public void ObterMacrosTrocaASenhaEGravaAsMacrosDoTeclado()
        {
            // Uses configuration 12040. Success means the stored senha now holds the value that
            // was in novasenha. It also means the four active macros for rastreadora 4 are saved,
            // each name carrying the user sascar12.
            var retorno = new SolreZo.Rastreadora().ObterMacros("1201", "1", "4", "1");

            Assert.True(retorno.Sucesso, retorno.MensagemErro);
            Assert.Equal("senha12-nova", Banco.Coluna("SELECT senha FROM rastreadora_configuracao WHERE id = 12040")[0]);
            Assert.Equal(new object[] { "Início de viagem (sascar12)", "Parada (sascar12)", "Fim de viagem (sascar12)", "Abastecimento (sascar12)" },
                Banco.Coluna("SELECT nome FROM rastreadora_macro WHERE idrastreadora = 4 AND ativo = 1 ORDER BY idmacro"));
        }

        [Fact]
        public void AutorizarVeiculoAutorizaAAntenaNaConta()
        {
            var retorno = new SolreZo.Rastreadora().AutorizarVeiculo("1201", "1", "1", "RST1A12");
            // The second call on the same vehicle must fail. Its message names integration code
            // 7120120 and account 912012, both taken from the rows inserted above.
            var repetido = new SolreZo.Rastreadora().AutorizarVeiculo("1201", "1", "1", "RST1A12");
            Remover();

            Assert.True(retorno.Sucesso, retorno.MensagemErro);
            Assert.Contains("Veículo 7120120 já autorizado na conta 912012", repetido.MensagemErro);
        }

        [Fact]
        public void RemoverAutorizarVeiculoTiraAAutorizacao()
        {
            new SolreZo.Rastreadora().AutorizarVeiculo("1201", "1", "1", "RST1A12");

            var retorno = Remover();

            Assert.True(retorno.Sucesso, retorno.MensagemErro);
            // After one successful removal, a second removal must report the vehicle as not
            // authorized.
            Assert.Contains("não autorizado", Remover().MensagemErro);
        }

        [Fact]
        public void BuscarContasRastreadoraListaAsContas()
        {
            new SolreZo.Rastreadora().AutorizarVeiculo("1201", "1", "1", "RST1A12");

            var retorno = new SolreZo.Rastreadora().BuscarContasRastreadora("1201", "1", "1");
            Remover();

            Assert.True(retorno.Sucesso);
            // Even on success, the account list comes back in MensagemErro.
            Assert.Contains("Code: 912012, Name: Conta 912012, FamilyDescription: OnixSat", retorno.MensagemErro);
        }

        [Fact]
        public void BuscarVeiculoContaRastreadoraConsultaAConta()
        {
            var retorno = new SolreZo.Rastreadora().BuscarVeiculoContaRastreadora("1201", "1", "1", "912012");

            Assert.True(retorno.Sucesso, retorno.MensagemErro);
        }

        [Fact]
        public void RastreadoraQueORegistroNaoNomeiaNaoEHomologada()
        {
            // No configuration for rastreadora 2 is inserted for group 1201, and the call is
            // expected to abort with "Rastreadora não homologada."
            var retorno = new SolreZo.Rastreadora().AutorizarVeiculo("1201", "1", "2", "RST1A12");

            Assert.False(retorno.Sucesso);
            Assert.Equal("Erro ao Autorizar Veículo. Processo Abortado! Rastreadora não homologada.", retorno.MensagemErro);
        }
    }
}
