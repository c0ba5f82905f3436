/*
 * Calls the Email service's MontaQuery directly with a SQL text and checks the result: column
 * names on success, the database error text on failure.
 */
using Repositorio.Entidades.SolreZo.Email;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Email.svc/MontaQuery: os campos de uma consulta para os modelos de e-mail.
    /// </summary>
    public class EmailTestes
    {
        [Fact]
        public void MontaQueryRetornaAsColunasDaConsulta()
        {
            // Group 1, company 1 is recreated so the query reads a known row.
            Banco.Executar("DELETE FROM empresa WHERE grupo = 1 AND codigo = 1; INSERT INTO empresa VALUES (1, 1, 'Transportes Exemplo');");

            var retorno = new SolreZo.Email().MontaQuery(new MontaQuery { query = "SELECT nome, codigo AS empresa FROM empresa" });

            Assert.False(retorno.isErro);
            // Names follow the select list and its aliases in order, so codigo comes back as
            // empresa.
            Assert.Equal(new[] { "nome", "empresa" }, retorno.campos);
        }

        [Fact]
        public void MontaQueryInvalidaRetornaOErroDoBanco()
        {
            var retorno = new SolreZo.Email().MontaQuery(new MontaQuery { query = "SELECT * FROM tabela_inexistente" });

            Assert.True(retorno.isErro);
            // The missing table's name must reach erro.
            Assert.Contains("tabela_inexistente", retorno.erro);
        }
    }
}
