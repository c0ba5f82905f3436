/*
 * Runs the DownloadDFe routine once per test against a fixed company in group 2101 and checks what
 * it writes: the last NSU and return message per branch, the rows in xmldistribuicaodfe, and the
 * merged documents in xmldocumentoeletronico or the NFS-e queue. The constructor rebuilds that
 * company before every test. Rotina and Log build a fresh routine and a log bound to the test's
 * transaction. Each test calls one ExecutarProcedimento* method inside a using block, then reads
 * the database with Valor.
 */
using System.Linq;
using Repositorio.DAL.Contexto;
using Repositorio.Services.ElteDor4;
using Repositorio.Services.Maintenance;
using Xunit;
using static Tests.Banco;

namespace Tests
{
    /// <summary>
    /// ElteDor4Service (DownloadDFe): NF-e e CT-e da distribuição da SEFAZ e NFS-e da Migrate pelo EDIWS (substitutos
    /// neste processo). Empresa 2101/1, uma filial (e um CNPJ) por teste.
    /// </summary>
    public class ElteDor4Testes : TestesServicosWindows
    {
        private const string ChaveNFe = "52261133044455000168550010000007011000007017";
        private const string ChaveCTe = "52261133044455000168570010000007021000007020";

        /// <summary>
        /// The base class receives a factory for the service parameters and the number 6, the same
        /// number the NFS-e test passes to Parametro.
        /// </summary>
        public ElteDor4Testes()
            : base(() => new ElteDor4Service("ElteDor4Service", "ServicoDownLoadXML"), 6)
        {
            // xUnit builds a new instance for each test, so this cleanup and seed run before every
            // test; the deletes come first so rows left by an earlier run are gone. The LIKE
            // '2101000%' pattern covers all four branch CNPJs. Only branches 1 to 3 get a
            // filial_configuracao row, and each test works on a different branch.
            Banco.Executar($@"
                DELETE FROM xmldocumentoeletronico WHERE chaveacesso IN ('{ChaveNFe}', '{ChaveCTe}');
                DELETE FROM xmldistribuicaodfe WHERE cnpjcpf LIKE '2101000%';
                DELETE FROM filial_configuracao WHERE grupo = 2101; DELETE FROM filial_parametro WHERE grupo = 2101;
                DELETE FROM filaimportacaoxmlnfsemigrate WHERE grupo = 2101;
                DELETE FROM filial WHERE grupo = 2101; DELETE FROM empresa_configuracao WHERE grupo = 2101; DELETE FROM empresa WHERE grupo = 2101;
                INSERT INTO empresa (grupo, codigo, nome, ativoinativo) VALUES (2101, 1, 'Transportadora de Teste', 1);
                INSERT INTO empresa_configuracao (grupo, empresa, importacaoxmlsefaz, numeroserialcertificadodigital) VALUES (2101, 1, 1, '44464534');
                INSERT INTO filial (grupo, empresa, codigo, cnpj, ativoinativo, pais, uf) VALUES
                    (2101, 1, 1, '21010001000197', 1, 'BRA', 'GO'), (2101, 1, 2, '21010002000131', 1, 'BRA', 'GO'),
                    (2101, 1, 3, '21010003000186', 1, 'BRA', 'GO'), (2101, 1, 4, '21010004000120', 1, 'BRA', 'GO');
                INSERT INTO filial_configuracao (grupo, empresa, filial) VALUES (2101, 1, 1), (2101, 1, 2), (2101, 1, 3);");
        }

        private static DownloadDFe Rotina()
        {
            return new DownloadDFe { ParametroSistema = new ElteDor4Service("ElteDor4Service", "ServicoDownLoadXML") };
        }

        private static LogIncluir Log(Transacao pTransacao)
        {
            // The log is created on the transaction's own context, so log rows go through the same
            // unit of work as the routine's changes.
            return new LogIncluir(Enums.enuCodigoServico.ElteDor4Service, "ElteDor4Service", "ServicoDownLoadXML", pTransacao.getContext());
        }

        [Fact]
        public void NFeDistribuidaEImportadaComOUltimoNSU()
        {
            // Two documents are handed over for the NF-e distribution path in this order, and the
            // assertions expect them back as NSU 1 (the NF-e) and NSU 2 (its cancellation event).
            Entregar("NFeDistribuicaoDFe/documento", "dfe/nfe.xml");
            Entregar("NFeDistribuicaoDFe/documento", "dfe/nfe_cancelamento.xml");

            using (var transacao = new Transacao())
            {
                Rotina().ExecutarProcedimentoNFe(transacao, Log(transacao));
            }

            // ultimonsu keeps the highest NSU received, as a 15-digit zero-padded string.
            Assert.Equal("000000000000002", Valor("SELECT ultimonsu FROM filial_configuracao WHERE grupo = 2101 AND filial = 1"));
            // nullif turns an empty tipoevento into NULL, which concat_ws skips, so the NF-e row
            // has two fields and only the event row carries 110111.
            Assert.Equal("000000000000001 procNFe_v4.00.xsd|000000000000002 procEventoNFe_v1.00.xsd 110111",
                Valor("SELECT string_agg(concat_ws(' ', nsu, nomeschema, nullif(tipoevento, '')), '|' ORDER BY nsu) FROM xmldistribuicaodfe WHERE cnpjcpf = '21010001000197'"));
            // The cancellation event does not add a second document row: the single row for
            // ChaveNFe carries the event's protocol and reason and is stored under branch 1, whose
            // CNPJ the distribution rows carry.
            Assert.Equal("12|33044455000168|1|152260000000701|Mercadoria nao foi entregue ao destinatario",
                Valor($"SELECT concat_ws('|', tipodocumento, cnpjcpfcodigoemissor, filial, numeroprotocolocancelamento, motivocancelamento) FROM xmldocumentoeletronico WHERE chaveacesso = '{ChaveNFe}'"));
        }

        [Fact]
        public void SemDocumentoDepoisDoUltimoNSUNadaEImportado()
        {
            // The run starts at NSU 7 with nothing handed over, and the counter must stay at 7
            // rather than be reset.
            Banco.Executar("UPDATE filial_configuracao SET ultimonsu = '000000000000007' WHERE grupo = 2101 AND filial = 2");

            using (var transacao = new Transacao())
            {
                Rotina().ExecutarProcedimentoNFe(transacao, Log(transacao));
            }

            Assert.Equal("000000000000007", Valor("SELECT ultimonsu FROM filial_configuracao WHERE grupo = 2101 AND filial = 2"));
            // The SEFAZ status and reason are kept in mensagemretornonfedfe4 even though nothing
            // is imported.
            Assert.Contains("cStat: 137, xMotivo: Nenhum documento localizado", (string)Valor("SELECT mensagemretornonfedfe4 FROM filial_configuracao WHERE grupo = 2101 AND filial = 2"));
            // No distribution row may exist for branch 2's CNPJ.
            Assert.Null(Valor("SELECT nsu FROM xmldistribuicaodfe WHERE cnpjcpf = '21010002000131'"));
        }

        [Fact]
        public void CTeDistribuidoEImportadoComOUltimoNSU()
        {
            Entregar("CTeDistribuicaoDFe/documento", "dfe/cte.xml");

            using (var transacao = new Transacao())
            {
                Rotina().ExecutarProcedimentoCTe(transacao, Log(transacao));
            }

            // CT-e progress is kept in ultimonsucte, a column separate from the NF-e counter
            // ultimonsu.
            Assert.Equal("000000000000001", Valor("SELECT ultimonsucte FROM filial_configuracao WHERE grupo = 2101 AND filial = 3"));
            Assert.Equal("6|33044455000168|3|4.00", Valor($"SELECT concat_ws('|', tipodocumento, cnpjcpfcodigoemissor, filial, versaolayout) FROM xmldocumentoeletronico WHERE chaveacesso = '{ChaveCTe}'"));
        }

        [Fact]
        public void NFSeDaFilialVaiParaAFilaEOEDIWSRecebeOPedido()
        {
            // Branch 4 is the only branch given an NFS-e communication key, and it has no
            // filial_configuracao row.
            Banco.Executar("INSERT INTO filial_parametro (grupo, empresa, filial, chavecomunicacaonfse) VALUES (2101, 1, 4, 'CHAVE-MIGRATE')");
            // Debug logging for service 6 is turned on before the run, and the assertion below
            // reads the newest log line for branch 4.
            Parametro(6, "logDebug", "true");

            using (var transacao = new Transacao())
            {
                Rotina().ExecutarProcedimentoNFSe(transacao, Log(transacao));
            }

            // situacao 1 selects the queue entry the run left for branch 4, and its id must appear
            // in that branch's newest log line.
            var id = (long)Valor("SELECT id FROM filaimportacaoxmlnfsemigrate WHERE grupo = 2101 AND filial = 4 AND situacao = 1");
            Assert.Contains($"XML de NFS-e de terceiro da fila de migração nº {id} importado.",
                (string)Valor("SELECT mensagem FROM manutencao.logservico WHERE grupo = 2101 AND filial = 4 ORDER BY sequencia DESC LIMIT 1"));
        }
    }
}
