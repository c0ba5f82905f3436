/*
 * Integration tests that write an EDI import layout and EDI schedules (ediprogramacao rows)
 * straight into the database, drop a semicolon-delimited file into a temporary source folder, run
 * AvaImportEdi, and check the imported documents, the schedule log and the backup folder. The
 * constructor clears schedules and logs in the 920500–920599 range and rebuilds layout 920501.
 * Every schedule made by Programacao points to that layout, whatever its own sequence. All tests
 * call executaAgendamentos, but only the first also calls executaProcessamento before checking
 * imported values. Dispose deactivates the schedules and deletes the folder tree.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Serviço AvaImportEdi: os arquivos de EDI de uma programação (pasta) carregados pelo leiaute da sua importação EDI
    /// (registro 313 com a chave, o valor e o CNPJ do remetente em arquivoedi_documento) e processados.
    /// </summary>
    public class AvaImportEdiTestes : IDisposable
    {
        /// <summary>
        /// Temp folder with a random 8-hex-character suffix. xUnit builds a new instance for each
        /// test, so every test gets its own origem, trabalho and backup folders under it.
        /// </summary>
        private readonly string cPasta = Path.Combine(Path.GetTempPath(), "avaimportedi-" + Guid.NewGuid().ToString("N").Substring(0, 8));

        public AvaImportEdiTestes()
        {
            // Old schedules and their logs in the test range are deleted first, so the log counts
            // and messages read later come only from the current test.
            Banco.Executar("DELETE FROM ediprogramacao WHERE sequencia BETWEEN 920500 AND 920599; DELETE FROM ediprogramacao_log WHERE sequenciaediprogramacao BETWEEN 920500 AND 920599");
            Leiaute(920501);
            Directory.CreateDirectory(Path.Combine(cPasta, "origem"));
        }

        public void Dispose()
        {
            // Schedules are only set to ativoinativo 2 here, not deleted; the DELETE in the next
            // constructor removes them.
            Banco.Executar("UPDATE ediprogramacao SET ativoinativo = 2 WHERE sequencia BETWEEN 920500 AND 920599");
            Directory.Delete(cPasta, true);
        }

        [Fact]
        public void ArquivoDaPastaEImportadoPeloLeiauteEProcessado()
        {
            Programacao(920501, Path.Combine(cPasta, "origem"));
            // Two 313 records with four fields each. The values 1234,56 and 10,5 use a decimal
            // comma, and the assertion below expects their sum, 1234.56 + 10.5 = 1245.06.
            File.WriteAllText(Path.Combine(cPasta, "origem", "notfis920501.txt"), "313;35260111222333000181550010009205011920501015;1234,56;11222333000181\r\n313;35260111222333000181550010009205021920502013;10,5;11222333000181\r\n");

            var avaImportEdi = new Repositorio.Services.AvaImportEdi.AvaImportEdi();
            avaImportEdi.executaAgendamentos();
            avaImportEdi.executaProcessamento();

            // The sum covers only documents of the file notfis920501.txt under import 920501 whose
            // arquivoedi_importado row has situacaoimportado 2.
            Assert.Equal(1245.06m, Banco.Coluna(@"SELECT sum(d.valortotal) FROM arquivoedi_documento d JOIN arquivoedi_importado a ON a.id = d.idarquivoedi_importado
                WHERE a.idimportacaoedi = 920501 AND a.nomearquivo = 'notfis920501.txt' AND a.situacaoimportado = 2")[0]);
            // The stored situacao is cast to the SituacaoArquivo enum and compared by its name.
            Assert.Equal("Importado", ((Repositorio.Entidades.SolreZo.AvaImportacao.SituacaoArquivo)(int)Banco.Coluna("SELECT situacao FROM ediprogramacao_log WHERE sequenciaediprogramacao = 920501")[0]).ToString());
            // The expected backup subfolder name is the schedule sequence 920501 followed by the
            // schedule CNPJ 11222333000181.
            Assert.True(File.Exists(Path.Combine(cPasta, "backup", "92050111222333000181", "notfis920501.txt")));
        }

        [Fact]
        public void PastaDeOrigemInexistenteNaoImpedeAsOutrasProgramacoes()
        {
            // Schedule 920502 points to a folder that is never created, while 920504 uses the real
            // origem folder.
            Programacao(920502, Path.Combine(cPasta, "naoexiste"));
            Programacao(920504, Path.Combine(cPasta, "origem"));
            File.WriteAllText(Path.Combine(cPasta, "origem", "notfis920504.txt"), "313;35260111222333000181550010009205041920504016;99,9;11222333000181\r\n");

            new Repositorio.Services.AvaImportEdi.AvaImportEdi().executaAgendamentos();

            // The schedule with the missing folder gets no log row, while the other schedule in
            // the same run gets exactly one.
            Assert.Equal(0L, Banco.Coluna("SELECT count(*) FROM ediprogramacao_log WHERE sequenciaediprogramacao = 920502")[0]);
            Assert.Equal(1L, Banco.Coluna("SELECT count(*) FROM ediprogramacao_log WHERE sequenciaediprogramacao = 920504")[0]);
        }

        [Fact]
        public void ArquivoForaDoLeiauteFicaNoLogComALinhaRecusada()
        {
            Programacao(920503, Path.Combine(cPasta, "origem"));
            File.WriteAllText(Path.Combine(cPasta, "origem", "notfis920503.txt"), "313;35260111222333000181550010009205031920503010\r\n");

            new Repositorio.Services.AvaImportEdi.AvaImportEdi().executaAgendamentos();

            Assert.Equal("[Linha 1] Conteúdo inválido. Codigo do Registro: 1, Quantidade de campos do layout é maior que a quantidade de campo do arquivo",
                Banco.Coluna("SELECT mensagem FROM ediprogramacao_log WHERE sequenciaediprogramacao = 920503")[0]);
            // A refused file leaves only the log message and no arquivoedi_importado row.
            Assert.Equal(0L, Banco.Coluna("SELECT count(*) FROM arquivoedi_importado WHERE nomearquivo = 'notfis920503.txt'")[0]);
        }

        private void Programacao(int pSequencia, string pOrigem)
        {
            // Every schedule is active (1), uses import 920501 and sender CNPJ 11222333000181, and
            // has its destination and backup folders set to trabalho and backup under cPasta.
            // pOrigem is interpolated into the SQL as given.
            Banco.Executar($@"INSERT INTO ediprogramacao (sequencia, ativoinativo, origemimportacao, tipoimportacao, idimportacaoedi, cnpjcpfcodigo, diretorioorigemimportacao, diretoriodestino, diretoriobackup)
                VALUES ({pSequencia}, 1, 1, 1, 920501, '11222333000181', '{pOrigem}', '{Path.Combine(cPasta, "trabalho")}', '{Path.Combine(cPasta, "backup")}')");
        }

        /// <summary>
        /// Leiaute de EDI delimitado por ";" (grupo e empresa 20, tipo 2001) e a importação EDI pIdImportacaoEdi que grava o
        /// registro 313 (chave, valor com vírgula decimal e CNPJ do remetente) em arquivoedi_documento.
        /// </summary>
        public static void Leiaute(long pIdImportacaoEdi)
        {
            // Removes earlier rows of this import, including documents reached through
            // arquivoedi_importado, then recreates the import. The editipo 2001 rows use ON
            // CONFLICT DO NOTHING, so rows that already exist stay unchanged. The field-to-column
            // ids are pIdImportacaoEdi * 10 + 1..3; for 920501 that gives 9205011, 9205012 and
            // 9205013. They map layout field 2 to pk, field 3 to valortotal and field 4 to
            // cnpjcpfcodigoremetente.
            Banco.Executar($@"DELETE FROM importacaoedi_campo_tabela WHERE idimportacaoedi = {pIdImportacaoEdi}; DELETE FROM importacaoedi_quebra WHERE idimportacaoedi = {pIdImportacaoEdi};
                DELETE FROM importacaoedi WHERE id = {pIdImportacaoEdi};
                DELETE FROM arquivoedi_documento d USING arquivoedi_importado a WHERE d.idarquivoedi_importado = a.id AND a.idimportacaoedi = {pIdImportacaoEdi};
                DELETE FROM arquivoedi_importado WHERE idimportacaoedi = {pIdImportacaoEdi};
                INSERT INTO editipo (grupo, empresa, codigo, delimitadorvalores, estruturadados, removercabecalho, incluiridentificadorregistro, tipo)
                VALUES (20, 20, 2001, ';', 2, 2, 2, 'NOTFIS') ON CONFLICT DO NOTHING;
                INSERT INTO editipo_registro (grupo, empresa, codigo, sequencia, codigoregistro) VALUES (20, 20, 2001, 1, '313') ON CONFLICT DO NOTHING;
                INSERT INTO editipo_registro_campo (grupo, empresa, codigo, sequencia, numerocampo, descricao, identificadorregistro, tipocamposql, formatardecimal, precisaodecimal, obrigatorio)
                VALUES (20, 20, 2001, 1, 1, 'Registro', 1, 3, 2, NULL, 1), (20, 20, 2001, 1, 2, 'Chave da nota', 2, 3, 2, NULL, 1),
                       (20, 20, 2001, 1, 3, 'Valor', 2, 2, 1, 2, 1), (20, 20, 2001, 1, 4, 'CNPJ do remetente', 2, 3, 2, NULL, 2) ON CONFLICT DO NOTHING;
                INSERT INTO importacaoedi (id, grupo, empresa, codigoeditipo, gerartabelaarquivoediimportado, usuarioinclusao) VALUES ({pIdImportacaoEdi}, 20, 20, 2001, 1, 1);
                INSERT INTO importacaoedi_quebra (grupo, empresa, editipo, idimportacaoedi, ordem, editipo_registro, tabelanome) VALUES (20, 20, 2001, {pIdImportacaoEdi}, 1, 1, 'arquivoedi_documento');
                INSERT INTO importacaoedi_campo_tabela (id, grupo, empresa, editipo, idimportacaoedi, editipo_registro, sequenciacampo, ordemquebra, camponome, tipooperacao)
                VALUES ({pIdImportacaoEdi * 10 + 1}, 20, 20, 2001, {pIdImportacaoEdi}, 1, 2, 1, 'pk', 0), ({pIdImportacaoEdi * 10 + 2}, 20, 20, 2001, {pIdImportacaoEdi}, 1, 3, 1, 'valortotal', 0),
                       ({pIdImportacaoEdi * 10 + 3}, 20, 20, 2001, {pIdImportacaoEdi}, 1, 4, 1, 'cnpjcpfcodigoremetente', 0)");
        }
    }
}
