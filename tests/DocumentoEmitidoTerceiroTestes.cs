/*
 * Tests import, cancellation and the UpDocs document query of DocumentoEmitidoTerceiro for group
 * and company 13. The tests use a minimal NF-e XML built around one fixed access key. The import
 * and cancel tests first delete that key from xmldocumentoeletronico. The query test replaces the
 * urlUpDocs parameter of service 33 and restores it afterwards.
 */
using System.Collections.Generic;
using Repositorio.Entidades.SolreZo.DocumentoEmitidoTerceiro;
using Xunit;

namespace Tests
{
    /// <summary>
    /// DocumentoEmitidoTerceiro.svc: XML de documentos emitidos por terceiros (importação e cancelamento) e a consulta na
    /// UpDocs (o substituto de stubs/Substitutos, neste processo).
    /// </summary>
    public class DocumentoEmitidoTerceiroTestes : TestesSubstitutos
    {
        private const string Chave = "52240344555666000181550010000013021000013020";
        /// <summary>
        /// Built once per test instance, with null as its first argument.
        /// </summary>
        private readonly Repositorio.Services.SolreZo.DocumentoEmitidoTerceiro servico = new Repositorio.Services.SolreZo.DocumentoEmitidoTerceiro(null, "SolreZo", "Testes");

        private static string Xml()
        {
            // Holds only a root element, the infNFe Id made of the NFe prefix plus the key, and
            // the emitter CNPJ.
            return "<nfeProc xmlns=\"http://www.portalfiscal.inf.br/nfe\" versao=\"4.00\"><NFe><infNFe Id=\"NFe" + Chave + "\" versao=\"4.00\"><emit><CNPJ>44555666000181</CNPJ></emit></infNFe></NFe></nfeProc>";
        }

        [Fact]
        public void ImportaGuardaOXmlDoDocumento()
        {
            Banco.Executar($"DELETE FROM xmldocumentoeletronico WHERE chaveacesso = '{Chave}'");

            servico.Importa(13, 13, 1301, Xml());

            // Emitter CNPJ and tipoinclusao are joined with "|" so one query checks both; an
            // import is expected to store inclusion type 14.
            Assert.Equal("44555666000181|14", Banco.Coluna($"SELECT cnpjcpfcodigoemissor || '|' || tipoinclusao FROM xmldocumentoeletronico WHERE chaveacesso = '{Chave}'")[0]);
        }

        [Fact]
        public void CancelaMarcaODocumentoImportado()
        {
            Banco.Executar($"DELETE FROM xmldocumentoeletronico WHERE chaveacesso = '{Chave}'");
            servico.Importa(13, 13, 1301, Xml());

            // The cancellation is matched by access key. zValDatetime becomes dtcancelamento,
            // which the check below compares to the minute.
            servico.Cancela(new DadosCancelamento { validateFiscalDocument = new ValidateFiscalDocument { accessKeyInfo = new List<AccessKeyInfo> { new AccessKeyInfo { accessKey = Chave, zValDatetime = "2024-03-06 08:15:00" } } } });

            Assert.Equal("2024-03-06 08:15|Documento cancelado via integração Updocs", Banco.Coluna($"SELECT to_char(dtcancelamento, 'YYYY-MM-DD HH24:MI') || '|' || motivocancelamento FROM xmldocumentoeletronico WHERE chaveacesso = '{Chave}'")[0]);
        }

        [Fact]
        public void ConsultaDocumentoPedeCadaDiaAUpDocs()
        {
            // Saves the previous value, an empty list when the parameter did not exist, for the
            // finally block.
            var anterior = Banco.Coluna("SELECT valorparametro FROM manutencao.gerenciamentoservico_parametro WHERE codigoservico = 33 AND nomeparametro = 'urlUpDocs'");
            // Sets token updocs13 for group/company 13 and adds a fresh urlUpDocs row pointing at
            // Url plus backend/api.
            Banco.Executar($@"DELETE FROM avacorpi_empresa_configuracao WHERE grupo = 13; INSERT INTO avacorpi_empresa_configuracao (grupo, empresa, tokenacessoupdocs) VALUES (13, 13, 'updocs13');
                DELETE FROM manutencao.gerenciamentoservico_parametro WHERE codigoservico = 33 AND nomeparametro = 'urlUpDocs';
                INSERT INTO manutencao.gerenciamentoservico_parametro (codigoservico, nomeparametro, descricaoparametro, formatoparametro, valorparametro, lista, visivel, agrupador, ordenacao, desabilitarautomaticamente, horasdesabilitarautomaticamente, dtinc)
                VALUES (33, 'urlUpDocs', 'Endereço da API da UpDocs.', 1, '{Url}backend/api', 2, 1, 'UpDocs', 0, 2, 0, now())");
            try
            {
                var retorno = servico.ConsultaDocumento(13, 13, null, "11222333000181", "2024-03-01", "2024-03-02");
                // A future day is refused, with a message that shows the date as dd/MM/yyyy.
                var futuro = servico.ConsultaDocumento(13, 13, null, "11222333000181", "2099-01-01", "2099-01-01");

                Assert.Equal("Realizado consulta de documento!", retorno.mensagem);
                Assert.True(futuro.erro);
                Assert.Equal("Data 01/01/2099 ainda não ocorreu.", futuro.mensagem);
            }
            finally
            {
                // Restores the parameter: it is deleted if it had not existed, otherwise set back
                // to the saved value.
                Banco.Executar(anterior.Count == 0 ? "DELETE FROM manutencao.gerenciamentoservico_parametro WHERE codigoservico = 33 AND nomeparametro = 'urlUpDocs'"
                    : $"UPDATE manutencao.gerenciamentoservico_parametro SET valorparametro = '{anterior[0]}' WHERE codigoservico = 33 AND nomeparametro = 'urlUpDocs'");
            }
        }
    }
}
