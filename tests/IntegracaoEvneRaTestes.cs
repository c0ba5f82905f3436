/*
 * Checks that drivers, carriers, vehicles, pickups and shipping schedules are sent through the web
 * service to the in-process stub, and that each queue row's situacao changes afterwards. The field
 * initializer saves the URL parameters of service 5 as "name=value" strings. The constructor then
 * points those parameters at the stub and clears every test id in 914000–914999. Dispose writes
 * the saved values back. Helpers insert the source rows plus a pending queue row (situacao 1).
 * Later sends depend on earlier ones, so a vehicle or pickup needs its carrier and driver sent
 * first.
 */
using System;
using System.Collections.Generic;
using Xunit;

namespace Tests
{
    /// <summary>
    /// IntegracaoEvneRa.svc: cadastros, veículos, coletas e programações de embarque enviados à EvneRa (o substituto de
    /// stubs/Substitutos, neste processo; os endereços são os parâmetros URLWSEvneRa* do serviço 5, devolvidos ao fim).
    /// </summary>
    public class IntegracaoEvneRaTestes : TestesIntegracoes, IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor body, so this reads the URLs before the
        /// UPDATE below rewrites them.
        /// </summary>
        private readonly List<object> parametros = Banco.Coluna("SELECT nomeparametro || '=' || valorparametro FROM manutencao.gerenciamentoservico_parametro WHERE codigoservico = 5 AND nomeparametro LIKE 'URLWSEvneRa%'");

        public IntegracaoEvneRaTestes()
        {
            Banco.Executar("UPDATE manutencao.gerenciamentoservico_parametro SET valorparametro = regexp_replace(valorparametro, 'http://[^/]+/', '" + Substitutos + "') WHERE codigoservico = 5 AND nomeparametro LIKE 'URLWSEvneRa%';"
                + "DELETE FROM integracaoevnera_motorista_cliente_fornecedor WHERE id BETWEEN 914000 AND 914999; DELETE FROM integracaoevnera_veiculo WHERE id BETWEEN 914000 AND 914999;"
                + "DELETE FROM integracaoevnera_coleta WHERE id BETWEEN 914000 AND 914999; DELETE FROM integracaoevnera_programacaoembarque WHERE id BETWEEN 914000 AND 914999;"
                + "DELETE FROM integracaoevnera_programacaoembarque_cte WHERE idintegracao BETWEEN 914000 AND 914999; DELETE FROM cadastro WHERE numero BETWEEN 914000 AND 914999;"
                + "DELETE FROM veiculo WHERE placa LIKE 'EVN%'; DELETE FROM coleta WHERE grupo = 14 AND empresa = 14; DELETE FROM filial WHERE codigo BETWEEN 914 AND 919;");
        }

        [Fact]
        public void EnviarCadastroIncluiOMotorista()
        {
            Cadastro(914001, 1, 1, Cpf(1401), "MOTORISTA EVNERA 1401");

            var retorno = new SolreZo.IntegracaoEvneRa().EnviarCadastro("914001");

            Assert.False(retorno.erro, retorno.mensagem);
            Assert.Equal("Cadastro enviado com sucesso", retorno.mensagem);
            // Cadastro always queues the row with situacao 1. A successful send is expected to
            // leave 2, while the rejection test expects 3.
            Assert.Equal(2, Situacao("integracaoevnera_motorista_cliente_fornecedor", 914001));
        }

        [Fact]
        public void EnviarVeiculoDaTransportadoraCadastrada()
        {
            // Uses the same seed as the vehicle's owner, so Cnpj(1402) is a carrier that has
            // already been sent when EnviarVeiculo runs.
            EnviarTransportadora(914002, 1402);
            Veiculo(914002, "EVN1A02", Cnpj(1402));

            var retorno = new SolreZo.IntegracaoEvneRa().EnviarVeiculo("914002");

            Assert.False(retorno.erro, retorno.mensagem);
            Assert.Equal(2, Situacao("integracaoevnera_veiculo", 914002));
        }

