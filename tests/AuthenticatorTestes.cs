/*
 * Tests the integration Authenticator against the database. login is checked against the
 * integration user and password columns of aboutjetclass. validaToken is expected to find the
 * company whose settings hold the token and return its grupo and empresa.
 */
using System;
using System.Text;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Authenticator (biblioteca): login do usuário de integração e validação dos tokens de acesso das empresas.
    /// </summary>
    public class AuthenticatorTestes
    {
        /// <summary>
        /// The token is the Base64 of a CNPJ followed by a suffix. Its first eight digits,
        /// 99888777, are the cnpj seeded for company 131-7.
        /// </summary>
        private static readonly string Token = Convert.ToBase64String(Encoding.UTF8.GetBytes("99888777000166-token13"));

        [Fact]
        public void LoginConfereUsuarioESenhaDeIntegracao()
        {
            // There is no WHERE clause, so every aboutjetclass row gets these credentials. The
            // finally block clears them so later tests start without an integration login.
            Banco.Executar("UPDATE aboutjetclass SET usuarioavawsintegracao = 'integra13', senhaavawsintegracao = 'senha13'");
            try
            {
                var autenticador = new Repositorio.Services.SolreZo.Authenticator.Authenticator();

                Assert.True(autenticador.login("integra13", "senha13"));
                Assert.False(autenticador.login("integra13", "outra"));
            }
            finally
            {
                Banco.Executar("UPDATE aboutjetclass SET usuarioavawsintegracao = NULL, senhaavawsintegracao = NULL");
            }
        }

        [Fact]
        public void ValidaTokenDeServicoDaEmpresaDoCnpj()
        {
            Banco.Executar($@"DELETE FROM empresa WHERE grupo = 131; DELETE FROM dratevioi_empresa_configuracao WHERE grupo = 131;
                INSERT INTO empresa (grupo, codigo, nome, cnpj, ativoinativo) VALUES (131, 7, 'Empresa do token', '99888777', 1);
                INSERT INTO dratevioi_empresa_configuracao (grupo, empresa, tokenacessoservico) VALUES (131, 7, '{Token}')");

            var retorno = new Repositorio.Services.SolreZo.Authenticator.Authenticator().validaToken(Token, 1);

            Assert.True(retorno.valido);
            // grupo and empresa joined as 131-7 are the keys of the seeded company.
            Assert.Equal("131-7", retorno.grupo + "-" + retorno.empresa);
        }
    }
}
