/*
 * Tests detailed auditing of auditoria_teste, a table with a composite key. The constructor
 * recreates the table and registers it as active and modified in auditoriadetalhe_controle. Each
 * test runs ExecutarProcedimento, changes data or the control row, and runs it again. It then
 * checks auditoriadetalhe, the last sequence and autoria_copia.registro.
 */
using Repositorio.Services.DravoDor;
using Xunit;
using static Tests.Banco;

namespace Tests
{
    /// <summary>
    /// DravoDor (Auditoria_Detalhada): auditoria detalhada da tabela auditoria_teste, ativa em auditoriadetalhe_controle.
    /// </summary>
    public class DravoDorTestes
    {
        public DravoDorTestes()
        {
            Banco.Executar(@"
                DROP TABLE IF EXISTS auditoria_teste;
                DELETE FROM auditoriadetalhe WHERE tabela = 'auditoria_teste'; DELETE FROM autoria_copia.registro WHERE tabela = 'auditoria_teste';
                DELETE FROM auditoriadetalhe_controle WHERE tabela = 'auditoria_teste';
                CREATE TABLE auditoria_teste (embarque integer, item integer, quantidade integer, descricao text, PRIMARY KEY (embarque, item));
                INSERT INTO auditoriadetalhe_controle (tabela, schematabela, ativo, modificado) VALUES ('auditoria_teste', 'public', true, true);");
        }

        [Fact]
        public void AlteracaoNaTabelaAuditadaGeraAuditoriaDetalhada()
        {
            var auditoria = new Auditoria_Detalhada();
            // This first run happens before any data change, so the insert and update below are
            // the first two audited operations.
            auditoria.ExecutarProcedimento();
            Banco.Executar("INSERT INTO auditoria_teste VALUES (700001, 1, 5, 'Caixa'); UPDATE auditoria_teste SET quantidade = 8 WHERE embarque = 700001;");

            auditoria.ExecutarProcedimento();

            // One insert plus one update gives ultimasequencia 2.
            Assert.Equal(2L, Valor("SELECT ultimasequencia FROM auditoriadetalhe_controle WHERE tabela = 'auditoria_teste'"));
            // The insert is stored one row per column, with new values for all four columns under
            // sequence 1.
            Assert.Equal("descricao:Caixa|embarque:700001|item:1|quantidade:5",
                Valor("SELECT string_agg(campo || ':' || valornovo, '|' ORDER BY campo) FROM auditoriadetalhe WHERE tabela = 'auditoria_teste' AND sequencia = 1 AND operacao = 'I'"));
            // The update records only quantidade, from 5 to 8, with the primary key kept as JSON
            // in chave.
            Assert.Equal("U|quantidade|5|8|700001",
                Valor("SELECT concat_ws('|', operacao, campo, valoranterior, valornovo, chave ->> 'embarque') FROM auditoriadetalhe WHERE tabela = 'auditoria_teste' AND sequencia = 2"));
            Assert.Equal(0L, Valor("SELECT count(*) FROM autoria_copia.registro WHERE tabela = 'auditoria_teste'"));
        }

        [Fact]
        public void TabelaDesativadaDeixaDeSerAuditada()
        {
            var auditoria = new Auditoria_Detalhada();
            auditoria.ExecutarProcedimento();
            // Sets ativo false and modificado true together; the next run is expected to clear
            // modificado.
            Banco.Executar("UPDATE auditoriadetalhe_controle SET ativo = false, modificado = true WHERE tabela = 'auditoria_teste'");

            auditoria.ExecutarProcedimento();
            Banco.Executar("INSERT INTO auditoria_teste VALUES (700002, 1, 3, 'Palete')");

            // modificado reads false after that run, and the insert made afterwards leaves
            // autoria_copia.registro empty.
            Assert.Equal(false, Valor("SELECT modificado FROM auditoriadetalhe_controle WHERE tabela = 'auditoria_teste'"));
            Assert.Equal(0L, Valor("SELECT count(*) FROM autoria_copia.registro WHERE tabela = 'auditoria_teste'"));
        }
    }
}
