/*
 * Checks service 24, which carries out automatic EDI schedules. An export schedule builds a file
 * from the conhecimento rows and saves it under a per-instance temp folder. It also uploads the
 * file to the local FTP server in /home/edi and queues an e-mail whose RTF text becomes HTML. An
 * import schedule downloads FTP files under their own names. The constructor clears grupo 21,
 * seeds two conhecimento rows and redirects the service's base path, and Dispose deletes the temp
 * folder after the base cleanup. The static constructor sets DISPLAY before any instance exists,
 * because the RTF conversion needs an X display.
 */
using System;
using System.IO;
using Repositorio.Services.AvaProc;
using Xunit;
using static Tests.Banco;

namespace Tests
{
    /// <summary>
    /// Serviço MelbeLixAutomatico (serviço 24): a programação de um EDI automático gera o arquivo pelo WebRPT (o substituto
    /// deste processo), que é posto na fila de e-mail com o modelo mail/MelbeLixSvc.html e enviado ao FTP de
    /// stubs/Servidores (usuário edi, /home/edi). O texto RTF do e-mail passa por um RichTextBox, que no Mono pede uma tela X
    /// (o Xvfb :99 de stubs/Servidores/iniciar.sh, quando DISPLAY não vem definido).
    /// </summary>
    public class MelbeLixAutomaticoTestes : TestesServicosWindows, IDisposable
    {
        /// <summary>
        /// A random 8-character suffix gives each test instance its own folder, so files from
        /// different runs do not mix.
        /// </summary>
        private readonly string cPasta = Path.Combine(Path.GetTempPath(), "melbelix-" + Guid.NewGuid().ToString("N").Substring(0, 8));

        static MelbeLixAutomaticoTestes()
        {
            // An existing DISPLAY value is kept. :99 is used only when none is set.
            if (Environment.GetEnvironmentVariable("DISPLAY") == null)
                Environment.SetEnvironmentVariable("DISPLAY", ":99");
        }

