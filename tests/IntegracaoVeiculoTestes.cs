/*
 * Calls the vehicle-integration service class directly, without a web endpoint, to register a
 * vehicle and to fetch IPVA and DPVAT debts through the stub. The constructor deletes child tax
 * rows before their parent document records and then rebuilds the setup. It creates a company
 * configuration for grupo 1213 that points to integration 12130 with the same token, the stub URL,
 * two document records (12131 and 12132), and vehicle SMT1A13 marked integrado 0. The tests then
 * check the status, installments and values written back to those tables.
 */
using Repositorio.Entidades.SolreZo.IntegracaoVeiculo;
using Xunit;

namespace Tests
{
    /// <summary>
    /// IntegracaoVeiculo (sem serviço na API): cadastro de veículos e pendências de IPVA/DPVAT na Smartec, pelo substituto.
    /// </summary>
    public class IntegracaoVeiculoTestes : TestesServicosDeFora
    {
        /// <summary>
        /// There is one instance per test because xUnit creates the class anew each time. The three
        /// constructor arguments are null.
        /// </summary>
        private readonly Repositorio.Services.SolreZo.IntegracaoVeiculo.IntegracaoVeiculo integracao = new Repositorio.Services.SolreZo.IntegracaoVeiculo.IntegracaoVeiculo(null, null, null);

        public IntegracaoVeiculoTestes()
        {
            Banco.Executar($@"DELETE FROM empresa_configuracao WHERE grupo = 1213; DELETE FROM cadastrointegracao WHERE id = 12130; DELETE FROM url WHERE idcadastrointegracao = 12130;
                DELETE FROM gerenciadoradocumentalveiculo_ipva WHERE idgerenciadoradocumentalveiculo IN (12131, 12132);
                DELETE FROM gerenciadoradocumentalveiculo_dpvat WHERE idgerenciadoradocumentalveiculo IN (12131, 12132);
                DELETE FROM gerenciadoradocumentalveiculo WHERE id IN (12131, 12132); DELETE FROM veiculo WHERE placa = 'SMT1A13'; DELETE FROM veiculo_integracao WHERE placa = 'SMT1A13';
                INSERT INTO empresa_configuracao (grupo, empresa, tokengerenciadoradocumentalveiculo, gerenciadoradocumentalveiculo, idcadastrointegracaoinfracao)
                    VALUES (1213, 1, 'token-smartec-12', 1, 12130);
                INSERT INTO cadastrointegracao (id, tipointegracao, token) VALUES (12130, 32, 'token-smartec-12');
                INSERT INTO url (idcadastrointegracao, tipo, urlws) VALUES (12130, 1, '{Substitutos}Smartec');
                INSERT INTO gerenciadoradocumentalveiculo (id, codigorenavam, dtbase) VALUES (12131, '12121212126', '2026-03-01'), (12132, '98765432103', '2026-03-01');
                INSERT INTO veiculo (placa, codigorenavam) VALUES ('SMT1A13', '01234567897');
                INSERT INTO veiculo_integracao (placa, integrado) VALUES ('SMT1A13', 0);");
        }

        [Fact]
        public void EnviarVeiculoCadastraNaSmartecEMarcaIntegrado()
        {
            // database is a string in day/month/year form, not a DateTime. The renavam matches the
            // one given to the vehicle in the constructor.
            var envio = new envIntegracaoVeiculo { grupo = 1213, empresa = 1, placa = "SMT1A13", renavam = "01234567897", uf = "PR", database = "01/03/2026" };

            var retorno = integracao.EnviarVeiculo(envio);

            Assert.False(retorno.erro, retorno.mensagem);
            Assert.Equal("Veículo placa: SMT1A13. Mensagem: Sucesso", retorno.mensagem);
            // integrado starts at 0 in the constructor and is expected to be 3 after a successful
            // send.
            Assert.Equal(3, Banco.Coluna("SELECT integrado FROM veiculo_integracao WHERE placa = 'SMT1A13'")[0]);
        }

        [Fact]
        public void ConsultarPendenciaIPVAGravaAsCotasDoAno()
        {
            var retorno = integracao.ConsultarPendenciaIPVA(1213, 1, 12131);

            Assert.False(retorno.erro, retorno.mensagem);
            // Five installments of 905.20 are expected, sorted by due date. numerocota > 0 leaves
            // out any row whose installment number is 0 or less.
            Assert.Equal(new object[] { 905.20m, 905.20m, 905.20m, 905.20m, 905.20m },
                Banco.Coluna("SELECT valorcota FROM gerenciadoradocumentalveiculo_ipva WHERE idgerenciadoradocumentalveiculo = 12131 AND numerocota > 0 ORDER BY vencimentocota"));
            Assert.Equal(new System.DateTime(2026, 1, 20), Banco.Coluna("SELECT min(vencimentocota) FROM gerenciadoradocumentalveiculo_ipva WHERE idgerenciadoradocumentalveiculo = 12131 AND numerocota > 0")[0]);
            // The single-payment amount is read from the row where valorcotaunica is set, apart
            // from the installment rows.
            Assert.Equal(4390.22m, Banco.Coluna("SELECT valorcotaunica FROM gerenciadoradocumentalveiculo_ipva WHERE idgerenciadoradocumentalveiculo = 12131 AND valorcotaunica > 0")[0]);
        }

        [Fact]
        public void ConsultarPendenciaIPVADPVATGravaOsDoisVencimentos()
        {
            var retorno = integracao.ConsultarPendenciaIPVADPVAT(1213, 1, 12132);

            Assert.False(retorno.erro, retorno.mensagem);
            // count(*) is a long. Seven IPVA rows are expected for record 12132, and its DPVAT
            // amount sits in a separate table.
            Assert.Equal(7L, Banco.Coluna("SELECT count(*) FROM gerenciadoradocumentalveiculo_ipva WHERE idgerenciadoradocumentalveiculo = 12132")[0]);
            Assert.Equal(11.03m, Banco.Coluna("SELECT valor FROM gerenciadoradocumentalveiculo_dpvat WHERE idgerenciadoradocumentalveiculo = 12132")[0]);
        }
    }
}
