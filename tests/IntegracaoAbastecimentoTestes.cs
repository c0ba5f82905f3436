/*
 * Checks the fuel-transaction import of the integration web service against the in-process stub.
 * Each test seeds an integration record, its URL and an EDI import row, all under one id. It then
 * calls ExecutarImportacao with that id as a string and checks the returned erro and mensagem, and
 * for the successful case the rows written. The constructor first deletes rows in the
 * 914100–914199 range and every plate starting with TKL, so a test does not see data left by an
 * earlier run.
 */
using System;
using System.Net;
using System.Text;
using Xunit;

namespace Tests
{
    /// <summary>
    /// IntegracaoAbastecimento.svc: abastecimentos dos cartões da TicketLog (o substituto de stubs/Substitutos, neste
    /// processo) importados pela importação EDI ligada ao cadastro de integração 43.
    /// </summary>
    public class IntegracaoAbastecimentoTestes : TestesIntegracoes
    {
        public IntegracaoAbastecimentoTestes()
        {
            Banco.Executar("DELETE FROM abastecimento_integracao WHERE placa LIKE 'TKL%'; DELETE FROM veiculo WHERE placa LIKE 'TKL%';"
                + "DELETE FROM ediimportacao WHERE id BETWEEN 914100 AND 914199; DELETE FROM cadastrointegracao WHERE id BETWEEN 914100 AND 914199; DELETE FROM url WHERE idcadastrointegracao BETWEEN 914100 AND 914199;");
        }

        [Fact]
        public void ExecutarImportacaoGravaOsAbastecimentosDoCartao()
        {
            // The credential is stored Base64-encoded in the token column. The test expects the
            // stub to accept this one and to refuse the one used in the rejection test.
            Integracao(914101, "frota:segredo");
            Banco.Executar("INSERT INTO veiculo (placa) VALUES ('TKL1A01')");
            using (var cliente = new WebClient())
            {
                // Posts a card transaction for the plate to the stub's endpoint, so the import has
                // something to fetch from it.
                cliente.UploadString(Substitutos + "ticketlog-servicos/ebs/cartaoVeiculo", "{\"codigoCliente\":914101,\"placa\":\"TKL1A01\",\"numeroMatricula\":77,\"cnpjEstabelecimento\":\"" + Cnpj(1410) + "\",\"quilometragem\":120000}");
            }

            var retorno = new SolreZo.IntegracaoAbastecimento().ExecutarImportacao("914101");

            Assert.False(retorno.erro, retorno.mensagem);
            // count(*) comes back as a long, hence 2L. The dttransacao filter keeps only
            // transactions dated from yesterday onward.
            Assert.Equal(2L, Banco.Coluna("SELECT count(*) FROM abastecimento_integracao WHERE placa = 'TKL1A01' AND litros = 40 AND dttransacao >= current_date - 1")[0]);
        }

        [Fact]
        public void CredencialRecusadaPelaTicketLogVoltaComoErro()
        {
            Integracao(914102, "sem-senha");

            var retorno = new SolreZo.IntegracaoAbastecimento().ExecutarImportacao("914102");

            Assert.True(retorno.erro);
            // Only the prefix is matched, so any text after the stub's JSON reply does not fail
            // the test.
            Assert.StartsWith("Message: Processo Abortado!Não foi possível consumir o Web Service search: {\"sucesso\":false,\"mensagem\":\"Credencial inválida.\"}.", retorno.mensagem);
        }

        private static void Integracao(long pId, string pCredencial)
        {
            // One pId is used as the integration id, carrier code, URL owner and EDI import id.
            // That way the single id given to ExecutarImportacao links all three rows.
            Banco.Executar($@"INSERT INTO cadastrointegracao (id, tipointegracao, ambiente, codigotransportadora, token, abastecimentotipoproduto, grupo, empresa)
                    VALUES ({pId}, 43, 1, '{pId}', '{Convert.ToBase64String(Encoding.UTF8.GetBytes(pCredencial))}', '1', 14, 14);
                INSERT INTO url (idcadastrointegracao, tipo, ambiente, urlws) VALUES ({pId}, 1, 1, '{Substitutos}');
                INSERT INTO ediimportacao (id, idcadastrointegracao) VALUES ({pId}, {pId})");
        }
    }
}