        public MelbeLixAutomaticoTestes()
            : base(() => new Repositorio.Services.Maintenance.MelbeLixAutomatico("MelbeLixAutomatico", "MelbeLixAutomaticoTestes"), 24)
        {
            Banco.Executar(@"DELETE FROM ediautomatico WHERE grupo = 21; DELETE FROM ediautomatico_log WHERE grupo = 21; DELETE FROM ediautomatico_programacao_parametro WHERE grupo = 21;
                DELETE FROM logemailenviado_anexo a USING logemailenviado l WHERE a.sequencia = l.sequencia AND l.grupo = 21; DELETE FROM logemailenviado WHERE grupo = 21;
                DELETE FROM conhecimento WHERE grupo = 21;
                INSERT INTO conhecimento (grupo, empresa, filial, unidade, diferenciadornumero, serie, numero, chaveacessocte)
                VALUES (21, 21, 1, 1, 0, 1, 920701, '35260121920700000100570010009207011920701017'), (21, 21, 1, 1, 0, 1, 920702, '35260121920700000100570010009207021920702013')");
            // Generated and downloaded files land in cPasta/arquivos, which the assertions read
            // and Dispose deletes.
            Parametro(24, "CaminhoBase", Path.Combine(cPasta, "arquivos"));
            Parametro(24, "CaminhoSistema", AppDomain.CurrentDomain.BaseDirectory + "dados");
        }

        public new void Dispose()
        {
            // Base cleanup runs first, and the temp folder is removed afterwards only if it was
            // created.
            base.Dispose();
            if (Directory.Exists(cPasta))
                Directory.Delete(cPasta, true);
        }

        [Fact]
        public void ProgramacaoGeraOArquivoQueVaiPorEmailComOModeloEPeloFTP()
        {
            // The file name macros expand to the schedule sequence and the log's sequencialog:
            // 920701 and 3 give EDI920701_3.txt. dtprogramacao is one minute in the past, and the
            // 'grupo' parameter limits the report to grupo 21.
            Banco.Executar(@"INSERT INTO ediautomatico (grupo, empresa, sequencia, tipo, cnpjcpfcodigo, nomerelatorio, nomearquivo, diretorioexportacao, emaildestinatario, emailretorno,
                    assuntoemail, textoemail, servidorftpdestinatario, usuarioftpdestinatario, senhaftpdestinatario, eliminararquivoaposenvio)
                VALUES (21, 21, 920701, 1, '11222333000181', '/relatorios/ediautomatico.rpt', 'EDI{SEQUENCIA}_{SEQUENCIAARQUIVO}.txt', '/edi/exportacao', 'cliente@localhost', 'edi@localhost',
                    'CT-e do dia', '{\rtf1\ansi Segue o arquivo de CT-e do dia.\par Transportadora Exemplo}', '127.0.0.1:2121', 'edi', 'edi', 2);
                INSERT INTO ediautomatico_log (grupo, empresa, sequencia, sequenciaprogramacao, sequencialog, dtprogramacao, situacaoarquivo) VALUES (21, 21, 920701, 1, 3, now() - interval '1 minute', 1);
                INSERT INTO ediautomatico_programacao_parametro (grupo, empresa, sequencia, sequenciaprogramacao, nomeparametro, tipo, valorparametro) VALUES (21, 21, 920701, 1, 'grupo', 7, '21')");

            new Repositorio.Services.MelbeLixAutomatico.MelbeLixAutomatico().ExecutarProcedimento();

            // One "numero;chave" line per conhecimento, each ending in CRLF, in numero order.
            string linhas = "920701;35260121920700000100570010009207011920701017\r\n920702;35260121920700000100570010009207021920702013\r\n";
            Assert.Equal(linhas, File.ReadAllText(Path.Combine(cPasta, "arquivos", "EDI920701_3.txt")));
            // The same content is expected on the FTP side. It is deleted there afterwards so the
            // next run starts without it.
            Assert.Equal(linhas, File.ReadAllText("/home/edi/EDI920701_3.txt"));
            File.Delete("/home/edi/EDI920701_3.txt");
            // The RTF \par turns into <br /> inside a single HTML paragraph.
            Assert.Contains("<p>Segue o arquivo de CT-e do dia.<br />Transportadora Exemplo</p>", (string)Banco.Coluna("SELECT texto FROM logemailenviado WHERE grupo = 21 AND titulo = 'CT-e do dia'")[0]);
            Assert.Equal("EDI920701_3.txt", Banco.Coluna("SELECT a.nomearquivo FROM logemailenviado_anexo a JOIN logemailenviado l ON l.sequencia = a.sequencia WHERE l.grupo = 21")[0]);
            // One log row is expected, with the file, e-mail and FTP statuses joined by spaces.
            Assert.Equal("2 1 1", Banco.Coluna("SELECT concat_ws(' ', situacaoarquivo, situacaoemail, situacaoftp) FROM ediautomatico_log WHERE grupo = 21")[0]);
        }

        [Fact]
        public void EntradaBaixaOsArquivosDoFTPComOsSeusNomes()
        {
            // The server address ends in /entrada21, so the import reads this subfolder of the FTP
            // user's home.
            Directory.CreateDirectory("/home/edi/entrada21");
            foreach (string arquivo in new[] { "pedidoA.txt", "pedidoB.txt" })
                File.WriteAllText("/home/edi/entrada21/" + arquivo, arquivo);
            Banco.Executar(@"INSERT INTO ediautomatico (grupo, empresa, sequencia, tipo, servidorftpdestinatario, usuarioftpdestinatario, senhaftpdestinatario)
                    VALUES (21, 21, 920702, 2, '127.0.0.1:2121/entrada21', 'edi', 'edi');
                INSERT INTO ediautomatico_log (grupo, empresa, sequencia, sequenciaprogramacao, sequencialog, dtprogramacao, situacaoarquivo) VALUES (21, 21, 920702, 1, 1, now() - interval '1 minute', 1)");

            new Repositorio.Services.MelbeLixAutomatico.MelbeLixAutomatico().ExecutarProcedimento();
            // The FTP folder is removed straight after the run, before the assertions, so a
            // failing assertion does not leave it behind.
            Directory.Delete("/home/edi/entrada21", true);

            Assert.Equal("pedidoB.txt", File.ReadAllText(Path.Combine(cPasta, "arquivos", "pedidoB.txt")));
            // All downloaded names are recorded in one log field, joined by ';'.
            Assert.Equal("pedidoA.txt;pedidoB.txt", Banco.Coluna("SELECT nomearquivo FROM ediautomatico_log WHERE grupo = 21")[0]);
        }

        [Fact]
        public void MacroSemValorNaoFicaNoEmail()
        {
            // The RTF has an empty body, so the text macro has nothing to fill in.
            var ediautomatico = new Repositorio.Entidades.Repositorios.ediautomatico { textoemail = @"{\rtf1\ansi }" };

            // The second argument of SubstituirMacros is null.
            string conteudo = new TemplateHTML(1, 1).SubstituirMacros(ediautomatico, null);

            // An empty paragraph is expected, with no raw {TextoEmail} macro left in the HTML.
            Assert.Contains("<p></p>", conteudo);
            Assert.DoesNotContain("{TextoEmail}", conteudo);
        }
    }
}
