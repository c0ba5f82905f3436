/*
 * Tests the import services end to end: each test seeds database rows, publishes data to the local
 * substitutes over HTTP when needed, runs one service method and asserts on the rows written. The
 * constructor runs before every test, because xUnit creates a new instance for each test, and
 * clears the id ranges and groups the tests use. It then reinserts the shared marketplace
 * integration, the branch and the risk-manager settings. Integracao, ArquivoBinario,
 * PublicarUnidade, Envio and Rest are the seeding helpers, and Integracao gives the import, its
 * integration and its URL the same id.
 */
using System;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Repositorios;
using Xunit;

namespace Tests
{
    /// <summary>
    /// AvaImportacao.svc: importação genérica de um arquivo EDI guardado em arquivobinario pelo leiaute da importação EDI,
    /// unidades de manuseio e XML do Mercado Livre, ocorrências da Comprovei, NOTFIS em XML da NeoGrid e pré-faturas da
    /// Belnenor (substitutos de stubs/Substitutos, neste processo). A pré-fatura fica atrás da licença (LicencaAPI): o teste
    /// chama a Belnenor.
    /// </summary>
    public class AvaImportacaoTestes : TestesIntegracoes
    {
        /// <summary>
        /// Shared by every test and passed as the first argument to each service.
        /// </summary>
        private static readonly Repositorio.Services.Maintenance.SolreZo Parametros = new Repositorio.Services.Maintenance.SolreZo("SolreZo", "AvaImportacaoTestes");

