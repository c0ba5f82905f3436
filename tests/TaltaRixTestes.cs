/*
 * Runs single TaltaRix procedures over data written for group 918 and ids 918000–918999. The
 * Substitutos host listens on 8182, and outside SFTP (2222), FTP/FTPS (2121) and SMTP (2525)
 * servers log in as user edi. Limpar runs both before and after each test, wiping that data and
 * recreating the edi_taltarix_teste table. Each test instance writes into its own remote folder,
 * cPasta. After calling a procedure, tests poll with Aguardar until the database row or the
 * delivered file under /home/edi shows the state they assert.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Renci.SshNet;
using Repositorio.DAL.Contexto;
using Repositorio.Services.Maintenance;
using Xunit;
using static Tests.Banco;

namespace Tests
{
    /// <summary>
    /// Serviço TaltaRix: cada rotina roda uma vez sobre dados criados aqui, com os servidores de stubs/Servidores
    /// (SFTP 2222, FTP/FTPS 2121 e SMTP 2525, usuário edi) e os substitutos deste processo; os arquivos e e-mails
    /// são conferidos onde chegam (/home/edi).
    /// </summary>
    public class TaltaRixTestes : IDisposable
    {
        /// <summary>
        /// Port of the Substitutos host for this class. NovoTaltaRix and the Latromi and licence
        /// tests build URLs on it.
        /// </summary>
        private const string Substitutos = "http://127.0.0.1:8182/";
        private const string PastaEdi = "/home/edi";
        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets a fresh folder, taltarix/
        /// plus eight hex characters. Files from different tests therefore never mix, and a folder
        /// that has not been created yet really does not exist.
        /// </summary>
        private readonly string cPasta = "taltarix/" + Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>
        /// Starts the host once for the type, before the first test.
        /// </summary>
        static TaltaRixTestes()
        {
            global::Substitutos.Program.Iniciar(Substitutos);
        }

        public TaltaRixTestes()
        {
            Limpar();
        }

        public void Dispose()
        {
            Limpar();
        }

        private static void Limpar()
        {
            // Child tables are deleted before their parents: binaries and logs before
            // exportacaoarquivo, and status, horario and destino before exportacaodocumento. The
            // last statement recreates edi_taltarix_teste empty, with columns numero, cliente and
            // lote.
            Banco.Executar(@"
                DELETE FROM exportacaoarquivo_arquivobinario WHERE idexportacaoarquivo IN (SELECT id FROM exportacaoarquivo WHERE grupo = 918);
                DELETE FROM exportacaoarquivo_log WHERE idexportacaoarquivo IN (SELECT id FROM exportacaoarquivo WHERE grupo = 918);
                DELETE FROM exportacaoarquivo WHERE grupo = 918;
                DELETE FROM exportacaodocumento_destino_horario_status WHERE idexportacaodocumentodestino BETWEEN 918000 AND 918999;
                DELETE FROM exportacaodocumento_horario WHERE idexportacaodocumento BETWEEN 918000 AND 918999;
                DELETE FROM exportacaodocumento_destino WHERE idexportacaodocumento BETWEEN 918000 AND 918999;
                DELETE FROM exportacaodocumento WHERE id BETWEEN 918000 AND 918999;
                DELETE FROM loteexportacaoedi WHERE grupo = 918;
                DELETE FROM preexportacaoarquivo_composicao_arquivo WHERE idpreexportacaoarquivocomp BETWEEN 918000 AND 918999;
                DELETE FROM preexportacaoarquivo_composicao WHERE id BETWEEN 918000 AND 918999;
                DELETE FROM preexportacaoarquivo WHERE id BETWEEN 918000 AND 918999;
                DELETE FROM relatorio_upload WHERE id BETWEEN 918000 AND 918999;
                DELETE FROM relatorio WHERE id BETWEEN 918000 AND 918999;
                DELETE FROM ocorrencia_filaemail WHERE grupo = 918;
                DELETE FROM ocorrencia_emailconfiguracao WHERE grupo = 918;
                DELETE FROM unidade WHERE grupo = 918;
                DELETE FROM cadastro_continua WHERE cnpjcpfcodigo = '52998224725';
                DELETE FROM cadastro WHERE codigo = '52998224725';
                DELETE FROM cadastro_vinculo WHERE grupo = 918;
                DELETE FROM filial WHERE grupo = 918;
                DELETE FROM produtodistribuicao_licenca WHERE idproddist = 9181;
                DELETE FROM produtodistribuicao WHERE id = 9181;
                DELETE FROM usuario_sessaolatromi WHERE idsessao LIKE 'taltarix-%';
                DROP TABLE IF EXISTS edi_taltarix_teste;
                CREATE TABLE edi_taltarix_teste (numero integer, cliente text, lote integer);");
        }

        /// <summary>
        /// Rotina do TaltaRix com os parâmetros do serviço, para um só turno de cada procedimento.
        /// </summary>
        private static Repositorio.Services.TaltaRix.TaltaRix NovoTaltaRix()
        {
            // Every Processar* switch is turned off. The tests then start each procedure directly
            // through its ExecutarProcedimento method. WebRPT calls go to the host.
            var taltaRix = new Repositorio.Services.TaltaRix.TaltaRix { ParametroSistema = new Repositorio.Services.Maintenance.TaltaRix("TaltaRix", "TaltaRixTestes") };
            taltaRix.ParametroSistema.ProcessarExportacaoArquivo = false;
            taltaRix.ParametroSistema.ProcessarExportacaoDocumento = false;
            taltaRix.ParametroSistema.ProcessarPreExportacaoArquivo = false;
            taltaRix.ParametroSistema.ProcessarGeracaoEmailOcorrencia = false;
            taltaRix.ParametroSistema.AvaWebRPT_Url = Substitutos + "dratevio/ediws/WebRPT.asmx";
            return taltaRix;
        }

        /// <summary>
        /// Cria a pasta na conta SFTP, como o cliente que recebe os arquivos.
        /// </summary>
        private void CriarPastaSftp()
        {
            // Logs in as edi/edi on port 2222, the same account whose home is PastaEdi.
            using (var sftp = new SftpClient("127.0.0.1", 2222, "edi", "edi"))
            {
                sftp.Connect();
                // The parent comes before the subfolder in the array. Because Where is lazy, each
                // Exists check runs just before the matching CreateDirectory, so "taltarix" exists
                // by the time cPasta is created.
                foreach (var pasta in new[] { "taltarix", cPasta }.Where(x => !sftp.Exists(x)))
                {
                    sftp.CreateDirectory(pasta);
                }
            }
        }

        /// <summary>
        /// Exportação de arquivo pendente (tipo de envio pTipoEnvio) com um arquivo a enviar.
        /// </summary>
        private void CriarExportacaoArquivo(long pId, int pTipoEnvio, int pPorta, string pNomeArquivo, string pConteudo, string pExtra = "")
        {
            // The row starts pending (situacao 1) with zero attempts. tipoenvio 4 gets
            // ftptipoconexao 2, and any other type gets 1. The file name is split into its name
            // and its extension without the dot, so "NOTFIS.txt" is stored as NOTFIS and txt.
            // tamanho is the character count of pConteudo. pExtra adds any extra SQL after the
            // inserts.
            Banco.Executar($@"
                INSERT INTO exportacaoarquivo (id, grupo, empresa, filial, unidade, situacao, tipoenvio, numerotentativaenvio, dtinc,
                    ftpservidor, ftpporta, ftpusuario, ftpsenha, ftpcaminhopasta, ftptipoconexao, bloqueado)
                VALUES ({pId}, 918, 1, 1, 1, 1, {pTipoEnvio}, 0, now(), '127.0.0.1', '{pPorta}', 'edi', 'edi', '{cPasta}', {(pTipoEnvio == 4 ? 2 : 1)}, 2);
                INSERT INTO exportacaoarquivo_arquivobinario (idexportacaoarquivo, situacao, tipoarquivo, tipoarmazenamento, conteudoarquivo, nomearquivo, extensao, tamanho)
                VALUES ({pId}, 1, 1, 2, convert_to('{pConteudo}', 'UTF8'), '{Path.GetFileNameWithoutExtension(pNomeArquivo)}', '{Path.GetExtension(pNomeArquivo).TrimStart('.')}', {pConteudo.Length});
                {pExtra}");
        }

        /// <summary>
        /// Relatório (arquivo do substituto do Crystal Reports) que lê edi_taltarix_teste, e as linhas da tabela.
        /// </summary>
        private static void CriarRelatorio(long pId, string pSql, string pParametros, params string[] pLinhas)
        {
            // The report file holds three lines: title, "sql=" followed by the query, then the
            // parameter line. The single quotes are doubled below so the text fits inside an SQL
            // literal.
            string rpt = "titulo=Notas do lote\nsql=" + pSql + "\n" + pParametros;
            Banco.Executar($@"
                INSERT INTO relatorio (id, nomerelatorio) VALUES ({pId}, 'EDI{pId}.rpt');
                INSERT INTO relatorio_upload (id, idrelatorio, conteudoarquivo) VALUES ({pId}, {pId}, convert_to('{rpt.Replace("'", "''")}', 'UTF8'));
                {string.Concat(pLinhas.Select(x => "INSERT INTO edi_taltarix_teste VALUES (" + x + ");"))}");
        }

        /// <summary>
        /// Exportação de documento pId, gerada do relatório pId às 00:00 de cada dia e enviada por SFTP.
        /// </summary>
        private void CriarExportacaoDocumento(long pId)
        {
            // The doubled braces in the interpolated string store the file name as
            // NOTAS_{AAAA}{MM}{DD}.txt. The expected file NOTAS_yyyyMMdd.txt shows these parts are
            // filled from the current date. The destination is SFTP on 2222 (tipodestino 4,
            // ftptipoconexao 2), writing into cPasta.
            Banco.Executar($@"
                INSERT INTO exportacaodocumento (id, sequenciaarquivo, grupo, empresa, filial, unidade, descricao, nomearquivo, idrelatorio, tipoexportacao, geraedi, tipoarquivo, ativoinativo, cnpjcpfcodigo)
                VALUES ({pId}, 0, 918, 1, 1, 1, 'Notas do lote', 'NOTAS_{{AAAA}}{{MM}}{{DD}}.txt', {pId}, 1, 1, 'NOTFIS', 1, '11222333000181');
                INSERT INTO exportacaodocumento_horario (id, idexportacaodocumento, horaexecucao) VALUES ({pId}, {pId}, '00:00');
                INSERT INTO exportacaodocumento_destino (id, idexportacaodocumento, tipodestino, ftpservidor, ftpporta, ftpusuario, ftpsenha, ftpcaminhopasta, ftptipoconexao, ativoinativo)
                VALUES ({pId}, {pId}, 4, '127.0.0.1', '2222', 'edi', 'edi', '{cPasta}', 2, 1);");
        }

        /// <summary>
        /// Copia aboutjetclass e troca na sua linha os valores do teste; Restaurar devolve a linha.
        /// </summary>
        private static void TrocarAbout(string pValores)
        {
            // Copies the whole table first. The UPDATE has no WHERE, so it sets the six columns on
            // every row. pValores must hold six SQL values in the listed column order.
            Banco.Executar($@"DROP TABLE IF EXISTS aboutjetclass_taltarix; CREATE TABLE aboutjetclass_taltarix AS SELECT * FROM aboutjetclass;
                UPDATE aboutjetclass SET (urlwsimpressao, idclientepraxiointegra, tokenpraxiointegra, urlwspraxiointegra, lcpmanager_url, lcpmanager_integrationkey) = ROW({pValores});");
        }

        private static void RestaurarAbout()
        {
            // Puts the saved rows back and drops the copy. Callers run it in finally so the table
            // is restored even when the procedure throws.
            Banco.Executar("DELETE FROM aboutjetclass; INSERT INTO aboutjetclass SELECT * FROM aboutjetclass_taltarix; DROP TABLE aboutjetclass_taltarix;");
        }

        [Fact]
        public void ExportacaoArquivoEntregaOArquivoPorSftp()
        {
            CriarPastaSftp();
            CriarExportacaoArquivo(918001, 4, 2222, "NOTFIS.txt", "000NOTFIS;918001");

            // The argument matches the tipoenvio of the row created above.
            NovoTaltaRix().ExecutarProcedimentoProcessarExportacao(4);

            string arquivo = Path.Combine(PastaEdi, cPasta, "NOTFIS.txt");
            // Situacao 2 is the sent state. The wait needs both the delivered file and the updated
            // row.
            Aguardar(() => File.Exists(arquivo) && (int)Valor("SELECT situacao FROM exportacaoarquivo WHERE id = 918001") == 2);
            Assert.Equal("000NOTFIS;918001", File.ReadAllText(arquivo));
            Assert.Equal(2, Valor("SELECT situacao FROM exportacaoarquivo WHERE id = 918001"));
        }

        [Fact]
        public void EntregaQueFalhaFicaComErroENaProximaVezEhEnviada()
        {
            // No SFTP folder is created here, and this instance's cPasta does not exist yet, so
            // the first delivery must fail.
            CriarExportacaoArquivo(918002, 4, 2222, "OCOREN.txt", "000OCOREN;918002");

            NovoTaltaRix().ExecutarProcedimentoProcessarExportacao(4);
            // The failure leaves situacao 3 and exactly one log line naming the file.
            Aguardar(() => (int)Valor("SELECT situacao FROM exportacaoarquivo WHERE id = 918002") == 3);
            Assert.Equal(3, Valor("SELECT situacao FROM exportacaoarquivo WHERE id = 918002"));
            Assert.Equal(1L, Valor("SELECT count(*) FROM exportacaoarquivo_log WHERE idexportacaoarquivo = 918002 AND mensagem LIKE 'Ocorreu um erro ao tentar exportar o arquivo OCOREN.txt%'"));

            // Once the folder exists, the same row is picked up again. numerotentativaenvio is
            // then 2, counting both the failed attempt and the successful one.
            CriarPastaSftp();
            NovoTaltaRix().ExecutarProcedimentoProcessarExportacao(4);

            Aguardar(() => (int)Valor("SELECT situacao FROM exportacaoarquivo WHERE id = 918002") == 2);
            Assert.Equal(2L, Valor("SELECT numerotentativaenvio FROM exportacaoarquivo WHERE id = 918002"));
            Assert.Equal("000OCOREN;918002", File.ReadAllText(Path.Combine(PastaEdi, cPasta, "OCOREN.txt")));
        }

        [Fact]
        public void ExportacaoArquivoEntregaPorFtpsComSessaoWinSCP()
        {
            CriarPastaSftp();
            // tipoenvio 3 on port 2121, with explicit TLS turned on through pExtra. The FTP user
            // is also edi, so the file shows up under the same PastaEdi/cPasta.
            CriarExportacaoArquivo(918003, 3, 2121, "CONEMB.txt", "000CONEMB;918003", "UPDATE exportacaoarquivo SET ftphabilitarssl = 1, ftpmodocriptografia = 'Explicit' WHERE id = 918003;");

            NovoTaltaRix().ExecutarProcedimentoProcessarExportacao(3);

            // Waits for any state other than pending, so a failed delivery (3) fails the next
            // assertion instead of timing out.
            Aguardar(() => (int)Valor("SELECT situacao FROM exportacaoarquivo WHERE id = 918003") != 1);
            Assert.Equal(2, Valor("SELECT situacao FROM exportacaoarquivo WHERE id = 918003"));
            Assert.Equal("000CONEMB;918003", File.ReadAllText(Path.Combine(PastaEdi, cPasta, "CONEMB.txt")));
        }

        [Fact]
        public void ExportacaoDocumentoGeraOEdiPeloWebRPTEEntregaPorSftp()
        {
            CriarPastaSftp();
            // The query selects only numero and cliente, so the lote column (7) is not in the
            // output.
            CriarRelatorio(918020, "SELECT numero, cliente FROM edi_taltarix_teste ORDER BY numero", "", "1, 'Cliente A', 7", "2, 'Cliente B', 7");
            CriarExportacaoDocumento(918020);

            // The first procedure builds the file through WebRPT and records a status row for
            // destination 918020. It also leaves an exportacaoarquivo row, which the type 4 run
            // below then delivers by SFTP.
            NovoTaltaRix().ExecutarProcedimentoProcessarExportacaoDocumento();
            Aguardar(() => Valor("SELECT situacaoarquivo FROM exportacaodocumento_destino_horario_status WHERE idexportacaodocumentodestino = 918020") != null);
            NovoTaltaRix().ExecutarProcedimentoProcessarExportacao(4);

            string arquivo = Path.Combine(PastaEdi, cPasta, "NOTAS_" + DateTime.Today.ToString("yyyyMMdd") + ".txt");
            Aguardar(() => File.Exists(arquivo) && (int)Valor("SELECT coalesce(situacao, 1) FROM exportacaoarquivo WHERE grupo = 918") == 2);
            // Columns are joined with ";" and each row ends in CRLF. sequenciaarquivo goes from 0
            // to 1 once the file has been generated.
            Assert.Equal("1;Cliente A\r\n2;Cliente B\r\n", File.ReadAllText(arquivo));
            Assert.Equal(1, Valor("SELECT sequenciaarquivo FROM exportacaodocumento WHERE id = 918020"));
        }

        [Fact]
        public void ExportacaoDocumentoSemRegistrosNaoGeraArquivo()
        {
            // No pLinhas are given, so the query returns nothing.
            CriarRelatorio(918021, "SELECT numero, cliente FROM edi_taltarix_teste ORDER BY numero", "");
            CriarExportacaoDocumento(918021);

            NovoTaltaRix().ExecutarProcedimentoProcessarExportacaoDocumento();

            Aguardar(() => Valor("SELECT situacaoarquivo FROM exportacaodocumento_destino_horario_status WHERE idexportacaodocumentodestino = 918021") != null);
            // With no rows, the status row still gets situacaoarquivo 1, but no file export is
            // linked (DBNull) and none is created for group 918.
            Assert.Equal(1, Valor("SELECT situacaoarquivo FROM exportacaodocumento_destino_horario_status WHERE idexportacaodocumentodestino = 918021"));
            Assert.Equal(DBNull.Value, Valor("SELECT idexportacaoarquivo FROM exportacaodocumento_destino_horario_status WHERE idexportacaodocumentodestino = 918021"));
            Assert.Equal(0L, Valor("SELECT count(*) FROM exportacaoarquivo WHERE grupo = 918"));
        }

        [Fact]
        public void PreExportacaoGeraOArquivoDaComposicaoEEntregaPorFtp()
        {
            CriarPastaSftp();
            // {?lote} is the report parameter named on the "parametro=" line. The composition
            // below passes lote 7, so only the row (1, 'Cliente A', 7) appears in the file.
            CriarRelatorio(918010, "SELECT numero, cliente FROM edi_taltarix_teste WHERE lote = {?lote} ORDER BY numero", "parametro=lote|NumberParameter|Lote|1|",
                "1, 'Cliente A', 7", "2, 'Cliente B', 8");
            // In this verbatim interpolated string, {{ }} and "" become { } and ", so parametro
            // stores [{"nome":"lote","valor":"7"}]. The delivery uses tipoenvio 3 on port 2121
            // into cPasta.
            Banco.Executar($@"
                INSERT INTO preexportacaoarquivo (id, situacao, dtinc, grupo, empresa, filial, unidade, tipodocumento, numerosequencia, descricao, tipoenvio,
                    ftpservidor, ftpporta, ftpusuario, ftpsenha, ftpcaminhopasta, ftptipoconexao, agruparpdf, compactar, dtalt)
                VALUES (918010, 1, now(), 918, 1, 1, 1, 5, 77, 'Pré-exportação do lote 7', 3, '127.0.0.1', '2121', 'edi', 'edi', '{cPasta}', '1', 0, 0, now());
                INSERT INTO preexportacaoarquivo_composicao (id, idpreexportacaoarquivo, tipodocumento, emissaoeletronica, numerosequencia, idrelatorio_upload, parametro, tipodocumentogerar, situacao)
                VALUES (918010, 918010, 5, 2, 77, 918010, '[{{""nome"":""lote"",""valor"":""7""}}]', 4, 1);");

            // The pre-export has to reach situacao 2 before the export run can deliver its file.
            NovoTaltaRix().ExecutarProcedimentoProcessarPreExportacaoArquivo();
            Aguardar(() => (int)Valor("SELECT situacao FROM preexportacaoarquivo WHERE id = 918010") != 1);
            Assert.Equal(2, Valor("SELECT situacao FROM preexportacaoarquivo WHERE id = 918010"));
            NovoTaltaRix().ExecutarProcedimentoProcessarExportacao(3);

            Aguardar(() => (int)Valor("SELECT coalesce(situacao, 1) FROM exportacaoarquivo WHERE grupo = 918") != 1);
            // numerosequencia 77 appears in the generated name. Single() needs exactly one match,
            // which holds because cPasta belongs to this test alone.
            string arquivo = Directory.GetFiles(Path.Combine(PastaEdi, cPasta), "EDI_77_*.txt").Single();
            Assert.Equal("1;Cliente A\r\n", File.ReadAllText(arquivo));
        }

        [Fact]
        public void EmailDeOcorrenciaEhMontadoPelaConsultaEEnviadoPorSmtp()
        {
            // A random code put in the subject, so this message can be told apart from others in
            // the shared mailbox.
            string codigo = Guid.NewGuid().ToString("N").Substring(0, 8);
            Banco.Executar($@"
                INSERT INTO edi_taltarix_teste VALUES (2, 'Cliente B', 7);
                INSERT INTO unidade (grupo, empresa, filial, codigo, nomecontaemail, senhacontaemail, servidorsmtp, servidorsmtpporta, email, autenticacaossl, autenticacaosmtp)
                VALUES (918, 1, 1, 1, 'ocorrencias@transportadora.com.br', 'senha', '127.0.0.1', '2525', 'ocorrencias@transportadora.com.br', 2, 2);
                INSERT INTO ocorrencia_emailconfiguracao (grupo, empresa, ocorrencia, tipodocumentoorigem, ativoinativo, emailquery)
                VALUES (918, 1, 50, 6, 1, 'SELECT cliente FROM edi_taltarix_teste WHERE numero = {{? PARAM numerosequenciadocumentoorigem}}');
                INSERT INTO ocorrencia_filaemail (id, situacaoemail, dtinc, grupo, empresa, ocorrencia, tipodocumentoorigem, filialdocumentoorigem, unidadedocumentoorigem,
                    numerosequenciadocumentoorigem, emaildestinatario, emailassunto, emailconteudo, enviarcomprovante)
                VALUES (918030, 1, now(), 918, 1, 50, 6, 1, 1, 2, 'cliente@destino.com.br', 'Entrega {codigo} do CT-e {{? PARAM numerosequenciadocumentoorigem}} para {{? QUERY cliente}}',
                    '<p>Ocorrência {{? PARAM ocorrencia}} registrada.</p>', 2);");

            // Building the email moves the queue row to situacaoemail 2. The message itself is
            // sent by the type 1 export run, which leaves a group 918 exportacaoarquivo row with
            // situacao 2.
            NovoTaltaRix().ExecutarProcedimentoProcessarGeracaoEmailOcorrencia();
            Assert.Equal(2, Valor("SELECT situacaoemail FROM ocorrencia_filaemail WHERE id = 918030"));
            NovoTaltaRix().ExecutarProcedimentoProcessarExportacao(1);

            string caixa = Path.Combine(PastaEdi, "Maildir", "new");
            // Returns null until Maildir/new exists and holds a file with this test's code. Then
            // it returns that file's text, with the headers and the HTML body.
            Func<string> mensagem = () => Directory.Exists(caixa) ? Directory.GetFiles(caixa).Select(File.ReadAllText).FirstOrDefault(x => x.Contains("Entrega " + codigo)) : null;
            Aguardar(() => mensagem() != null);
            Assert.Contains("Subject: Entrega " + codigo + " do CT-e 2 para Cliente B", mensagem());
            Assert.Contains("To: cliente@destino.com.br", mensagem());
            Assert.Contains("<p>Ocorrência 50 registrada.</p>", mensagem());
            Assert.Equal(2, Valor("SELECT situacao FROM exportacaoarquivo WHERE grupo = 918"));
        }

        [Fact]
        public void CadastroGlobusRecebeOCodigoDoFuncionario()
        {
            // A branch, a vinculo marked as employee, and person 52998224725 with licence data.
            // The procedure needs all of them to send the record.
            Banco.Executar(@"
                INSERT INTO filial (grupo, empresa, codigo, cnpj, ativoinativo, matriz) VALUES (918, 1, 1, '11222333000181', 1, 1);
                INSERT INTO cadastro_vinculo (grupo, empresa, cnpjcpfcodigo, vinculo, funcionario) VALUES (918, 1, '52998224725', 1, 1);
                INSERT INTO cadastro (numero, codigo, razaosocial, identidade) VALUES (918040, '52998224725', 'Motorista do Globus', 'MG123');
                INSERT INTO cadastro_continua (cnpjcpfcodigo, numeroregistrocarteirahabilitacao, categoriacarteirahabilitacao, dtvencimentocarteirahabilitacao)
                VALUES ('52998224725', '01234567890', 'E', '2030-05-01');");
            var taltaRix = NovoTaltaRix();
            taltaRix.ParametroSistema.ProcessarIntegrarCadastroGlobus = false;
            taltaRix.ParametroSistema.ProcessarIntegrarCadastroGlobus_Token = "token-globus";
            taltaRix.ParametroSistema.ProcessarIntegrarCadastroGlobus_ShortCode = 18;

            taltaRix.ExecutarProcedimentoProcessarIntegrarCadastroGlobus();

            // Only checks that an all-digit code was stored in codigosistemaexterno.
            Assert.Matches("^[0-9]+$", (string)Valor("SELECT codigosistemaexterno FROM cadastro WHERE codigo = '52998224725'"));
        }

        [Fact]
        public void LicencaRecusadaPeloTelnetoIntegraFicaComoEstava()
        {
            Banco.Executar(@"
                INSERT INTO produtodistribuicao (id, nome, ativo, tipolicenca) VALUES (9181, 'Produto de teste', 1, 1);
                INSERT INTO produtodistribuicao_licenca (id, idproddist, token, situacao, validade) VALUES (918050, 9181, 'token-atual', 1, current_date + 2);");
            // Log lines are counted first, so the check below measures the increase over older
            // runs.
            long logs = (long)Valor("SELECT count(*) FROM manutencao.logservico WHERE rotina LIKE '%.ProcessarVerificarLicenca' AND mensagem LIKE '%Erro WSTelnetoIntegra%'");
            // The six values are urlwsimpressao, the integration client id (77), its token, its
            // URL on the host, and NULL for both lcpmanager columns.
            TrocarAbout($"'taltarix-teste', 77, 'token-cliente', '{Substitutos}telnetointegra', NULL, NULL");
            try
            {
                NovoTaltaRix().ExecutarProcedimentoProcessarVerificarLicenca();
            }
            finally
            {
                RestaurarAbout();
            }

            // The refused check leaves the token and the product as they were, and logs at least
            // two "Erro WSTelnetoIntegra" lines.
            Assert.Equal("token-atual", Valor("SELECT token FROM produtodistribuicao_licenca WHERE id = 918050"));
            Assert.Equal(1L, Valor("SELECT count(*) FROM produtodistribuicao WHERE id = 9181"));
            Assert.True((long)Valor("SELECT count(*) FROM manutencao.logservico WHERE rotina LIKE '%.ProcessarVerificarLicenca' AND mensagem LIKE '%Erro WSTelnetoIntegra%'") >= logs + 2);
        }

        [Fact]
        public void ControleDeUsuarioEncerraConsultaDemorada()
        {
            // Creates the role only when it is missing, so reruns do not fail.
            Banco.Executar("DO $$ BEGIN IF NOT EXISTS (SELECT 1 FROM pg_roles WHERE rolname = 'taltarix_teste') THEN CREATE ROLE taltarix_teste LOGIN PASSWORD 'taltarix'; END IF; END $$;");
            Exception erroConsulta = null;
            // Runs a 30-second query on its own unpooled connection as taltarix_teste. Any
            // exception it throws is kept for the assertions.
            var consulta = new Thread(() =>
            {
                try
                {
                    using (var conexao = new Npgsql.NpgsqlConnection("Host=127.0.0.1;Port=5432;Database=postgres;Username=taltarix_teste;Password=taltarix;Pooling=false"))
                    {
                        conexao.Open();
                        new Npgsql.NpgsqlCommand("SELECT pg_sleep(30)", conexao).ExecuteNonQuery();
                    }
                }
                catch (Exception ex)
                {
                    erroConsulta = ex;
                }
            });
            consulta.Start();
            // Waits until that session is active before the procedure looks for sessions to end.
            Aguardar(() => (long)Valor("SELECT count(*) FROM pg_stat_activity WHERE usename = 'taltarix_teste' AND state = 'active'") == 1);
            var taltaRix = NovoTaltaRix();
            taltaRix.ParametroSistema.ProcessarControleUsuario = false;

            taltaRix.ExecutarProcedimentoProcessarControleUsuario();

            // Join returning true within 5 seconds means the sleep did not run its 30 seconds. A
            // stored exception means the query ended with an error.
            Assert.True(consulta.Join(5000));
            Assert.NotNull(erroConsulta);
        }

        [Fact]
        public void ArquivosAntigosDeExportacoesEnviadasSaoRemovidos()
        {
            // 918060 is already sent (situacao 2), while 918061 is still pending. Both binaries
            // are then backdated 40 days, past the 30-day limit set below.
            CriarExportacaoArquivo(918060, 4, 2222, "ANTIGO.txt", "enviado", "UPDATE exportacaoarquivo SET situacao = 2 WHERE id = 918060;");
            CriarExportacaoArquivo(918061, 4, 2222, "PENDENTE.txt", "pendente");
            Banco.Executar("UPDATE exportacaoarquivo_arquivobinario SET dtinc = now() - interval '40 days' WHERE idexportacaoarquivo IN (918060, 918061)");
            var taltaRix = NovoTaltaRix();
            taltaRix.ParametroSistema.ProcessarRemoverArquivosAntigos = false;
            taltaRix.ParametroSistema.DiaAnteriorRemoverArquivo = 30;

            taltaRix.ExecutarProcedimentoRemoverArquivoAntigo();

            // Only the binary of the sent export is removed.
            Assert.Equal(0L, Valor("SELECT count(*) FROM exportacaoarquivo_arquivobinario WHERE idexportacaoarquivo = 918060"));
            Assert.Equal(1L, Valor("SELECT count(*) FROM exportacaoarquivo_arquivobinario WHERE idexportacaoarquivo = 918061"));
        }

        [Fact]
        public void LoginsDoLatromiDoDiaSaoGravados()
        {
            // The "taltarix-" prefix matches the LIKE in Limpar, so these session rows are deleted
            // between tests.
            string sessao = "taltarix-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (var web = new WebClient())
            {
                // Registers a session started now under an integration key made from the session
                // id. The same key and the host URL are then written into
                // lcpmanager_integrationkey and lcpmanager_url, so the procedure asks for exactly
                // this session.
                web.Headers["X-Latromi-IntegrationKey"] = "chave-" + sessao;
                web.UploadString(Substitutos + "latromi/web/api/user-sessions", "{\"sessionId\":\"" + sessao + "\",\"userName\":\"analista\",\"start\":\"" + DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss") + "\",\"end\":\"\"}");
            }
            TrocarAbout($"'taltarix-teste', NULL, NULL, NULL, '{Substitutos}latromi/web', 'chave-{sessao}'");
            try
            {
                var taltaRix = NovoTaltaRix();
                taltaRix.ParametroSistema.ProcessarLatromiLogins = false;
                taltaRix.ExecutarProcedimentoProcessarLatromiLogins();
            }
            finally
            {
                RestaurarAbout();
            }

            // The session must be stored as active with user analista.
            Assert.Equal("analista", Valor($"SELECT usuario FROM usuario_sessaolatromi WHERE idsessao = '{sessao}' AND ativo = 1"));
        }
    }
}
