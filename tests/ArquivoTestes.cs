/*
 * Tests the file service against a real database, a local disk folder and a Drive account. Rows
 * are seeded with the helpers at the top, and each helper deletes its id before inserting, so
 * tests can be rerun. Disk and Drive tests store no bytes in arquivobinario; the location goes in
 * caminhoarmazenamento, and the assertions read the bytes back through the service. The static
 * certificate and folder are shared by every test, and the Drive helper opens a fresh client each
 * time it is used.
 */
using System;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Repositorio.Entidades.SolreZo.Arquivo.Armazenamento;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Arquivo.svc: arquivos guardados no banco, em disco ou no Google Drive (o substituto de stubs/Substitutos, neste processo).
    /// </summary>
    public class ArquivoTestes : TestesSubstitutos
    {
        private const string ContaServico = "solrezo-teste@projeto-teste.iam.gserviceaccount.com";
        /// <summary>
        /// Read once, when the class is first used, from the dados folder beside the test binaries;
        /// if the file is missing, the static initializer throws and every test in the class fails.
        /// </summary>
        private static readonly byte[] Certificado = File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "dados", "contaservico.p12"));
        /// <summary>
        /// Shared temp folder for all disk tests; EmDisco creates it on demand, and the
        /// missing-file tests build paths inside it that are never written.
        /// </summary>
        private static readonly string Pasta = Path.Combine(Path.GetTempPath(), "solrezo13");

        /// <summary>
        /// Configuração de armazenamento: banco (1), Google Drive (2, conta do Workspace pContaPrincipal) ou disco (3, em pCaminho).
        /// </summary>
        private static void Configuracao(long pId, int pTipo, string pDiretorio, string pCaminho = null, string pContaPrincipal = null)
        {
            // Delete-then-insert lets a rerun with the same id replace the row. A null pCaminho,
            // pDiretorio or pContaPrincipal interpolates as an empty string, so the column
            // receives '' inside the quotes, not SQL NULL. The certificate goes in as hex text and
            // PostgreSQL's decode turns it back into bytes.
            Banco.Executar($@"DELETE FROM configuracaoarmazenamento WHERE id = {pId};
                INSERT INTO configuracaoarmazenamento (id, tipoarmazenamento, emailcontaservico, emailcontaprincipal, contagoogleworkspace,
                    senhacertificadodigital, certificadodigital, diretorioprincipal, caminhoarmazenamento)
                VALUES ({pId}, {pTipo}, '{ContaServico}', '{pContaPrincipal}', 1, 'notasecret', decode('{Hex(Certificado)}', 'hex'), '{pDiretorio}', '{pCaminho}')");
        }

        private static void ArquivoBinario(long pId, long pConfiguracao, byte[] pConteudo, string pCaminho)
        {
            // A null pConteudo becomes the SQL literal NULL, which is what the disk and Drive
            // tests need because their bytes live at pCaminho. Every row gets the name arquivo{id}
            // and the extension pdf, whatever the content.
            Banco.Executar($@"DELETE FROM arquivobinario WHERE id = {pId};
                INSERT INTO arquivobinario (id, idconfiguracaoarmazenamento, nomearquivo, extensao, dtinc, conteudoarquivo, caminhoarmazenamento)
                VALUES ({pId}, {pConfiguracao}, 'arquivo{pId}', 'pdf', '2024-03-05', {(pConteudo == null ? "NULL" : $"decode('{Hex(pConteudo)}', 'hex')")}, '{pCaminho}')");
        }

        private static Repositorio.Util.GoogleDrive Drive(string pContaPrincipal)
        {
            // Builds a client with the same service account and certificate as the stored
            // configuration, so files created here are visible to the service under test; callers
            // dispose it with using.
            return new Repositorio.Util.GoogleDrive(ContaServico, pContaPrincipal, 1, "notasecret", Certificado);
        }

        private static string Hex(byte[] pBytes)
        {
            // BitConverter joins bytes as dash-separated uppercase pairs, and removing the dashes
            // gives the form decode(..., 'hex') expects: { 13, 8 } gives "0D-08", which becomes
            // "0D08".
            return BitConverter.ToString(pBytes).Replace("-", "");
        }

        private static string EmDisco(string pNome, byte[] pConteudo)
        {
            // CreateDirectory does nothing if the folder already exists; WriteAllBytes overwrites
            // an earlier run's file, and the full path returned is what gets stored as
            // caminhoarmazenamento.
            Directory.CreateDirectory(Pasta);
            string caminho = Path.Combine(Pasta, pNome);
            File.WriteAllBytes(caminho, pConteudo);
            return caminho;
        }

        [Fact]
        public void GerarArquivoDownloadSACCompactaOsArquivosNaPastaDoEmissor()
        {
            // One request, already at situacao 3, with a single document carrying both XML and PDF
            // content and an issuer code; the document row is deleted by idsolicitacao so
            // leftovers from any earlier run are cleared.
            Banco.Executar(@"DELETE FROM sac_solicitacaodownload WHERE id = 1301; DELETE FROM sac_solicitacaodownloaddocumento WHERE idsolicitacao = 1301;
                INSERT INTO sac_solicitacaodownload (id, dtexpira, situacao) VALUES (1301, now() + interval '1 day', 3);
                INSERT INTO sac_solicitacaodownloaddocumento (id, idsolicitacao, situacaoxml, nomearquivoxml, conteudoarquivoxml, situacaopdf,
                    nomearquivopdfdocumento, conteudoarquivopdfdocumento, cnpjcpfcodigoemissor)
                VALUES (1301, 1301, 3, 'cte1301.xml', '<CTe/>', 3, 'cte1301.pdf', 'PDF', '11222333000181')");

            var retorno = new SolreZo.Arquivo().GerarArquivoDownloadSAC("1301", "0", "1", "0", "1", "0", "0", "0");

            Assert.False(retorno.erro, retorno.mensagem);
            // The service writes the zip back into the request row instead of returning it, so the
            // bytes are read from conteudoarquivodownload.
            var zip = (byte[])Banco.Coluna("SELECT conteudoarquivodownload FROM sac_solicitacaodownload WHERE id = 1301")[0];
            using (var arquivo = new ZipArchive(new MemoryStream(zip)))
            {
                // Entry names are sorted before comparing, so the order the zip was written in
                // does not matter; both files must sit under a folder named after
                // cnpjcpfcodigoemissor.
                Assert.Equal(new[] { "11222333000181/cte1301.pdf", "11222333000181/cte1301.xml" }, arquivo.Entries.Select(x => x.FullName).OrderBy(x => x));
                Assert.Equal("<CTe/>", new StreamReader(arquivo.GetEntry("11222333000181/cte1301.xml").Open()).ReadToEnd());
            }
        }

        [Fact]
        public void ExportaArquivoEntregaOZipDaSolicitacao()
        {
            Banco.Executar(@"DELETE FROM sac_solicitacaodownload WHERE id = 1302;
                INSERT INTO sac_solicitacaodownload (id, dtexpira, situacao, conteudoarquivodownload) VALUES (1302, now() + interval '1 day', 3, 'ZIP1302')");

            // ExportaArquivo only reads the stored column, so a plain ASCII text stands in for the
            // zip bytes and must come back unchanged, with the name built from the request id.
            var arquivo = new Repositorio.Services.SolreZo.Arquivo(null, "SolreZo", "Testes").ExportaArquivo("1302");

            Assert.Equal("Solicitacao_1302.zip", arquivo.nomearquivo + "." + arquivo.extensao);
            Assert.Equal("ZIP1302", System.Text.Encoding.ASCII.GetString(arquivo.conteudoarquivo));
        }

        [Fact]
        public void MiniaturaDeImagemGuardadaNoBancoTem46PixelsPorPadrao()
        {
            var png = new MemoryStream();
            // A blank 200 by 100 PNG; the source is not square, so the 46 by 46 result shows that
            // the thumbnail is not just a proportional scale-down.
            new Bitmap(200, 100).Save(png, System.Drawing.Imaging.ImageFormat.Png);
            Configuracao(1303, 1, null);
            ArquivoBinario(1303, 1303, png.ToArray(), null);

            // Called with both trailing arguments at "0"; the returned stream is decoded as an
            // image to check its size and format.
            var miniatura = new Repositorio.Services.SolreZo.Arquivo(null, "SolreZo", "Testes").GetArquivoBinarioImagemMiniatura("1303", "0", "0");

            var imagem = Image.FromStream(miniatura.arquivoStream);
            Assert.Equal(new Size(46, 46), imagem.Size);
            Assert.Equal(System.Drawing.Imaging.ImageFormat.Jpeg, imagem.RawFormat);
        }

        [Fact]
        public void ArquivoGuardadoEmDiscoELidoDoCaminho()
        {
            Configuracao(1304, 3, null);
            ArquivoBinario(1304, 1304, null, EmDisco("1304.pdf", new byte[] { 1, 3, 0, 4 }));

            // The row has no content in the database, so these bytes can only have come from the
            // file at the stored path.
            var arquivo = new Repositorio.Services.SolreZo.Arquivo(null, "SolreZo", "Testes").GetArquivoBinarioHeaderInfo(1304);

            Assert.Equal(new byte[] { 1, 3, 0, 4 }, arquivo.conteudoarquivo);
        }

        [Fact]
        public void ArquivoAusenteDoDiscoNaoEEntregue()
        {
            Configuracao(1305, 3, null);
            ArquivoBinario(1305, 1305, null, Path.Combine(Pasta, "nao-existe-1305.pdf"));

            // A configured disk path with no file behind it gives null rather than an exception.
            Assert.Null(new Repositorio.Services.SolreZo.Arquivo(null, "SolreZo", "Testes").GetArquivoBinarioHeaderInfo(1305));
        }

        [Fact]
        public void ArquivoEntreguePelaApiNoTipoPedidoNaoRodaScript()
        {
            // Hosts the WCF service on a fixed local port; the test fails if another process is
            // already using that port.
            const string API = "http://127.0.0.1:8095/SolreZo/Arquivo.svc";
            // Ids 1310 are also used by the Drive ownership test; each test rewrites both rows
            // before use.
            Configuracao(1310, 1, null);
            ArquivoBinario(1310, 1310, new byte[] { 13, 10 }, null);
            var host = new System.ServiceModel.Web.WebServiceHost(typeof(SolreZo.Arquivo), new Uri(API));
            host.Open();
            try
            {
                using (var web = new System.Net.WebClient())
                {
                    // The last two route segments are passed with a semicolon where a slash would
                    // break the URL; the test expects the content type to come back as text/html.
                    Assert.Equal(new byte[] { 13, 10 }, web.DownloadData(API + "/GetArquivoBinarioHeaderInfo/1310/inline;/text;html"));
                    Assert.Equal("text/html", web.ResponseHeaders["Content-Type"]);
                    // The HTML content type is allowed, but the response must carry a policy that
                    // blocks every script.
                    Assert.Equal("script-src 'none'", web.ResponseHeaders["Content-Security-Policy"]);
                }
            }
            finally
            {
                // Closing in finally frees the port even when an assertion fails, so later runs
                // can open the host again.
                host.Close();
            }
        }

        [Fact]
        public void ValidarConfiguracaoDoGoogleDriveGuardaOIdDaPastaPrincipal()
        {
            Configuracao(1306, 2, "SolreZo1306", null, "arquivos1306@empresa.example");
            string idPasta;
            using (var drive = Drive("arquivos1306@empresa.example"))
            {
                // The main folder must already exist in Drive, because validation looks it up by
                // name; its id is kept to compare with what validation stores.
                idPasta = drive.CriarDiretorio("SolreZo1306", "root");
            }

            var retorno = new SolreZo.Arquivo().ValidarConfiguracaoArmazenamento(new ValidarConfiguracaoArmazenamentoRequest { tipoarmazenamento = 2, idconfiguracaoarmazenamento = 1306 });

            Assert.False(retorno.erro, retorno.mensagem);
            // Concatenating both columns checks the saved folder id and the validated flag in one
            // value, for example "abc|1".
            Assert.Equal(idPasta + "|1", Banco.Coluna("SELECT iddiretorioprincipal || '|' || configuracaovalidada FROM configuracaoarmazenamento WHERE id = 1306")[0]);
        }

        [Fact]
        public void CaminhoEmDiscoInexistenteNaoValida()
        {
            // No configuration row is needed: the request itself carries the disk path, and
            // validation fails before anything is stored.
            var retorno = new SolreZo.Arquivo().ValidarConfiguracaoArmazenamento(new ValidarConfiguracaoArmazenamentoRequest { tipoarmazenamento = 3, caminhoarmazenamento = Path.Combine(Pasta, "nao-existe") });

            Assert.True(retorno.erro);
            Assert.Equal("Processo Abortado! Caminho não localizado, este deve estar acessível pelo serviço SolreZo.", retorno.mensagem);
        }

        [Fact]
        public void SincronizarLevaOArquivoDoBancoParaOGoogleDrive()
        {
            Configuracao(1308, 1, null);
            // Source 1308 keeps bytes in the database; destination 1318 points to Drive with the
            // folder created just below.
            Configuracao(1318, 2, "SolreZo1308", null, "arquivos1308@empresa.example");
            string idPasta;
            using (var drive = Drive("arquivos1308@empresa.example"))
            {
                idPasta = drive.CriarDiretorio("SolreZo1308", "root");
            }
            ArquivoBinario(1308, 1308, new byte[] { 13, 8 }, null);
            // The sync row links the file to its source and destination configurations;
            // SincronizarArmazenamento receives this row's id, not the file id.
            Banco.Executar(@"DELETE FROM armazenamentosincronizacao WHERE id = 1308;
                INSERT INTO armazenamentosincronizacao (id, idarquivobinario, idconfiguracaoarmazenamentoorigem, idconfiguracaoarmazenamentodestino, idtipoarquivobinario)
                VALUES (1308, 1308, 1308, 1318, 1)");

            var retorno = new SolreZo.Arquivo().SincronizarArmazenamento("1308");

            Assert.False(retorno.erro, retorno.mensagem);
            // In PostgreSQL a boolean concatenated to text reads 'true', so "1318|true" means the
            // file now belongs to the Drive configuration and its database content was cleared.
            Assert.Equal("1318|true", Banco.Coluna("SELECT idconfiguracaoarmazenamento || '|' || (conteudoarquivo IS NULL) FROM arquivobinario WHERE id = 1308")[0]);
            // A finished synchronisation removes its own queue row.
            Assert.Empty(Banco.Coluna("SELECT id FROM armazenamentosincronizacao WHERE id = 1308"));
            // The bytes are still readable through the service after the move, now fetched from
            // Drive.
            Assert.Equal(new byte[] { 13, 8 }, new Repositorio.Services.SolreZo.Arquivo(null, "SolreZo", "Testes").GetArquivoBinarioHeaderInfo(1308).conteudoarquivo);
            using (var drive = Drive("arquivos1308@empresa.example"))
            {
                // Exactly one matching file must be in the main folder; a second run would find
                // two if earlier uploads were not removed from Drive.
                Assert.Single(drive.ProcurarArquivoId("032024", idPasta, false));
            }
        }

        [Fact]
        public void SincronizarDoisArquivosDigitaisParaODiscoGuardaCadaUmNoSeuNome()
        {
            Configuracao(1340, 1, null);
            // The disk destination writes into the shared temp folder.
            Configuracao(1341, 3, "SolreZo1341", Pasta);
            // The sequence row for arquivo.arquivobinario is set to 1340 on every run, and
            // arquivobinario 1341 to 1342 are deleted first, so reruns start from the same counter
            // and the same free ids.
            Banco.Executar(@"DELETE FROM arquivobinario WHERE id BETWEEN 1341 AND 1342; DELETE FROM arquivodigital WHERE sequencia BETWEEN 1341 AND 1342;
                DELETE FROM armazenamentosincronizacao WHERE id BETWEEN 1341 AND 1342;
                INSERT INTO manutencao.sequencia (tabela, agrupamento, valor) VALUES ('arquivo.arquivobinario', '', 1340) ON CONFLICT (tabela, agrupamento) DO UPDATE SET valor = 1340;
                INSERT INTO arquivodigital (sequencia, pktabela, grupo, empresa, nomearquivo, arquivo)
                VALUES (1341, '1-1-0-1-1341', 1, 1, 'digital1341.pdf', decode('0d29', 'hex')), (1342, '1-1-0-1-1342', 1, 1, 'digital1342.pdf', decode('0d2a', 'hex'));
                INSERT INTO armazenamentosincronizacao (id, idarquivodigital, idconfiguracaoarmazenamentoorigem, idconfiguracaoarmazenamentodestino, idtipoarquivobinario)
                VALUES (1341, 1341, 1340, 1341, 1), (1342, 1342, 1340, 1341, 1)");

            // Each sync row is processed on its own service instance, one after the other.
            Assert.False(new SolreZo.Arquivo().SincronizarArmazenamento("1341").erro);
            Assert.False(new SolreZo.Arquivo().SincronizarArmazenamento("1342").erro);

            var arquivo = new Repositorio.Services.SolreZo.Arquivo(null, "SolreZo", "Testes");
            // The new arquivobinario ids are read back from arquivodigital, not assumed, and the
            // expected arrays are the same bytes as the hex literals inserted above; two distinct
            // results show that the second file did not overwrite the first on disk.
            Assert.Equal(new byte[] { 13, 41 }, arquivo.GetArquivoBinarioHeaderInfo((long)Banco.Valor("SELECT idarquivobinario FROM arquivodigital WHERE sequencia = 1341")).conteudoarquivo);
            Assert.Equal(new byte[] { 13, 42 }, arquivo.GetArquivoBinarioHeaderInfo((long)Banco.Valor("SELECT idarquivobinario FROM arquivodigital WHERE sequencia = 1342")).conteudoarquivo);
        }

        [Fact]
        public void ExcluirArquivoBinarioApagaODiscoEORegistro()
        {
            Configuracao(1309, 3, null);
            // The file is written first so the test can check afterwards that the service removed
            // it.
            string caminho = EmDisco("1309.pdf", new byte[] { 9 });
            ArquivoBinario(1309, 1309, null, caminho);

            var retorno = new SolreZo.Arquivo().ExcluirArquivoBinario("1309");

            Assert.False(retorno.erro, retorno.mensagem);
            Assert.False(File.Exists(caminho));
            // Both the disk file and the row must be gone.
            Assert.Empty(Banco.Coluna("SELECT id FROM arquivobinario WHERE id = 1309"));
        }

        [Fact]
        public void AplicarPermissaoProprietarioPassaOArquivoDoDriveAOutroDono()
        {
            Configuracao(1310, 2, "SolreZo1310", null, "arquivos1310@empresa.example");
            string idArquivo;
            using (var drive = Drive("arquivos1310@empresa.example"))
            {
                // The uploaded file's Drive id is what gets stored as caminhoarmazenamento for
                // Drive-backed rows.
                idArquivo = drive.UpLoad("1310.pdf", "pdf", new byte[] { 10 }, drive.CriarDiretorio("SolreZo1310", "root"));
            }
            ArquivoBinario(1310, 1310, null, idArquivo);

            var retorno = new SolreZo.Arquivo().AplicarPermissaoProprietario("1310");

            Assert.False(retorno.erro, retorno.mensagem);
            using (var drive = Drive("arquivos1310@empresa.example"))
            {
                // After ownership is transferred, the same account can no longer find the file by
                // its id.
                Assert.False(drive.ArquivoExiste(idArquivo));
            }
        }
    }
}
