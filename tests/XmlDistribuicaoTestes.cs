/*
 * Drives the XML distribution routines of service 8 against seeded rows for group 20. The base
 * constructor first creates any missing service-8 parameters through the lambda and records their
 * values. This constructor then seeds a branch, a CT-e, its lot document and stored XML, and sets
 * the folder parameters, which base.Dispose puts back. Each test adds a queue row with Fila and
 * runs one routine through Executar, which uses a fresh CopiaXmlDistribuicao, transaction and log.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Repositorio.DAL.Contexto;
using Repositorio.Services.Maintenance;
using Repositorio.Services.PelvivioXmlDistribuicao;
using Xunit;
using static Tests.Banco;

namespace Tests
{
    /// <summary>
    /// Serviço de distribuição de XML (serviço 8): o XML do CT-e copiado para a pasta e enviado compactado ao FTP de
    /// stubs/Servidores (usuário edi, /home/edi), o PDF gerado pelo WebRPT (o substituto deste processo) e a fila de
    /// download do SAC.
    /// </summary>
    public class XmlDistribuicaoTestes : TestesServicosWindows, IDisposable
    {
        /// <summary>
        /// The key embeds the branch CNPJ 20920600000100, model 57 and number 920601, the same
        /// values the constructor inserts into the filial and conhecimento rows.
        /// </summary>
        private const string Chave = "35260120920600000100570010009206011920601014";
        /// <summary>
        /// A folder unique to each test instance, named with the first 8 hex digits of a new GUID;
        /// Dispose deletes it with its contents.
        /// </summary>
        private readonly string cPasta = Path.Combine(Path.GetTempPath(), "xmldistribuicao-" + Guid.NewGuid().ToString("N").Substring(0, 8));

        public XmlDistribuicaoTestes()
            : base(() => new Pelvivio_XMLDISTRIBUICAOService("Pelvivio_XMLDistribuicaoService", "XmlDistribuicaoTestes"), 8)
        {
            // The 920600–920699 range and the group 20 rows are deleted first, so a run after an
            // earlier failed one starts from the same state. The remetente CNPJ 11222333000181 in
            // the stored XML is the folder name the tests expect later.
            Banco.Executar($@"DELETE FROM filaxmldistribuicao WHERE sequencia BETWEEN 920600 AND 920699; DELETE FROM sac_solicitacaodownloaddocumento WHERE id BETWEEN 920600 AND 920699;
                DELETE FROM conhecimento WHERE grupo = 20 AND empresa = 20; DELETE FROM filial WHERE grupo = 20 AND empresa = 20; DELETE FROM unidade_parametro WHERE grupo = 20 AND empresa = 20;
                DELETE FROM documentoeletronicolote_documento WHERE grupo = 20; DELETE FROM xmldocumentoeletronicolote_documento WHERE grupo = 20;
                INSERT INTO filial (grupo, empresa, codigo, cnpj) VALUES (20, 20, 2001, '20920600000100');
                INSERT INTO conhecimento (grupo, empresa, filial, unidade, diferenciadornumero, serie, numero, remetente, destinatario, chaveacessocte, codigousuario)
                VALUES (20, 20, 2001, 1, 0, 1, 920601, '11222333000181', '44555666000199', '{Chave}', 1);
                INSERT INTO documentoeletronicolote_documento (grupo, empresa, uf, tipodocumento, numerolote, sequencia, chaveacesso) VALUES (20, 20, 'SP', 6, 920601, 1, '{Chave}');
                INSERT INTO xmldocumentoeletronicolote_documento (grupo, empresa, uf, tipodocumento, numerolote, sequencia, xmldocumento)
                VALUES (20, 20, 'SP', 6, 920601, 1, '<cteProc xmlns=""http://www.portalfiscal.inf.br/cte""><CTe><infCte Id=""CTe{Chave}""><rem><CNPJ>11222333000181</CNPJ></rem></infCte></CTe></cteProc>')");
            // These run after the base constructor captured the original values, so base.Dispose
            // restores them.
            Parametro(8, "XMLDistribuicao_Caminho", cPasta);
            Parametro(8, "XMLDistribuicao_PastaPorEmitente", "false");
            Parametro(8, "XMLDistribuicao_PastaPorDocumento", "true");
            Parametro(8, "XMLDistribuicao_PastaPorCliente", "true");
            Parametro(8, "TempoCompactacaoArquivo", "0");
        }

        /// <summary>
        /// The class lists IDisposable again, so the interface call reaches this method instead of
        /// the hidden base one. It calls base.Dispose itself, so the parameters are restored before
        /// the folder is removed.
        /// </summary>
        public new void Dispose()
        {
            base.Dispose();
            if (Directory.Exists(cPasta))
                Directory.Delete(cPasta, true);
        }

        [Fact]
        public void XmlDoCTeECopiadoParaAPastaDoRemetenteEEnviadoAoFTP()
        {
            Parametro(8, "FTP_Enviar", "true");
            Parametro(8, "FTP_Endereco", "127.0.0.1:2121");
            Parametro(8, "FTP_Usuario", "edi");
            Parametro(8, "FTP_Senha", "edi");
            Parametro(8, "FTP_TipoEnvio", "1");
            Fila(920601, "situacao, situacaoenviodiretorio, situacaoenvioftp, situacaopdf", "1, 1, 1, 4");
            // One second is subtracted so that a zip written within the same second still passes
            // the LastWriteTime >= filter.
            var inicio = DateTime.Now.AddSeconds(-1);

            Executar(x => x.ExecutarProcedimentoXMLDistribuicao);

            // The expected path is the document-type folder followed by the remetente CNPJ, with
            // no emitter folder, as the three folder parameters set in the constructor call for.
            Assert.Contains("Id=\"CTe" + Chave + "\"", File.ReadAllText(Path.Combine(cPasta, "CTe", "11222333000181", Chave + "-cte.xml")));
            // Single fails if no recent zip, or more than one, holds this CT-e. The zip is deleted
            // so that a later run doesn't count it too.
            var zip = new DirectoryInfo("/home/edi").GetFiles("*_XmlCompactado.zip").Where(x => x.LastWriteTime >= inicio)
                .Single(x => ZipFile.OpenRead(x.FullName).Entries.Any(e => e.Name == Chave + "-cte.xml"));
            zip.Delete();
            Assert.Equal("2 2 2", Banco.Coluna("SELECT concat_ws(' ', situacao, situacaoenviodiretorio, situacaoenvioftp) FROM filaxmldistribuicao WHERE sequencia = 920601")[0]);
        }

        [Fact]
        public void SemPastaDeDestinoOItemFicaComErro()
        {
            // An empty path overrides the constructor's folder for this test only.
            Parametro(8, "XMLDistribuicao_Caminho", "");
            Fila(920602, "situacao, situacaoenviodiretorio, situacaoenvioftp, situacaopdf", "1, 1, 4, 4");

            Executar(x => x.ExecutarProcedimentoXMLDistribuicao);

            Assert.Equal(3, Banco.Coluna("SELECT situacao FROM filaxmldistribuicao WHERE sequencia = 920602")[0]);
            Assert.EndsWith("Diretório envio não definido.", (string)Banco.Coluna("SELECT mensagemretorno FROM filaxmldistribuicao WHERE sequencia = 920602")[0]);
        }

        [Fact]
        public void PdfDoCTeGeradoPeloLeiauteDaUnidadeFicaNaPasta()
        {
            // The unit parameter names dacte.rpt as the layout for document type 6, and
            // DrateVioCaminhoSistema points at the dados folder of the test output.
            Banco.Executar("INSERT INTO unidade_parametro (grupo, empresa, filial, unidade, tipodocumento, layoutdocumento) VALUES (20, 20, 2001, 1, 6, 'dacte.rpt')");
            Parametro(8, "PDF_Caminho", Path.Combine(cPasta, "pdf"));
            Parametro(8, "DrateVioCaminhoSistema", AppDomain.CurrentDomain.BaseDirectory + "dados");
            Fila(920603, "situacao, situacaoenviodiretorio, situacaoenvioftp, situacaopdf", "4, 4, 4, 1");

            Executar(x => x.ExecutarProcedimentoCopiaPDF);

            Assert.StartsWith("%PDF", File.ReadAllText(Path.Combine(cPasta, "pdf", "CTe", "11222333000181", Chave + ".pdf")));
            Assert.Equal(2, Banco.Coluna("SELECT situacaopdf FROM filaxmldistribuicao WHERE sequencia = 920603")[0]);
        }

        [Fact]
        public void FilaDoSACRecebeOXmlDoDocumento()
        {
            Banco.Executar($@"INSERT INTO sac_solicitacaodownloaddocumento (id, idsolicitacao, situacaoxml, tipodocumento, grupo, empresa, filial, unidade, diferenciadornumero, serie, numero, chaveacesso)
                VALUES (920604, 920604, 1, 6, 20, 20, 2001, 1, 0, 1, 920601, '{Chave}')");

            using (var transacao = new Transacao())
            {
                // The request is loaded on the same transaction that ProcessarSAC then receives.
                var lista = new Repositorio.DAL.Repositorios.sac_solicitacaodownloaddocumentoRepositorio(transacao.getContext()).Get(x => x.id == 920604).ToList();
                Copia().ProcessarSAC("XML", lista, transacao, Log(transacao));
            }

            Assert.Equal(Chave + "-cte.xml", Banco.Coluna("SELECT nomearquivoxml FROM sac_solicitacaodownloaddocumento WHERE id = 920604 AND situacaoxml = 3")[0]);
        }

        private static void Fila(long pSequencia, string pColunas, string pValores)
        {
            // pColunas and pValores are appended to fixed column and value lists, so they must
            // match in count and order. The fixed values match the seeded CT-e.
            Banco.Executar($@"INSERT INTO filaxmldistribuicao (sequencia, tipo, tipodocumento, grupo, empresa, filial, unidade, diferenciadornumero, serie, numero, chaveacesso, {pColunas})
                VALUES ({pSequencia}, 1, 6, 20, 20, 2001, 1, 0, 1, 920601, '{Chave}', {pValores})");
        }

        private static CopiaXmlDistribuicao Copia()
        {
            // Each call builds a new instance with its own parameter object, so nothing is carried
            // from one call to the next.
            return new CopiaXmlDistribuicao { ParametroSistema = new Pelvivio_XMLDISTRIBUICAOService("Pelvivio_XMLDistribuicaoService", "XmlDistribuicaoTestes") };
        }

        private static LogIncluir Log(Transacao pTransacao)
        {
            return new LogIncluir(Enums.enuCodigoServico.Pelvivio_XMLDISTRIBUICAOService, "Pelvivio_XMLDistribuicaoService", "XmlDistribuicaoTestes", pTransacao.getContext());
        }

        /// <summary>
        /// Um turno da rotina, com os parâmetros do serviço como estão no banco.
        /// </summary>
        private static void Executar(Func<CopiaXmlDistribuicao, Action<Transacao, LogIncluir>> pRotina)
        {
            using (var transacao = new Transacao())
            {
                // pRotina picks a method of the new instance as an Action, which is then invoked
                // with the transaction and a log bound to it. The transaction is disposed when the
                // turn ends.
                pRotina(Copia())(transacao, Log(transacao));
            }
        }
    }
}
