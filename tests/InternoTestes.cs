/*
 * Checks the internal service's URL check, which is expected to return the stub URL and version,
 * and two licence-status cases that are refused before any token check passes.
 */
using Xunit;

namespace Tests
{
    /// <summary>
    /// Interno.svc: validação do endereço do EDIWS (substituto de stubs/Substitutos, neste processo) e a verificação de licença.
    /// </summary>
    public class InternoTestes : TestesEDIWS
    {
        [Fact]
        public void ValidarUrlEDIWSServicoConsultaAVersaoDoEDIWS()
        {
            // The expected URL and version prefix are what the stub reports for these two
            // arguments.
            var retorno = new SolreZo.Interno().ValidarUrlEDIWSServico("33", "URLEDIWS");

            Assert.False(retorno.erro, retorno.mensagem);
            Assert.Equal("http://127.0.0.1:8092/DrateVio/EDIWS/DrateVioVirtual2.asmx", retorno.urlvalidacaows);
            Assert.StartsWith("DrateVioVirtual2 ", retorno.versaoediws);
        }

        [Fact]
        public void LicencaSemClienteNaInstalacaoNaoEhAutorizada()
        {
            // This test sets no client on aboutjetclass, so the licence lookup is expected to stop
            // at the client step.
            var retorno = new SolreZo.Interno().StatusTokenLicenca("930", "11444777000161");

            Assert.False(retorno.autorizado);
            Assert.Equal("Processo Abortado Validando Licença! Cliente não encontrado.", retorno.mensagem);
        }

        [Fact]
        public void LicencaSemTokenNaoEhAutorizada()
        {
            // The UPDATE has no WHERE, so every aboutjetclass row gets client 930. The licence row
            // links product 930 to the filial with this CNPJ but has no token, hence the expected
            // message.
            Banco.Executar(@"
                DELETE FROM produtodistribuicao WHERE id = 930; DELETE FROM produtodistribuicao_licenca WHERE id = 930; DELETE FROM filial WHERE grupo = 930;
                UPDATE aboutjetclass SET idclientepraxiointegra = 930;
                INSERT INTO produtodistribuicao (id, nome, ativo) VALUES (930, 'API DOCUMENTO', 1);
                INSERT INTO filial (grupo, empresa, codigo, cnpj, uf) VALUES (930, 1, 1, '11444777000161', 'SP');
                INSERT INTO produtodistribuicao_licenca (id, idproddist, grupo, empresa, filial) VALUES (930, 930, 930, 1, 1);");
            try
            {
                var retorno = new SolreZo.Interno().StatusTokenLicenca("930", "11444777000161");

                Assert.False(retorno.autorizado);
                Assert.Equal("Processo Abortado Validando Licença! Token não definido.", retorno.mensagem);
            }
            finally
            {
                // Runs even when an assertion fails, so the client id does not leak into the other
                // licence test.
                Banco.Executar("UPDATE aboutjetclass SET idclientepraxiointegra = NULL");
            }
        }
    }
}
