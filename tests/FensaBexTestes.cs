/*
 * Drives GerarDocumentoAutomatico for group 1701 in two ways. ExecutarServico runs the threaded
 * service with one Habilitar* switch on and waits until a database condition holds, while Rotina
 * gives a routine whose Processar* methods the tests call directly inside a transaction. The
 * constructor snapshots the service's Habilitar* parameters and seeds a pending document request
 * for collection 501. ReceberNFe adds the received NF-e the CT-e needs, and Dispose puts the
 * parameters back and drops the scratch table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Repositorios;
using Repositorio.Services.GerarDocumentoAutomatico;
using Repositorio.Services.Maintenance;
using Xunit;
using static Tests.Banco;

namespace Tests
{
    /// <summary>
    /// FensaBex (GerarDocumentoAutomatico): CT-e gerado do registro pendente, baixa de fatura em lote, faturamento da despesa
    /// operacional e fila de scripts pelas threads do ExecutarProcedimento; despesa já faturada e CT-e refeito depois do erro.
    /// Dados no grupo 1701; os parâmetros Habilitar* do serviço 10 voltam ao que eram.
    /// </summary>
    public class FensaBexTestes : IDisposable
    {
        private const string ChaveNFe = "52260333044455000168550010000017011000017012";
        /// <summary>
        /// Each Habilitar* name of service 10 mapped to its value as read before any test changed
        /// it; Dispose writes these back.
        /// </summary>
        private readonly Dictionary<string, string> habilitar;

        public FensaBexTestes()
        {
            // Built and discarded before the snapshot is read, so whatever its construction does
            // to the database happens first.
            new FensaBex("FensaBex", "FensaBexTestes");
            // Rows come back as name=value strings and are split on '=' into key and value.
            habilitar = Banco.Coluna("SELECT nomeparametro || '=' || valorparametro FROM manutencao.gerenciamentoservico_parametro WHERE codigoservico = 10 AND nomeparametro LIKE 'Habilitar%'")
                .Cast<string>().ToDictionary(x => x.Split('=')[0], x => x.Split('=')[1]);
            // xUnit runs this before every test. All group 1701 data, the queues for ids 170101 to
            // 170199 and the scratch table are rebuilt. This leaves collection 501 and request
            // 170101 with gerarconhecimento = 1, the state the CT-e tests start from.
            Banco.Executar(@"
                DELETE FROM empresa WHERE grupo = 1701; DELETE FROM filial WHERE grupo = 1701; DELETE FROM coleta WHERE grupo = 1701;
                DELETE FROM conhecimento WHERE grupo = 1701; DELETE FROM conhecimento_notafiscal WHERE grupo = 1701;
                DELETE FROM documentoeletronicolote WHERE grupo = 1701; DELETE FROM documentoeletronicolote_documento WHERE grupo = 1701;
                DELETE FROM xmldocumentoeletronico WHERE grupo = 1701; DELETE FROM gerarcoletaautomatico WHERE grupo = 1701;
                DELETE FROM gerardocumentoautomatico WHERE grupo = 1701; DELETE FROM gerardocumentoautomatico_documento WHERE grupo = 1701;
                DELETE FROM gerardocumentoautomatico_log WHERE grupo = 1701; DELETE FROM fatura WHERE grupo = 1701;
                DELETE FROM fatura_baixalote WHERE grupo = 1701; DELETE FROM fatura_baixalote_fatura WHERE idbaixalote = 170101;
                DELETE FROM despesaoperacional WHERE grupo = 1701; DELETE FROM filadespesaoperacional WHERE iddespesaoperacional BETWEEN 170101 AND 170199;
                DELETE FROM filaexecucaoscript WHERE idprocesso = 170101; DELETE FROM manutencao.logservico WHERE grupo = 1701;
                DROP TABLE IF EXISTS fensabex_script; CREATE TABLE fensabex_script (id integer);
                INSERT INTO empresa (grupo, codigo, nome) VALUES (1701, 1, 'TRANSPORTES FENSABEX');
                INSERT INTO filial (grupo, empresa, codigo, cnpj, ativoinativo, pais, uf, matriz) VALUES (1701, 1, 1, '21010001000197', 1, 'BRA', 'GO', 1);
                INSERT INTO coleta (grupo, empresa, filial, unidade, diferenciadornumero, serie, numero, situacao, dtemissao) VALUES (1701, 1, 1, 1, 0, 1, 501, 1, now());
                INSERT INTO gerardocumentoautomatico (sequencia, tipodocumento, grupo, empresa, filial, unidade, diferenciadornumero, serie, numero,
                    usuariocodigoemissor, gerarconhecimento, origem, dtinc) VALUES (170101, 27, 1701, 1, 1, 1, 0, 1, 501, 7, 1, 1, now());");
        }

        /// <summary>
        /// A NF-e recebida (xml de distribuição, tipo 12) e importada para a coleta 501.
        /// </summary>
        private static void ReceberNFe()
        {
            // The XML supplies what the CT-e assertions read back: the emit and dest CNPJs,
            // freight 250.00 as the service total and gross weight 320.500. The
            // gerarcoletaautomatico row ties this access key to collection 501.
            Banco.Executar($@"
                INSERT INTO xmldocumentoeletronico (grupo, empresa, filial, sequencia, tipodocumento, chaveacesso, operacao, conteudoxml) VALUES (1701, 1, 1, 1, 12, '{ChaveNFe}', 1,
                    '<nfeProc xmlns=""http://www.portalfiscal.inf.br/nfe"" versao=""4.00""><NFe><infNFe Id=""NFe{ChaveNFe}"" versao=""4.00"">
                     <ide><serie>1</serie><nNF>1701</nNF><dhEmi>2026-03-02T10:00:00-03:00</dhEmi></ide>
                     <emit><CNPJ>33044455000168</CNPJ><enderEmit><xMun>GOIANIA</xMun><UF>GO</UF></enderEmit></emit>
                     <dest><CNPJ>45997418000153</CNPJ><enderDest><xMun>CAMPO GRANDE</xMun><UF>MS</UF></enderDest></dest>
                     <total><ICMSTot><vNF>1500.00</vNF><vFrete>250.00</vFrete></ICMSTot></total><transp><vol><pesoB>320.500</pesoB></vol></transp>
                     </infNFe></NFe></nfeProc>');
                INSERT INTO gerarcoletaautomatico (id, situacao, grupo, empresa, filial, unidade, chaveacesso, codigousuario, acaoexecutada, grupocoleta, empresacoleta,
                    filialcoleta, unidadecoleta, diferenciadornumerocoleta, seriecoleta, numerocoleta) VALUES (170101, 2, 1701, 1, 1, 1, '{ChaveNFe}', 7, 1, 1701, 1, 1, 1, 0, 1, 501);");
        }

        /// <summary>
        /// Um turno do serviço (ExecutarProcedimento) com só o parâmetro pHabilitar ligado, esperando pConcluido; depois para as threads.
        /// </summary>
        private void ExecutarServico(string pHabilitar, Func<bool> pConcluido)
        {
            // Each Habilitar* value becomes the text of a boolean comparison, so only pHabilitar
            // reads 'true'; a null pHabilitar interpolates as an empty string and sets every one
            // to 'false'.
            Banco.Executar($"UPDATE manutencao.gerenciamentoservico_parametro SET valorparametro = (nomeparametro = '{pHabilitar}')::text WHERE codigoservico = 10 AND nomeparametro LIKE 'Habilitar%'");
            var gerar = new GerarDocumentoAutomatico();
            // The service's threads come from ExecutarProcedimento, and Aguardar waits on
            // pConcluido before they are stopped.
            gerar.ExecutarProcedimento();
            Aguardar(pConcluido);
            // Stopping here keeps the threads from working on rows that the next test's
            // constructor deletes and rebuilds.
            gerar.bNonStop = false;
            gerar.RemoveThreadLista(null);
        }

        private static GerarDocumentoAutomatico Rotina()
        {
            // A fresh routine per call, used by the tests that call Processar* methods without the
            // service threads.
            return new GerarDocumentoAutomatico { ParametroSistema = new FensaBex("FensaBex", "FensaBexTestes") };
        }

        [Fact]
        public void RegistroPendenteGeraOCTeDaColetaNoLoteDeTransmissao()
        {
            ReceberNFe();

            // No switch is on, yet the pending request must still be processed; gerarconhecimento
            // moving from 1 to 2 ends the wait.
            ExecutarServico(null, () => Valor("SELECT gerarconhecimento FROM gerardocumentoautomatico WHERE sequencia = 170101").Equals(2));

            Assert.Equal(2, Valor("SELECT gerarconhecimento FROM gerardocumentoautomatico WHERE sequencia = 170101"));
            // 30.00 equals 12% of the 250.00 freight taken from vFrete.
            Assert.Equal("33044455000168|45997418000153|250.00|30.00|320.500", Valor("SELECT concat_ws('|', remetente, destinatario, valortotalprestacao, valoricms, peso) FROM conhecimento WHERE grupo = 1701"));
            string chave = (string)Valor("SELECT chaveacessocte FROM conhecimento WHERE grupo = 1701");
            // The generated key must contain branch 1's CNPJ from the constructor, 21010001000197.
            Assert.Matches("^52\\d{4}2101000100019757001\\d{19}$", chave);
            // The new CT-e must be in a transmission batch with situacao 0.
            Assert.Equal(0, Valor($"SELECT situacao FROM documentoeletronicolote_documento WHERE chaveacesso = '{chave}'"));
        }

        [Fact]
        public void LoteDeBaixaLiquidaAsFaturas()
        {
            Banco.Executar(@"
                INSERT INTO fatura (sequencia, grupo, empresa, filial, unidade, numero, valorimpressao) VALUES (170101, 1701, 1, 1, 1, 170101, 980.50);
                INSERT INTO fatura_baixalote (id, codigousuario, grupo, empresa, filialdocumento, unidadedocumento, filial, unidade) VALUES (170101, 7, 1701, 1, 1, 1, 1, 1);
                INSERT INTO fatura_baixalote_fatura VALUES (170101, 170101, 980.50);");

            // Only the invoice write-off switch is on, and the lot reaching situacao 2 ends the
            // wait.
            ExecutarServico("HabilitarFaturaBaixa", () => Valor("SELECT situacao FROM fatura_baixalote WHERE id = 170101").Equals(2));

            Assert.Equal(2, Valor("SELECT situacao FROM fatura_baixalote WHERE id = 170101"));
            // The liquidated amount comes from fatura_baixalote_fatura and user 7 from the lot;
            // the dtliquidacao filter makes the row match only once it is liquidated.
            Assert.Equal("980.50|7", Valor("SELECT concat_ws('|', valorliquidado, codigousuarioliquidacao) FROM fatura WHERE sequencia = 170101 AND dtliquidacao IS NOT NULL"));
        }

        [Fact]
        public void DespesaOperacionalDaFilaEFaturada()
        {
            Banco.Executar(@"
                INSERT INTO despesaoperacional (id, grupo, empresa, filialdocumento, unidadedocumento, cliente, valor) VALUES (170101, 1701, 1, 1, 1, '11222333000181', 420);
                INSERT INTO filadespesaoperacional VALUES (170101, 7);");

            // The wait ends once sequenciafatura holds an int, that is, once the expense is linked
            // to an invoice; null fails the is test.
            ExecutarServico("HabilitarDespesaOperacional", () => Valor("SELECT sequenciafatura FROM despesaoperacional WHERE id = 170101") is int);

            // The invoice must carry the expense's client and value 420 and user 7 from the queue
            // row, with tipodocumentofaturado 172.
            Assert.Equal("11222333000181|420.00|172|7", Valor("SELECT concat_ws('|', f.cliente, f.valorimpressao, f.tipodocumentofaturado, f.codigousuario) FROM fatura f JOIN despesaoperacional d ON d.sequenciafatura = f.sequencia WHERE d.id = 170101"));
            // count(*) is bigint, hence 0L; the queue row must be gone.
            Assert.Equal(0L, Valor("SELECT count(*) FROM filadespesaoperacional WHERE iddespesaoperacional = 170101"));
        }

        [Fact]
        public void FilaDeScriptsExecutaOsScriptsDoProcessoEmOrdem()
        {
            // Rows are inserted in reverse id order, but ordemexecucao puts 170101 first: it
            // inserts 2, then 170102 inserts max(id) * 10 = 20. Run the other way round, max over
            // the empty table would be NULL and the result would not read 2,20.
            Banco.Executar(@"
                INSERT INTO filaexecucaoscript (id, situacao, identificadorthread, idprocesso, ordemexecucao, bloquearproximo, sqlcommand, quantidadetentativas) VALUES
                    (170102, 1, 'FENSABEX-TESTE', 170101, 2, 1, 'INSERT INTO fensabex_script VALUES ((SELECT max(id) * 10 FROM fensabex_script))', 3),
                    (170101, 1, 'FENSABEX-TESTE', 170101, 1, 1, 'INSERT INTO fensabex_script VALUES (2)', 3);");

            ExecutarServico("HabilitarFilaProcessamentoFilaScripts", () => Valor("SELECT count(*) FROM filaexecucaoscript WHERE idprocesso = 170101 AND situacao = 2").Equals(2L));

            Assert.Equal("2,20", Valor("SELECT string_agg(id::text, ',' ORDER BY id) FROM fensabex_script"));
            // Both rows must finish with situacao 2 and no recorded attempts.
            Assert.Equal(2L, Valor("SELECT count(*) FROM filaexecucaoscript WHERE idprocesso = 170101 AND situacao = 2 AND tentativasrealizadas = 0"));
        }

        [Fact]
        public void DespesaJaFaturadaSaiDaFilaSemOutraFatura()
        {
            // The expense already carries sequenciafatura 170101, but no fatura row exists in
            // group 1701, so any invoice created would show in the count below.
            Banco.Executar(@"
                INSERT INTO despesaoperacional (id, grupo, empresa, filialdocumento, unidadedocumento, cliente, valor, sequenciafatura) VALUES (170102, 1701, 1, 1, 1, '11222333000181', 420, 170101);
                INSERT INTO filadespesaoperacional VALUES (170102, 7);");
            // The list holds only key fields, and the already-billed state lives in the database
            // row.
            var despesas = new List<Repositorio.Entidades.Repositorios.despesaoperacional> { new Repositorio.Entidades.Repositorios.despesaoperacional { id = 170102, grupo = 1701, empresa = 1, filialdocumento = 1, unidadedocumento = 1 } };

            using (var tr = new Transacao())
            {
                // The transaction is disposed at the end of the using block, before the assertions
                // read the database.
                Rotina().ProcessarDespesaOperacional(1701, 1, despesas, tr, new LogIncluir(Enums.enuCodigoServico.FensaBex, "FensaBex", "FensaBexTestes", tr.getContext()));
            }

            Assert.Equal(0L, Valor("SELECT count(*) FROM fatura WHERE grupo = 1701"));
            Assert.Equal(0L, Valor("SELECT count(*) FROM filadespesaoperacional WHERE iddespesaoperacional = 170102"));
            Assert.Contains("já faturada na fatura 170101", (string)Valor("SELECT mensagem FROM manutencao.logservico WHERE grupo = 1701 AND rotina LIKE '%ProcessarDespesaOperacional'"));
        }

        [Fact]
        public void ColetaSemNFeGravaOErroEOCTeSaiNaTentativaSeguinte()
        {
            // One routine serves both runs, but each run opens its own transaction and repository
            // and reloads request 170101, so the second run sees what the first left behind.
            var rotina = Rotina();
            Action processar = () =>
            {
                using (var tr = new Transacao())
                using (var repositorio = new gerardocumentoautomaticoRepositorio(tr.getContext()))
                {
                    rotina.ProcessarConhecimento(1701, 1, 1, 1, repositorio.Get(x => x.sequencia == 170101).ToList(), tr,
                        new LogIncluir(Enums.enuCodigoServico.FensaBex, "FensaBex", "FensaBexTestes", tr.getContext()));
                }
            };

            processar();

            // Without an NF-e the run logs an error (tipolog 2, rotinaemissao 1) and leaves
            // gerarconhecimento at 1, so the request stays pending.
            Assert.Contains("Coleta 501 sem NF-e recebida", (string)Valor("SELECT mensagem FROM gerardocumentoautomatico_log WHERE sequencia = 170101 AND tipolog = 2 AND rotinaemissao = 1"));
            Assert.Equal(1, Valor("SELECT gerarconhecimento FROM gerardocumentoautomatico WHERE sequencia = 170101"));

            ReceberNFe();
            // After the NF-e arrives, the same request is retried and must produce exactly one
            // CT-e.
            processar();

            Assert.Equal(2, Valor("SELECT gerarconhecimento FROM gerardocumentoautomatico WHERE sequencia = 170101"));
            Assert.Equal(1L, Valor("SELECT count(*) FROM conhecimento WHERE grupo = 1701"));
        }

        public void Dispose()
        {
            // xUnit calls Dispose after each test, and every saved switch is written back so later
            // tests see the original values.
            foreach (var parametro in habilitar)
            {
                Banco.Parametro(10, parametro.Key, parametro.Value);
            }
            Banco.Executar("DROP TABLE IF EXISTS fensabex_script");
        }
    }
}
