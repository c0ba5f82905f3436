/*
 * Checks that the KnLogin export turns audited changes of a watched table into shipment rows. The
 * constructor empties embarque_tabela and resets the audit rows for one table, embarque_teste,
 * which has three peso changes on three shipments. One of those shipments already has an export
 * row. Running ExecutarProcedimento once should export only the changes after the table's last
 * processed audit sequence and then move that marker forward.
 */
using Repositorio.Services.KnLogin;
using Xunit;

namespace Tests
{
    /// <summary>
    /// KnLogin (KnLoginExportacao): embarques atingidos pelas alterações auditadas da tabela embarque_teste entram na
    /// exportação (embarque_shipment).
    /// </summary>
    public class KnLoginTestes
    {
        public KnLoginTestes()
        {
            // The last processed sequence is 1 while the control is at 3, so only audit sequences
            // 2 and 3 (shipments 700102 and 700103) should count. The shipment number is read from
            // the JSON key through campoembarque 'embarque'.
            Banco.Executar(@"
                DELETE FROM embarque_tabela; DELETE FROM embarque_shipment WHERE sequencia BETWEEN 700100 AND 700199;
                DELETE FROM auditoriadetalhe WHERE tabela = 'embarque_teste'; DELETE FROM auditoriadetalhe_controle WHERE tabela = 'embarque_teste';
                INSERT INTO auditoriadetalhe_controle (tabela, schematabela, ativo, ultimasequencia) VALUES ('embarque_teste', 'public', true, 3);
                INSERT INTO embarque_tabela (tabela, ativo, ordemexecucao, ultimasequenciaauditoria, campoembarque) VALUES ('embarque_teste', true, 0, 1, 'embarque');
                INSERT INTO auditoriadetalhe (schematabela, tabela, sequencia, campo, operacao, chave, valoranterior, valornovo, dtalteracao) VALUES
                    ('public', 'embarque_teste', 1, 'peso', 'U', '{""embarque"": 700101, ""item"": 1}', '10', '12', now()),
                    ('public', 'embarque_teste', 2, 'peso', 'U', '{""embarque"": 700102, ""item"": 1}', '20', '25', now()),
                    ('public', 'embarque_teste', 3, 'peso', 'U', '{""embarque"": 700103, ""item"": 1}', '30', '35', now());
                INSERT INTO embarque_shipment (sequencia, situacaoxml) VALUES (700103, 3);");
        }

        [Fact]
        public void AlteracoesAuditadasDepoisDaUltimaExportadaGeramExportacaoDoEmbarque()
        {
            new KnLoginExportacao().ExecutarProcedimento();

            // Shipment 700101 gets no row because its change is at sequence 1. 700102 gets a new
            // row with situacaoxml 2, and the existing 700103 row goes from 3 to 6.
            Assert.Equal("700102:2|700103:6", Banco.Coluna("SELECT string_agg(sequencia || ':' || situacaoxml, '|' ORDER BY sequencia) FROM embarque_shipment WHERE sequencia BETWEEN 700100 AND 700199")[0]);
            // The marker moves from 1 to 3, and it comes back as a long.
            Assert.Equal(3L, Banco.Coluna("SELECT ultimasequenciaauditoria FROM embarque_tabela WHERE tabela = 'embarque_teste'")[0]);
        }
    }
}
