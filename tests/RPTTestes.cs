/*
 * Runs the report service's print and parameter-capture calls against a report file stored in the
 * database before each test. The constructor wipes the report tables and stores dados/empresas.rpt
 * as upload 100 of report 10. Solicitacao builds a one-report request with parameters grupo 2 and
 * emissor Fulano. Each test checks the generated bytes, the error for an unknown upload, the
 * stored parameters, or a ZPL label filled from a query.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Repositorio.Entidades.SolreZo.RPT;
using Xunit;

namespace Tests
{
    /// <summary>
    /// RPT.svc: impressão de relatórios (WebRPT.RPT.RPT) com o substituto do Crystal Reports.
    /// </summary>
    public class RPTTestes
    {
        public RPTTestes()
        {
            // The path is relative to the test assembly's base directory, so the file must be
            // copied to the output under dados.
            string arquivo = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "dados", "empresas.rpt");
            // BitConverter.ToString writes bytes as dash-separated hex pairs; removing the dashes
            // turns "0A-1F" into "0A1F". The SQL decode(..., 'hex') then rebuilds the original
            // bytes as bytea.
            string conteudo = BitConverter.ToString(File.ReadAllBytes(arquivo)).Replace("-", "");
            // Deletes run from relatorio_upload_parameter to relatorio_upload to relatorio, so
            // rows that point at others go first. Parameters point at uploads through
            // idrelatorioupload, and uploads at reports through idrelatorio.
            Banco.Executar($@"
                DELETE FROM relatorio_upload_parametro; DELETE FROM relatorio_upload; DELETE FROM relatorio;
                INSERT INTO relatorio (id, nomerelatorio) VALUES (10, 'Empresas.rpt');
                INSERT INTO relatorio_upload (id, idrelatorio, conteudoarquivo) VALUES (100, 10, decode('{conteudo}', 'hex'));");
        }

        /// <summary>
        /// The request always holds exactly one RPT, which lets tests call Single() on the result.
        /// pTipo selects pdf or csv.
        /// </summary>
        private static SolicitacaoImpressao Solicitacao(long pIdRelatorioUpload, tipoGeracao pTipo)
        {
            var solicitacao = new SolicitacaoImpressao();
            solicitacao.rpts.Add(new RPT
            {
                idRelatorioUpload = pIdRelatorioUpload,
                nomeArquivoPDF = "empresas.pdf",
                tipoArquivo = pTipo,
                parametros = new List<Parametro> { new Parametro { nome = "grupo", valor = "2" }, new Parametro { nome = "emissor", valor = "Fulano" } }
            });
            return solicitacao;
        }

        [Fact]
        public void ImprimirGeraOPdfComOsValoresDosParametros()
        {
            var retorno = new SolreZo.RPT().imprimir(Solicitacao(100, tipoGeracao.pdf));

            Assert.Equal(SituacaoProcessamento.processado, retorno.situacaoProcessamentoDocumentos);
            var documento = retorno.retornoImpressaoDocumento.Single();
            // ISO-8859-1 maps every byte to one character, so the binary PDF can be searched as
            // text for literal strings such as (grupo: 2).
            string pdf = Encoding.GetEncoding("iso-8859-1").GetString(documento.arquivoGerado);
            Assert.StartsWith("%PDF", pdf);
            Assert.Contains("(Relação de empresas)", pdf);
            Assert.Contains("(grupo: 2)", pdf);
            Assert.Contains("(emissor: Fulano)", pdf);
            // The returned query keeps its {?grupo} placeholder as written, even though the
            // parameter values appear in the PDF text.
            Assert.Equal("SELECT nome FROM empresa WHERE grupo = {?grupo}", documento.query);
        }

        [Fact]
        public void ImprimirEmCsvSeparaOsCamposPorLinha()
        {
            var retorno = new SolreZo.RPT().imprimir(Solicitacao(100, tipoGeracao.csv));

            // The CSV puts each text field of the report on its own line, joined by CRLF.
            // TrimStart removes a leading byte-order mark if the output has one.
            Assert.Equal("Relação de empresas\r\ngrupo: 2\r\nemissor: Fulano", Encoding.UTF8.GetString(retorno.retornoImpressaoDocumento.Single().arquivoGerado).TrimStart('\uFEFF'));
        }

        [Fact]
        public void ImprimirRelatorioInexistenteRetornaErro()
        {
            // Upload 999 has no row. The call reports error status and a message instead of
            // throwing.
            var retorno = new SolreZo.RPT().imprimir(Solicitacao(999, tipoGeracao.pdf));

            Assert.Equal(SituacaoProcessamento.erro, retorno.situacaoProcessamentoDocumentos);
            Assert.Equal("Relatório de IDUpload 999 não encontrado.", retorno.mensagemResposta);
        }

        [Fact]
        public void GravaParametrosGuardaOsParametrosLidosDoRelatorio()
        {
            // Takes the report id and the upload id as strings, matching the rows the constructor
            // inserted.
            new SolreZo.RPT().gravaParametros("10", "100");

            // concat_ws skips NULL arguments, so coalesce keeps the default-value field in place
            // as an empty string. Ordering by sequencia puts grupo before emissor.
            Assert.Equal(new object[] { "grupo|0|1|2|3|1", "emissor|4||" },
                Banco.Coluna("SELECT concat_ws('|', nomeparametro, tipoparametro, opcoes, coalesce(valordefault, '')) FROM relatorio_upload_parametro WHERE idrelatorioupload = 100 ORDER BY sequencia"));
        }

        [Fact]
        public void EtiquetaZplPreencheAConsultaComOsParametrosComoValores()
        {
            // The stored query puts the emissor placeholder inside quotes, and the value passed
            // contains an apostrophe. The expected label shows the row is still found. The {?QUERY
            // ...} fields are filled from the selected columns: nome, then codigo 1.
            Banco.Executar(@"
                DELETE FROM empresa WHERE grupo = 1110; INSERT INTO empresa (grupo, codigo, nome) VALUES (1110, 1, 'TRANSPORTES D''ÁVILA');
                INSERT INTO relatorio (id, nomerelatorio, tipoarquivoimpressao) VALUES (11, 'Etiqueta.zpl', 2);
                INSERT INTO relatorio_upload (id, idrelatorio, conteudoarquivo, query) VALUES (110, 11, convert_to('^XA^FD{?QUERY nome} {?QUERY codigo}^FS^XZ', 'UTF8'),
                    'SELECT nome, codigo FROM empresa WHERE grupo = {? PARAM grupo} AND nome = ''{? PARAM emissor}''');");
            var solicitacao = Solicitacao(110, tipoGeracao.pdf);
            solicitacao.rpts[0].parametros = new List<Parametro> { new Parametro { nome = "grupo", valor = "1110" }, new Parametro { nome = "emissor", valor = "TRANSPORTES D'ÁVILA" } };

            var retorno = new SolreZo.RPT().imprimir(solicitacao);

            Assert.Equal(SituacaoProcessamento.processado, retorno.situacaoProcessamentoDocumentos);
            // Although tipoGeracao.pdf is requested, the expected bytes are the filled ZPL text of
            // report 11.
            Assert.Equal("^XA^FDTRANSPORTES D'ÁVILA 1^FS^XZ", Encoding.UTF8.GetString(retorno.retornoImpressaoDocumento.Single().arquivoGerado));
        }
    }
}
