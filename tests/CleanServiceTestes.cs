/*
 * Tests CleanService: scheduled deletion of rows from a throwaway table, plus the creation and
 * reloading of the service parameters. The constructor recreates limpeza_teste with 40 rows for g
 * = 1..40. Even g is marked OK, odd g is marked ERRO, and each row is dated g days back. Agendar
 * adds schedule 1 for that table with the single condition situacao = 'OK'.
 */
using System;
using System.Linq;
using System.Threading;
using Repositorio.Services.Maintenance;
using Repositorio.Services.PelvivioCleanService;
using Xunit;

namespace Tests
{
    /// <summary>
    /// CleanService: parâmetros do serviço e exclusão agendada de registros (Agendamento).
    /// </summary>
    public class CleanServiceTestes
    {
        public CleanServiceTestes()
        {
            Banco.Executar(@"
                DELETE FROM agendamentodelecaoregistro_condicao; DELETE FROM agendamentodelecaoregistro;
                DROP TABLE IF EXISTS limpeza_teste;
                CREATE TABLE limpeza_teste (id serial PRIMARY KEY, situacao varchar(10), dtinc timestamp);
                INSERT INTO limpeza_teste (situacao, dtinc)
                SELECT CASE WHEN g % 2 = 0 THEN 'OK' ELSE 'ERRO' END, now() - (g || ' days')::interval FROM generate_series(1, 40) g;");
        }

        private static void Agendar(int pAtivoInativo)
        {
            // DayOfWeek counts Sunday as 0, which matches the column order
            // executardomingo..executarsabado, so only today's column gets 1. On a Wednesday (3),
            // dias is "2,2,2,1,2,2,2".
            var hoje = (int)DateTime.Now.DayOfWeek;
            var dias = string.Join(",", Enumerable.Range(0, 7).Select(x => x == hoje ? "1" : "2"));
            // The schedule keeps 10 days (qtddiapermanece) on the dtinc column, and its execution
            // times run from 00:00:00 to 23:59:59.
            Banco.Executar($@"
                INSERT INTO agendamentodelecaoregistro (sequencia, ativoinativo, nometabela, campodatafiltro, qtddiapermanece, qtddelecaoregistro,
                    hrexecucaoinicial, hrexecucaofinal, executardomingo, executarsegunda, executarterca, executarquarta, executarquinta, executarsexta, executarsabado)
                VALUES (1, {pAtivoInativo}, 'limpeza_teste', 'dtinc', 10, 7, '2000-01-01 00:00:00', '2000-01-01 23:59:59', {dias});
                INSERT INTO agendamentodelecaoregistro_condicao VALUES (1, 1, 'situacao', '=', 'OK');");
        }

        private static long Contar(string pCondicao)
        {
            return (long)Banco.Coluna("SELECT count(*) FROM limpeza_teste WHERE " + pCondicao).Single();
        }

        [Fact]
        public void AgendamentoAtivoExcluiSoOsRegistrosAntigosDaCondicao()
        {
            Agendar(1);

            new Agendamento().ExecutarProcedimento();

            // Deletion runs on the service threads, so the test polls for up to 30 seconds before
            // asserting.
            Banco.Aguardar(() => Contar("situacao = 'OK' AND dtinc < now() - interval '10 days'") == 0);
            Assert.Equal(0, Contar("situacao = 'OK' AND dtinc < now() - interval '10 days'"));
            // OK rows are g = 2, 4, ..., 40. The g = 10 row is already older than now() - 10 days
            // when it is checked, so only g = 2, 4, 6 and 8 remain, giving 4.
            Assert.Equal(4, Contar("situacao = 'OK'"));
            // All 20 ERRO rows stay, because the condition limits deletion to OK rows.
            Assert.Equal(20, Contar("situacao = 'ERRO'"));
        }

        [Fact]
        public void AgendamentoInativoNaoExclui()
        {
            Agendar(2);

            new Agendamento().ExecutarProcedimento();
            // A fixed two-second wait replaces polling here, since no change is expected.
            Thread.Sleep(2000);

            Assert.Equal(40, Contar("true"));
        }

        [Fact]
        public void ParametrosSaoCriadosNaPrimeiraExecucaoELidosComSeuTipo()
        {
            // Removing service 2 and its parameters makes the next constructor run as a first
            // execution.
            Banco.Executar("DELETE FROM manutencao.gerenciamentoservico_parametro WHERE codigoservico = 2; DELETE FROM manutencao.gerenciamentoservico WHERE codigoservico = 2;");

            var parametros = new CleanService("CleanService", "ServicoLimpeza");

            Assert.Equal(15, parametros.TempoPadraoProcessamento);
            Assert.Equal("15", Banco.Coluna("SELECT valorparametro FROM manutencao.gerenciamentoservico_parametro WHERE codigoservico = 2 AND nomeparametro = 'TempoPadraoProcessamento'").Single());
            // After that first execution, primeiraExecucao is stored as "false".
            Assert.Equal("false", Banco.Coluna("SELECT valorparametro FROM manutencao.gerenciamentoservico_parametro WHERE codigoservico = 2 AND nomeparametro = 'primeiraExecucao'").Single());

            Banco.Parametro(2, "TempoPadraoProcessamento", "7");
            // A changed value is seen only after CarregarParametros reads the table again.
            parametros.CarregarParametros();

            Assert.Equal(7, parametros.TempoPadraoProcessamento);
        }
    }
}