        public AvaImportacaoTestes()
        {
            // Cleanup covers the 914300 to 914399 and 920510 to 920529 ranges plus groups 15 and
            // 20, so each test can insert fixed keys again. Imported documents are deleted before
            // the imported files they reference. The risk-manager row uses ON CONFLICT DO NOTHING,
            // so it is kept if it already exists.
            Banco.Executar(@"DELETE FROM cadastrointegracao WHERE id BETWEEN 914300 AND 914399; DELETE FROM url WHERE idcadastrointegracao BETWEEN 914300 AND 914399;
                DELETE FROM ediimportacao WHERE id BETWEEN 914300 AND 914399; DELETE FROM integracaoviagem WHERE id BETWEEN 914300 AND 914399;
                DELETE FROM viagem WHERE grupo = 15; DELETE FROM viagem_documento WHERE grupo = 15; DELETE FROM conhecimento WHERE grupo = 15; DELETE FROM conhecimento_notafiscal WHERE grupo = 15; DELETE FROM fatura WHERE grupo = 15;
                DELETE FROM ocorrencia_integracaoplataforma WHERE grupo = 15; DELETE FROM cadastro WHERE numero BETWEEN 914300 AND 914399;
                DELETE FROM arquivoedi_documento d USING arquivoedi_importado a WHERE d.idarquivoedi_importado = a.id AND a.idimportacaoedi BETWEEN 914300 AND 914399;
                DELETE FROM arquivoedi_importado WHERE idimportacaoedi BETWEEN 914300 AND 914399; DELETE FROM filial WHERE codigo = 930;
                DELETE FROM cadastrointegracao WHERE id = 920520; DELETE FROM url WHERE idcadastrointegracao = 920520; DELETE FROM arquivobinario WHERE id BETWEEN 920510 AND 920519;
                DELETE FROM integracaomercadolivre_detalhedocumento WHERE idintegmerclivre BETWEEN 920520 AND 920529;
                DELETE FROM integracaomercadolivre_detalhe WHERE idintegmerclivre BETWEEN 920520 AND 920529; DELETE FROM integracaomercadolivre WHERE id BETWEEN 920520 AND 920529;
                DELETE FROM xmldocumentoeletronico WHERE grupo = 20 AND empresa = 20;
                INSERT INTO cadastrointegracao (id, tipointegracao, ambiente, usuario, senha) VALUES (920520, 44, 1, '920520', 'segredo-ml');
                INSERT INTO url (idcadastrointegracao, tipo, ambiente, urlws) VALUES (920520, 1, 1, '" + Substitutos + @"MercadoLivre');
                INSERT INTO filial (codigo, cnpj) VALUES (930, '" + Cnpj(1430) + @"');
                INSERT INTO gerenciadorarisco_configuracao (id, grupo, empresa, idgerenciadorarisco, usuariogerenciadorarisco, senhagerenciadorarisco) VALUES (914200, 1, 1, 12, 4242, 'grs')
                ON CONFLICT DO NOTHING;");
        }

        [Fact]
        public void ExecutarImportacaoOcorrenciaGravaOsEventosDaViagemEnviada()
        {
            // Integration type 39 with its own URL path on the substitutes.
            Integracao(914301, 39, "Comprovei");
            // CT-e, driver, trip, trip document and the MDFE link all use number 914301 in group
            // 15, branch 930, so the trip can find its document and the integration.
            Banco.Executar($@"INSERT INTO conhecimento (grupo, empresa, filial, unidade, diferenciadornumero, serie, numero, destinatario, chaveacessocte)
                    VALUES (15, 15, 930, 1, 0, 1, 914301, '{Cnpj(2431)}', '{Chave(Cnpj(1430), 57, 914301)}');
                INSERT INTO cadastro (numero, codigo, razaosocial) VALUES (914301, '{Cpf(1431)}', 'MOTORISTA OCORRENCIA');
                INSERT INTO viagem VALUES (15, 15, 0, 914301, 930, NULL, '2026-01-12 08:00', '2026-01-13 18:00', '{Cpf(1431)}', 'OCR1A31');
                INSERT INTO viagem_documento VALUES (15, 15, 0, 914301, 930, 1, 0, 1, 914301);
                INSERT INTO integracaoviagem (id, idcadastrointegracao, grupo, empresa, diferenciadornumero, numero, tipodocumento) VALUES (914301, 914301, 15, 15, 0, 914301, 'MDFE')");
            // The trip is sent first, so the substitute has something for the occurrence import to
            // return.
            Assert.False(new Repositorio.Services.SolreZo.EnvioViagem.Exportacao(Parametros, "SolreZo", "AvaImportacaoTestes").ExecutarEnvioViagem(914301).erro);

            var retorno = new Repositorio.Services.SolreZo.ImportacaoOcorrencia.AvaImportacao(Parametros, "SolreZo", "AvaImportacaoTestes").ExecutarImportacaoOcorrencia(914301);

            Assert.False(retorno.erro, retorno.mensagem);
            Assert.Equal(1, Banco.Coluna("SELECT idtipo FROM ocorrencia_integracaoplataforma WHERE grupo = 15 AND numero = 914301")[0]);
        }

        [Fact]
        public void ImportacaoSemIntegracaoVinculadaVoltaComoErro()
        {
            // An import row with no idcadastrointegracao is the error case.
            Banco.Executar("INSERT INTO ediimportacao (id) VALUES (914302)");

            var retorno = new Repositorio.Services.SolreZo.ImportacaoOcorrencia.AvaImportacao(Parametros, "SolreZo", "AvaImportacaoTestes").ExecutarImportacaoOcorrencia(914302);

            Assert.True(retorno.erro);
            // The service prefixes its error text with "Message: " and adds more after the
            // semicolon, so only the start is compared.
            Assert.StartsWith("Message: A importação 914302 não possui nenhuma integração vinculada.;", retorno.mensagem);
        }

        [Fact]
        public void ExecutarImportacaoNotfisXMLGravaOsDocumentosDaNeoGrid()
        {
            Integracao(914303, 42, "NeoGrid");
            string xml = $"<notfis><remetente cnpj='{Cnpj(2433)}'/><destinatario cnpj='{Cnpj(3433)}'/><nota serie='1' numero='914303' chave='{Chave(Cnpj(2433), 55, 914303)}' valor='870.25' peso='12'/></notfis>";
            using (var cliente = new WebClient())
            {
                // Publishes the NOTFIS XML on the substitute under the integration's CNPJ; the
                // import then fetches it from there.
                cliente.UploadString(Substitutos + "NeoGrid/notfis", Rest(new { cnpj = Cnpj(1433), id = "NF914303", xml }));
            }

            var retorno = new Repositorio.Services.SolreZo.ImportacaoNotfisXML.AvaImportacao(Parametros, "SolreZo", "AvaImportacaoTestes").ExecutarImportacaoNotfisXML(914303);

            Assert.False(retorno.erro, retorno.mensagem);
            Assert.Equal("1 NOTFIS importado(s).", retorno.mensagem);
            // The document total comes from the note's valor attribute.
            Assert.Equal(870.25m, Banco.Coluna("SELECT d.valortotal FROM arquivoedi_documento d JOIN arquivoedi_importado a ON a.id = d.idarquivoedi_importado WHERE a.idimportacaoedi = 914303")[0]);
        }

        [Fact]
        public void ImportarPreFaturaDaBelnenorGeraAFaturaDoCTe()
        {
            // Same pre-invoice URL path the direct call below uses.
            Integracao(914304, 41, "Belnenor/SI_ProcessaPreFaturaSync_OB");
            string chave = Chave(Cnpj(1430), 57, 914304), chave2 = Chave(Cnpj(1430), 57, 914306);
            // Two CT-es are created, but only the first gets a linked NF-e; the second item in the
            // pre-invoice references an NF-e that is not in the database.
            Banco.Executar($@"INSERT INTO conhecimento (grupo, empresa, filial, unidade, diferenciadornumero, serie, numero, chaveacessocte) VALUES (15, 15, 930, 1, 0, 1, 914304, '{chave}'), (15, 15, 930, 1, 0, 1, 914306, '{chave2}');
                INSERT INTO conhecimento_notafiscal (grupo, empresa, filial, unidade, diferenciadornumero, serie, numero, chaveacessonfe) VALUES (15, 15, 930, 1, 0, 1, 914304, '{Chave(Cnpj(2434), 55, 55001)}')");
            using (var cliente = new WebClient())
            {
                cliente.UploadString(Substitutos + "Belnenor/prefatura", Rest(new
                {
                    codTranspMatriz = "914304",
                    dataPreFatura = "2026-01-20T00:00:00",
                    itens = new[] { new { serieDocFiscal = "1", numeroDocFiscal = "914304", dataDocFiscal = "2026-01-10T00:00:00", chaveCTe = chave, valorFrete = 1234.5m,
                        docFiscalRef = new[] { new { serie = "1", numero = "55001", dataEmissao = "2026-01-09T00:00:00", chaveNFeCTe = Chave(Cnpj(2434), 55, 55001) } } },
                        new { serieDocFiscal = "1", numeroDocFiscal = "914306", dataDocFiscal = "2026-01-10T00:00:00", chaveCTe = chave2, valorFrete = 10m,
                        docFiscalRef = new[] { new { serie = "1", numero = "55002", dataEmissao = "2026-01-09T00:00:00", chaveNFeCTe = Chave(Cnpj(2434), 55, 55002) } } } }
                }));
            }

            // The importer is called directly inside a transaction, bypassing the licence check
            // that ImportacaoPreFaturaSemLicencaERecusada exercises through the service entry
            // point.
            using (var transacao = new Transacao())
            {
                // First throws if the integration row is missing, so a seeding failure surfaces
                // here.
                var integracao = new cadastrointegracaoRepositorio(transacao.getContext()).Get(x => x.id == 914304).First();
                new Repositorio.Services.SolreZo.Belnenor(new Repositorio.Services.Maintenance.LogIncluir(Repositorio.Services.Maintenance.Enums.enuCodigoServico.TaltaRix, "SolreZo", "AvaImportacaoTestes"), "SolreZo", "AvaImportacaoTestes")
                    .ImportarPreFatura(transacao, integracao, Substitutos + "Belnenor/SI_ProcessaPreFaturaSync_OB", new DateTime(2026, 1, 19), new DateTime(2026, 1, 21), Cnpj(4434));
            }

            // The invoice for the first CT-e carries that item's valorFrete, 1234.5.
            Assert.Equal(1234.5m, Banco.Coluna($"SELECT valorimpressao FROM fatura WHERE grupo = 15 AND cliente = '{Cnpj(4434)}' AND numerosequenciadocumentoorigem = '914304'")[0]);
            // Items of the imported pre-invoice for the first key are listed in id order, and both
            // expected pk values must appear, one for each item posted.
            Assert.Equal("001.001.001,001.002.001", Banco.Coluna($@"SELECT string_agg(pk, ',' ORDER BY id) FROM arquivoedi_prefatura_item
                WHERE idarquivoedi_importado = (SELECT max(idarquivoedi_importado) FROM arquivoedi_prefatura WHERE chaveacessodocumento = '{chave}')")[0]);
        }

        [Fact]
        public void ImportacaoPreFaturaSemLicencaERecusada()
        {
            Integracao(914305, 41, "Belnenor/SI_ProcessaPreFaturaSync_OB");

            // Goes through the JSON entry point, which checks the licence for the client CNPJ
            // before importing anything.
            var retorno = new Repositorio.Services.SolreZo.ImportacaoPreFatura(Parametros, "SolreZo", "AvaImportacaoTestes")
                .ExecutarImportacao("{\"idcadastrointegracao\":914305,\"datainicial\":\"2026-01-19\",\"datafinal\":\"2026-01-21\",\"cnpjcpfcliente\":\"" + Cnpj(4435) + "\"}");

            Assert.StartsWith("Message: " + "Processo Abortado Validando Licença! Cliente não encontrado.", retorno.mensagem);
            // A rejected licence must leave no invoice for the client.
            Assert.Equal(0L, Banco.Coluna($"SELECT count(*) FROM fatura WHERE grupo = 15 AND cliente = '{Cnpj(4435)}'")[0]);
        }

        [Fact]
        public void ExecutarGenericaImportaOArquivoBinarioPeloLeiaute()
        {
            // Installs the layout used by the import with this id.
            AvaImportEdiTestes.Leiaute(920511);
            // Two lines whose values use a decimal comma: 150,25 plus 49,75 gives the 200 summed
            // below.
            ArquivoBinario(920511, "313;35260111222333000181550010009205111920511016;150,25;11222333000181\r\n313;35260111222333000181550010009205121920512012;49,75;11222333000181\r\n");

            // The third argument, 7, is stored as usuariomarkimportar, which the query below
            // filters on.
            var retorno = new Repositorio.Services.SolreZo.AvaImportacao(Parametros, "SolreZo", "AvaImportacaoTestes").ExecutarGenerica(920511, 920511, 7, null);

            Assert.Equal(Repositorio.Entidades.SolreZo.AvaImportacao.SituacaoArquivo.Importado, retorno.situacaoArquivo);
            Assert.Equal("1 arquivo(s) importado(s), 2 documento(s).", retorno.erroImportacao);
            Assert.Equal(200m, Banco.Coluna("SELECT sum(d.valortotal) FROM arquivoedi_documento d JOIN arquivoedi_importado a ON a.id = d.idarquivoedi_importado WHERE a.idimportacaoedi = 920511 AND a.usuariomarkimportar = 7")[0]);
        }

        [Fact]
        public void ExecutarImportacaoDinamicaLeOsParametrosDoJson()
        {
            AvaImportEdiTestes.Leiaute(920512);
            ArquivoBinario(920512, "313;35260111222333000181550010009205131920513019;80;11222333000181\r\n");

            // Same import driven by JSON; codigousuario 8 ends up as usuariomarkimportar, and lote
            // is passed along as well.
            var retorno = new Repositorio.Services.SolreZo.AvaImportacao(Parametros, "SolreZo", "AvaImportacaoTestes")
                .ExecutarImportacaoDinamica("{\"idimportacaoedi\":920512,\"idarquivobinario\":920512,\"codigousuario\":8,\"lote\":\"A1\"}");

            Assert.Equal(Repositorio.Entidades.SolreZo.AvaImportacao.SituacaoArquivo.Importado, retorno.situacaoArquivo);
            Assert.Equal(1L, Banco.Coluna("SELECT count(*) FROM arquivoedi_importado WHERE idimportacaoedi = 920512 AND usuariomarkimportar = 8 AND situacaoimportado = 2")[0]);
        }

        [Fact]
        public void ArquivoForaDoLeiauteVoltaComoAlertaComALinha()
        {
            AvaImportEdiTestes.Leiaute(920513);
            // A line with only two fields does not fit the layout.
            ArquivoBinario(920513, "313;35260111222333000181550010009205141920514014\r\n");

            var retorno = new Repositorio.Services.SolreZo.AvaImportacao(Parametros, "SolreZo", "AvaImportacaoTestes").ExecutarGenerica(920513, 920513, 7, null);

            // A line outside the layout gives ALERTA with the line number in the message, and no
            // imported file is recorded.
            Assert.Equal(Repositorio.Entidades.SolreZo.AvaImportacao.SituacaoArquivo.ALERTA, retorno.situacaoArquivo);
            Assert.StartsWith("[Linha 1] Conteúdo inválido.", retorno.erroImportacao);
            Assert.Equal(0L, Banco.Coluna("SELECT count(*) FROM arquivoedi_importado WHERE idimportacaoedi = 920513")[0]);
        }

        [Fact]
        public void LinhaComMenosCamposQueOsRegistrosDoMesmoCodigoNaoPrendeAImportacao()
        {
            // Builds its own layout, 2002: two registers that share code 313, each with three
            // fields (the cross join of 1..2 and 1..3 gives six field rows), field 1 marking the
            // register. Only one mapping is defined, pk from the second field of register 1.
            Banco.Executar(@"DELETE FROM editipo_registro_campo WHERE grupo = 20 AND codigo = 2002; DELETE FROM editipo_registro WHERE grupo = 20 AND codigo = 2002;
                DELETE FROM importacaoedi_campo_tabela WHERE idimportacaoedi = 920514; DELETE FROM importacaoedi WHERE id = 920514; DELETE FROM arquivoedi_importado WHERE idimportacaoedi = 920514;
                INSERT INTO editipo (grupo, empresa, codigo, delimitadorvalores, estruturadados, removercabecalho, incluiridentificadorregistro, tipo)
                VALUES (20, 20, 2002, ';', 2, 2, 2, 'NOTFIS') ON CONFLICT DO NOTHING;
                INSERT INTO editipo_registro (grupo, empresa, codigo, sequencia, codigoregistro) VALUES (20, 20, 2002, 1, '313'), (20, 20, 2002, 2, '313');
                INSERT INTO editipo_registro_campo (grupo, empresa, codigo, sequencia, numerocampo, descricao, identificadorregistro, tipocamposql)
                SELECT 20, 20, 2002, s, n, 'Campo ' || n, CASE WHEN n = 1 THEN 1 ELSE 2 END, 3 FROM generate_series(1, 2) s, generate_series(1, 3) n;
                INSERT INTO importacaoedi (id, grupo, empresa, codigoeditipo, gerartabelaarquivoediimportado, usuarioinclusao) VALUES (920514, 20, 20, 2002, 1, 1);
                INSERT INTO importacaoedi_campo_tabela (id, grupo, empresa, editipo, idimportacaoedi, editipo_registro, sequenciacampo, ordemquebra, camponome, tipooperacao)
                VALUES (9205141, 20, 20, 2002, 920514, 1, 2, 1, 'pk', 0);");
            // os dois registros 313 têm 3 campos; a linha, 2
            ArquivoBinario(920514, "313;35260111222333000181550010009205141920514014\r\n");
            // The log table is never cleared, so the test compares counts before and after instead
            // of expecting an absolute number.
            const string erroDaLinha = "SELECT count(*) FROM manutencao.logservico WHERE rotina LIKE '%.CarregaDado' AND mensagem LIKE '[Linha 1] Conteúdo inválido.%'";
            long antes = (long)Banco.Coluna(erroDaLinha)[0];

            // Running on a task with a 30-second wait turns a hang into a failed assertion instead
            // of a stuck test run.
            var importacao = Task.Run(() => new Repositorio.Services.SolreZo.AvaImportacao(Parametros, "SolreZo", "AvaImportacaoTestes").ExecutarGenerica(920514, 920514, 7, null));

            Assert.True(importacao.Wait(TimeSpan.FromSeconds(30)), "A importação ficou presa na linha.");
            Assert.Equal(Repositorio.Entidades.SolreZo.AvaImportacao.SituacaoArquivo.Importado, importacao.Result.situacaoArquivo);
            // The file still counts as imported, with no documents taken from the bad line.
            Assert.Equal("1 arquivo(s) importado(s), 0 documento(s).", importacao.Result.erroImportacao);
            // Two new log entries, as many as the registers sharing code 313.
            Assert.Equal(antes + 2, Banco.Coluna(erroDaLinha)[0]);
        }

        [Fact]
        public void MercadoLivreImportarHUGravaOsEnviosEOsXmlDaUnidade()
        {
            string nfe = Chave(Cnpj(2521), 55, 920521), cte = Chave(Cnpj(2521), 57, 920521);
            // One shipment carries an NF-e and the other a CT-e; Envio picks the XML type from the
            // key.
            PublicarUnidade("920521", new object[] { Envio(9205211, nfe), Envio(9205212, cte) });
            // situacao 1 with tipooperacao 1; the handling unit number matches the id published
            // above.
            Banco.Executar("INSERT INTO integracaomercadolivre (id, grupo, empresa, filial, idcadastrointegracao, situacao, tipooperacao, handlingunit) VALUES (920521, 20, 20, 1, 920520, 1, 1, 920521)");

            var retorno = new Repositorio.Services.SolreZo.AvaImportacao(Parametros, "SolreZo", "AvaImportacaoTestes").MercadoLivreImportarHU(920521);

            Assert.False(retorno.erro, retorno.mensagem);
            Assert.Equal(2L, Banco.Coluna("SELECT count(*) FROM integracaomercadolivre_detalhe WHERE idintegmerclivre = 920521")[0]);
            Assert.Equal(2L, Banco.Coluna($"SELECT count(*) FROM xmldocumentoeletronico WHERE chaveacesso IN ('{nfe}', '{cte}') AND tipoinclusao = 14")[0]);
            // situacao 2 after success, while the unpublished-unit test below expects 3 on
            // failure.
            Assert.Equal(2, Banco.Coluna("SELECT situacao FROM integracaomercadolivre WHERE id = 920521")[0]);
        }

        [Fact]
        public void MercadoLivreImportarHUDoDespachoPercorreAsPaginas()
        {
            var chaves = new[] { 920531, 920532, 920533 }.Select(x => Chave(Cnpj(2522), 55, x)).ToList();
            // Three shipments with consecutive ids, starting at 9205221.
            PublicarUnidade("920522", chaves.Select((x, i) => Envio(9205221 + i, x)).ToArray());
            // tipooperacao 2, unlike the other marketplace tests.
            Banco.Executar("INSERT INTO integracaomercadolivre (id, grupo, empresa, filial, idcadastrointegracao, situacao, tipooperacao, handlingunit) VALUES (920522, 20, 20, 1, 920520, 1, 2, 920522)");

            var retorno = new Repositorio.Services.SolreZo.AvaImportacao(Parametros, "SolreZo", "AvaImportacaoTestes").MercadoLivreImportarHU(920522);

            Assert.False(retorno.erro, retorno.mensagem);
            Assert.Equal(3L, Banco.Coluna("SELECT count(*) FROM integracaomercadolivre_detalhedocumento WHERE idintegmerclivre = 920522 AND situacaodownloadxml = 2")[0]);
            Assert.Equal(3L, Banco.Coluna($"SELECT count(*) FROM xmldocumentoeletronico WHERE chaveacesso IN ('{string.Join("','", chaves)}')")[0]);
        }

        [Fact]
        public void MercadoLivreImportarXMLBaixaOsDocumentosDoEnvio()
        {
            string nfe = Chave(Cnpj(2523), 55, 920523);
            PublicarUnidade("920523", new object[] { Envio(9205231, nfe) });
            // The header is already at situacao 2 and a detail row for the shipment already
            // exists, so only the XML download is exercised.
            Banco.Executar(@"INSERT INTO integracaomercadolivre (id, grupo, empresa, filial, idcadastrointegracao, situacao, tipooperacao, handlingunit) VALUES (920523, 20, 20, 1, 920520, 2, 1, 920523);
                INSERT INTO integracaomercadolivre_detalhe (id, idintegmerclivre, idshipment, dtinc) VALUES (920523, 920523, 9205231, now())");

            // Takes the header id and the detail id, both 920523 here.
            var retorno = new Repositorio.Services.SolreZo.AvaImportacao(Parametros, "SolreZo", "AvaImportacaoTestes").MercadoLivreImportarXML(920523, 920523);

            Assert.False(retorno.erro, retorno.mensagem);
            Assert.Equal(nfe, Banco.Coluna("SELECT chaveacesso FROM integracaomercadolivre_detalhedocumento WHERE idintegmerclivredet = 920523 AND situacaodownloadxml = 2")[0]);
        }

        [Fact]
        public void UnidadeNaoPublicadaNoMercadoLivreFicaComErro()
        {
            // No unit is published for 920524, so the substitute answers not found.
            Banco.Executar("INSERT INTO integracaomercadolivre (id, grupo, empresa, filial, idcadastrointegracao, situacao, tipooperacao, handlingunit) VALUES (920524, 20, 20, 1, 920520, 1, 1, 920524)");

            var retorno = new Repositorio.Services.SolreZo.AvaImportacao(Parametros, "SolreZo", "AvaImportacaoTestes").MercadoLivreImportarHU(920524);

            Assert.True(retorno.erro);
            Assert.Equal(3, Banco.Coluna("SELECT situacao FROM integracaomercadolivre WHERE id = 920524")[0]);
            // The message stored on the header keeps the path the substitute could not find.
            Assert.Contains("resource not found: /MercadoLivre/handling_units/920524", (string)Banco.Coluna("SELECT mensagemerro FROM integracaomercadolivre WHERE id = 920524")[0]);
        }

        private static void ArquivoBinario(long pId, string pConteudo)
        {
            // Each CRLF is turned into a break out of the SQL string, chr(13) || chr(10), and back
            // in, so line breaks survive inside one literal: "a\r\nb" becomes 'a' || chr(13) ||
            // chr(10) || 'b'. convert_to then stores the text as UTF-8 bytes.
            Banco.Executar($"INSERT INTO arquivobinario (id, nomearquivo, extensao, conteudoarquivo) VALUES ({pId}, 'notfis{pId}.txt', '.txt', convert_to('{pConteudo.Replace("\r\n", "' || chr(13) || chr(10) || '")}', 'UTF8'))");
        }

        /// <summary>
        /// Publica no substituto do Mercado Livre a unidade de manuseio com os envios.
        /// </summary>
        private static void PublicarUnidade(string pId, object[] pEnvios)
        {
            using (var cliente = new WebClient())
            {
                // Posts the unit to the substitute, which serves it back to the import under
                // handling_units/{id}.
                cliente.UploadString(Substitutos + "MercadoLivre/handling_units", Rest(new { id = pId, channel = "FF", facility_id = "BRSP01", details = pEnvios }));
            }
        }

        /// <summary>
        /// Envio com o XML (NF-e ou CT-e, pelo modelo da chave) do seu documento fiscal.
        /// </summary>
        private static object Envio(long pEnvio, string pChave)
        {
            // Reads characters 20 and 21 of the key as the model; "55" means NF-e, and anything
            // else is treated as CT-e.
            string modelo = pChave.Substring(20, 2) == "55" ? "nfe" : "cte";
            string raiz = modelo == "nfe" ? "NFe" : "CTe";
            // A minimal processed document: the inner element is infNFe or infCte, its Id is the
            // root name followed by the key, and the emitter CNPJ is taken from characters 6 to 19
            // of the key.
            string xml = $"<{modelo}Proc xmlns=\"http://www.portalfiscal.inf.br/{modelo}\" versao=\"4.00\"><{raiz}><inf{(modelo == "nfe" ? "NFe" : "Cte")} Id=\"{raiz}{pChave}\" versao=\"4.00\"><emit><CNPJ>{pChave.Substring(6, 14)}</CNPJ></emit></inf{(modelo == "nfe" ? "NFe" : "Cte")}></{raiz}></{modelo}Proc>";
            // The snake_case property names are serialized as written and are the fields the
            // substitute stores for each shipment.
            return new { shipment_id = pEnvio, tracking_number = "BR" + pEnvio, weight = 1.5, status = "shipped", xml };
        }

        private static void Integracao(long pId, int pTipo, string pCaminho)
        {
            // The integration is placed in group 15, company 15, branch 930, unit 1, the same keys
            // the tests use for their documents, and its transporter code is its own id.
            Banco.Executar($@"INSERT INTO cadastrointegracao (id, tipointegracao, ambiente, usuario, senha, cnpj, codigotransportadora, grupo, empresa, filial, unidade)
                    VALUES ({pId}, {pTipo}, 1, 'cliente', 'segredo', '{Cnpj(1433)}', '{pId}', 15, 15, 930, 1);
                INSERT INTO url (idcadastrointegracao, tipo, ambiente, urlws) VALUES ({pId}, 1, 1, '{Substitutos}{pCaminho}');
                INSERT INTO ediimportacao (id, idcadastrointegracao) VALUES ({pId}, {pId})");
        }

        private static string Rest(object pCorpo)
        {
            // JavaScriptSerializer keeps anonymous property names as written and writes decimals
            // as JSON numbers.
            return new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(pCorpo);
        }
    }
}