        [Fact]
        public void EnviarColetaComMotoristaETransportadoraCadastrados()
        {
            Coleta(914003, 915, 1403, 9143);

            var retorno = new SolreZo.IntegracaoEvneRa().EnviarColeta("914003");

            Assert.False(retorno.erro, retorno.mensagem);
            Assert.Equal("Coleta Enviada com Sucesso.", retorno.mensagem);
            // The key is built from the pickup row's grupo, empresa, filial, unidade,
            // diferenciadornumero, serie and numero: 14, 14, 915, 1, 0, 1 and 9143.
            Assert.Contains("\"chaveDocumentos\":\"14-14-915-1-0-1-9143\"", (string)Banco.Coluna("SELECT jsonenvio FROM integracaoevnera_coleta WHERE id = 914003")[0]);
        }

        [Fact]
        public void EnviarProgramacaoEmbarqueDaColetaEnviada()
        {
            // The pickup and then the vehicle are sent before the schedule is queued. The schedule
            // row points to pickup 914004, driver Cpf(1404) and plate EVN1A04, which all come from
            // seed 1404.
            Coleta(914004, 916, 1404, 9144);
            Assert.False(new SolreZo.IntegracaoEvneRa().EnviarColeta("914004").erro);
            Veiculo(914004, "EVN1A04", Cnpj(1404));
            Assert.False(new SolreZo.IntegracaoEvneRa().EnviarVeiculo("914004").erro);
            // The CT-e row is inserted without a column list, so its values follow the table's
            // column order.
            Banco.Executar($@"INSERT INTO integracaoevnera_programacaoembarque (id, situacao, grupo, empresa, diferenciadorprogramacaoembarque, numeroprogramacaoembarque, idintegracaoevneracoleta, cnpjcpfcodigomotorista, placa)
                VALUES (914004, 1, 14, 14, 0, 44, 914004, '{Cpf(1404)}', 'EVN1A04');
                INSERT INTO integracaoevnera_programacaoembarque_cte VALUES (914004, '{Chave(Cnpj(1404), 57, 9144)}', 'CT-e 9144', '{Cnpj(2404)}', '{Cnpj(3404)}', '2026-01-10 08:00', '2026-01-10 18:00', 3, 120.5)");

            var retorno = new SolreZo.IntegracaoEvneRa().EnviarProgramacaoEmbarque("914004");

            Assert.False(retorno.erro, retorno.mensagem);
            Assert.Equal("Programação de Embarque Enviada com Sucesso.", retorno.mensagem);
            Assert.Equal(2, Situacao("integracaoevnera_programacaoembarque", 914004));
        }

        [Fact]
        public void AlterarMotoristaQueAEvneRaNaoTemERejeitado()
        {
            // acao 2 is used with a CPF that was never sent, so the stub has no such driver to
            // change.
            Cadastro(914005, 1, 2, Cpf(1405), "MOTORISTA EVNERA 1405");

            var retorno = new SolreZo.IntegracaoEvneRa().EnviarCadastro("914005");

            Assert.True(retorno.erro);
            // The two parts of the message are joined by Environment.NewLine, which differs
            // between platforms.
            Assert.Equal($"Rejeitado pela EvneRa.{Environment.NewLine}Lista Erros Adicionais: 404-{Cpf(1405)} não cadastrado em motoristas; não pode ser alterado.", retorno.mensagem);
            Assert.Equal(3, Situacao("integracaoevnera_motorista_cliente_fornecedor", 914005));
        }

        /// <summary>
        /// The document goes into both cadastro.codigo and the queue's cnpjcpfcodigo, and numero
        /// and the queue id share pId.
        /// </summary>
        private static void Cadastro(long pId, int pVinculo, int pAcao, string pDocumento, string pNome)
        {
            Banco.Executar($@"INSERT INTO cadastro (numero, codigo, razaosocial, uf, cidade) VALUES ({pId}, '{pDocumento}', '{pNome}', 'GO', 'GOIANIA');
                INSERT INTO integracaoevnera_motorista_cliente_fornecedor (id, acao, vinculo, situacao, cnpjcpfcodigo) VALUES ({pId}, {pAcao}, {pVinculo}, 1, '{pDocumento}')");
        }

        private static void EnviarTransportadora(long pId, int pSemente)
        {
            // Vinculo 3 is used here, whereas drivers use 1. The send is asserted, so a failure
            // shows up here and not in the caller's own assertions.
            Cadastro(pId, 3, 1, Cnpj(pSemente), "TRANSPORTADORA EVNERA " + pSemente);
            Assert.False(new SolreZo.IntegracaoEvneRa().EnviarCadastro(pId.ToString()).erro);
        }

        private static void Veiculo(long pId, string pPlaca, string pProprietario)
        {
            // The vehicle row carries the owner document. The queued vehicle is identified only by
            // its plate.
            Banco.Executar($@"INSERT INTO veiculo (placa, proprietario) VALUES ('{pPlaca}', '{pProprietario}');
                INSERT INTO integracaoevnera_veiculo (id, acao, situacao, placa) VALUES ({pId}, 1, 1, '{pPlaca}')");
        }

        /// <summary>
        /// Coleta da filial (transportadora = CNPJ da semente, já enviada à EvneRa) com o motorista da semente, também enviado.
        /// </summary>
        private static void Coleta(long pId, int pFilial, int pSemente, int pNumero)
        {
            // The carrier gets id pId + 100 and the driver pId + 200. For example, 914003 gives
            // 914103 and 914203, both inside the range the constructor deletes. The filial CNPJ
            // equals the carrier CNPJ, the sender is Cnpj(seed + 1000) and the plate ends with the
            // seed's last digit (1403 gives EVN1A03).
            EnviarTransportadora(pId + 100, pSemente);
            Cadastro(pId + 200, 1, 1, Cpf(pSemente), "MOTORISTA EVNERA " + pSemente);
            Assert.False(new SolreZo.IntegracaoEvneRa().EnviarCadastro((pId + 200).ToString()).erro);
            Banco.Executar($@"INSERT INTO filial (grupo, empresa, codigo, cnpj) VALUES (14, 14, {pFilial}, '{Cnpj(pSemente)}');
                INSERT INTO coleta (grupo, empresa, filial, unidade, diferenciadornumero, serie, numero, cnpjcpfcodigoremetente, motorista, veiculo, dtcoleta, especie, quantidade, peso, valormercadoria)
                VALUES (14, 14, {pFilial}, 1, 0, 1, {pNumero}, '{Cnpj(pSemente + 1000)}', '{Cpf(pSemente)}', 'EVN1A0{pSemente % 10}', '2026-01-09 14:00', 'VOLS', 3, 120.5, 8000);
                INSERT INTO integracaoevnera_coleta (id, situacao, grupo, empresa, filial, unidade, diferenciadornumero, serie, numero) VALUES ({pId}, 1, 14, 14, {pFilial}, 1, 0, 1, {pNumero})");
        }

        private static int Situacao(string pTabela, long pId)
        {
            // pTabela is placed into the SQL as the table name. The situacao value is cast to int,
            // and indexing [0] throws if no row has that id.
            return (int)Banco.Coluna($"SELECT situacao FROM {pTabela} WHERE id = {pId}")[0];
        }

        /// <summary>
        /// This Dispose hides the base one. Because the class itself lists IDisposable, the
        /// interface call made by xUnit maps to this method.
        /// </summary>
        public new void Dispose()
        {
            foreach (string parametro in parametros)
            {
                // Split with a limit of 2 keeps any '=' inside the URL value as part of the value.
                string[] partes = parametro.Split(new[] { '=' }, 2);
                Banco.Parametro(5, partes[0], partes[1]);
            }
            // The base disposal runs only after every parameter has been restored.
            base.Dispose();
        }
    }
}
