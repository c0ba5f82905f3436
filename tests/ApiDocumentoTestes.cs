/*
 * Tests the document API service against a live database, using group 13 for every row it touches.
 * The static constructor seeds, once per class, a branch and a CT-e conhecimento with one nota
 * fiscal and one cost. The Coleta helper recreates a coleta in a chosen situation before each
 * association test. Queries and associations run inside a Transacao, and the document query calls
 * the database functions directly rather than going through the license check. The private
 * ExecutaAssociacao is reached by reflection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Funcoes;
using Repositorio.Entidades.SolreZo.ApiDocumento;
using Repositorio.Entidades.SolreZo.ApiDocumento.AssociacaoColeta;
using Repositorio.Entidades.SolreZo.ApiDocumento.AssociacaoOcorrencia;
using Repositorio.Entidades.SolreZo.ApiDocumento.Cadastro;
using Xunit;

namespace Tests
{
    /// <summary>
    /// ApiDocumento (Documento.svc): a consulta de documentos e as associações de coleta e de ocorrência ficam atrás da
    /// licença (testadas atrás dela); os cadastros de fornecedor, motorista e veículo são recebidos direto.
    /// </summary>
    public class ApiDocumentoTestes
    {
        /// <summary>
        /// The two keys tie the seed rows to the lookups: ChaveCTe is stored in
        /// conhecimento.chaveacessocte and ChaveNFe in conhecimento_notafiscal.chaveacessonfe, and
        /// the query and occurrence tests search by them.
        /// </summary>
        private const string ChaveCTe = "52240311222333000181570010000013011000013010";
        private const string ChaveNFe = "52240344555666000181550010000013011000013015";
        /// <summary>
        /// The service is built with a null first argument and the "SolreZo"/"Testes" names; xUnit
        /// creates a new class instance, and so a new service, for each test.
        /// </summary>
        private readonly Repositorio.Services.SolreZo.ApiDocumento api = new Repositorio.Services.SolreZo.ApiDocumento(null, "SolreZo", "Testes");

        /// <summary>
        /// The deletes come first so a rerun does not duplicate rows. The branch insert uses ON
        /// CONFLICT DO NOTHING so an existing row is kept. All three child inserts repeat the same
        /// key (13, 13, 1301, 1, 0, 1, 1301), which is how the note and the cost attach to the
        /// conhecimento.
        /// </summary>
        static ApiDocumentoTestes()
        {
            Banco.Executar($@"DELETE FROM conhecimento WHERE grupo = 13; DELETE FROM conhecimento_notafiscal WHERE grupo = 13; DELETE FROM conhecimento_custo WHERE grupo = 13;
                INSERT INTO filial (grupo, empresa, codigo, cnpj) VALUES (13, 13, 1301, '11222333000181') ON CONFLICT DO NOTHING;
                INSERT INTO conhecimento (grupo, empresa, filial, unidade, diferenciadornumero, serie, numero, chaveacessocte, cnpjcpfcodigopagadorfrete, dtemissao)
                VALUES (13, 13, 1301, 1, 0, 1, 1301, '{ChaveCTe}', '44555666000181', '2024-03-05');
                INSERT INTO conhecimento_notafiscal (grupo, empresa, filial, unidade, diferenciadornumero, serie, numero, chaveacessonfe, numeronotafiscal, sequencianotafiscal, valormercadoria)
                VALUES (13, 13, 1301, 1, 0, 1, 1301, '{ChaveNFe}', 1301, '1', 2500.50);
                INSERT INTO conhecimento_custo (grupo, empresa, filial, unidade, diferenciadornumero, serie, numero, sequencia, tipocusto, descricao, valor)
                VALUES (13, 13, 1301, 1, 0, 1, 1301, 1, 3, 'Pedágio', 42.10)");
        }

        private static void Coleta(int pNumero, int pSituacao)
        {
            // Deleting before inserting resets the coleta to pSituacao on every run. The vehicle
            // TRZ1A13 is inserted only if it is absent.
            Banco.Executar($@"DELETE FROM coleta WHERE grupo = 13 AND numero = {pNumero};
                INSERT INTO coleta (grupo, empresa, filial, unidade, diferenciadornumero, serie, numero, situacao, semaforo, dtemissao)
                VALUES (13, 13, 1301, 1, 0, 1, {pNumero}, {pSituacao}, 1, '2024-03-05');
                INSERT INTO veiculo (placa) VALUES ('TRZ1A13') ON CONFLICT DO NOTHING");
        }

        [Fact]
        public void LicencaRecusaAConsultaDeDocumentos()
        {
            // This call passes through the license check, which fails with "client not found". The
            // test therefore pins the error flag, the message, and that no lote is returned.
            var retorno = api.ConsultaDocumentos(13, 13, new BuscarDocumentos { chaveacesso = new List<string> { ChaveCTe } });

            Assert.True(retorno.erro);
            Assert.Equal("Processo Abortado Validando Licença! Cliente não encontrado.", retorno.mensagem);
            Assert.Null(retorno.lote);
        }

        [Fact]
        public void ConsultaDocumentosPelaChaveTrazOCTeComAsNotasEOsCustos()
        {
            using (var transacao = new Transacao())
            {
                // Only the key list is given as a filter, with zeros and nulls elsewhere. Single()
                // requires exactly one matching document.
                var documento = new fnc_api_documentoFuncao(transacao.getContext()).Executar(13, 13, 0, 0, null, null, 0, new List<string> { ChaveCTe }).Single();
                // Items are looked up with fields from the returned document plus the seeded key
                // values (filial 1301, serie 1, numero 1301).
                var itens = new fnc_api_documento_itensFuncao(transacao.getContext()).Executar(13, 13, 1301, 1, 0, documento.cnpjcpfcodigo, documento.cnpjcpfcodigoemissor, documento.dtemissao, 1, 1301L, documento.tipodocumento);
                var custos = new fnc_api_documento_custosFuncao(transacao.getContext()).Executar(13, 13, 1301, 1, 0, 1, 1301L, documento.tipodocumento);

                // Several fields are joined into one string so a single assert checks them all.
                // InvariantCulture makes 2500.50 print with a dot on any machine.
                Assert.Equal("1301|11222333000181|44555666000181|2500.50|AUTORIZADO", $"{documento.numero}|{documento.cnpjcpfcodigoemissor}|{documento.cnpjcpfcodigo}|{documento.valortotalmercadoria.ToString(System.Globalization.CultureInfo.InvariantCulture)}|{documento.situacaodocumento}");
                Assert.Equal("NF 1301 (chave " + ChaveNFe + ")", itens.Single().descricao);
                Assert.Equal("Pedágio", custos.Single().descricao);
            }
        }

        [Fact]
        public void AssociacaoDeColetaComAcaoPassarAssociaEPassa()
        {
            Coleta(1302, 1);
            // The coleta key joins grupo-empresa-filial-unidade-diferenciadornumero-serie-numero
            // with dashes, in the same order as the Coleta insert, so "...-1302" finds the row
            // seeded above.
            var associacao = new JsonAssociacaoColeta { acao = 2, chavedocumentocoleta = "13-13-1301-1-0-1-1302", dataevento = DateTime.Now, veiculo = "TRZ1A13" };

            RetornoWSAssociacao retorno;
            using (var transacao = new Transacao())
            {
                // Validation and processing share one transaction. The result is only checked
                // after the using block ends.
                api.ValidarDadosAssociacaoVeiculo(transacao, associacao);
                retorno = api.ProcessarAssociacao(transacao, associacao);
            }

            Assert.True(retorno.integrou);
            // Action 2 leaves the coleta in situacao 4 with the vehicle recorded; the next test
            // shows situacao 4 is reported as PASSADO.
            Assert.Equal("4|TRZ1A13", Banco.Coluna("SELECT situacao || '|' || veiculo FROM coleta WHERE grupo = 13 AND numero = 1302")[0]);
        }

        [Fact]
        public void ColetaJaPassadaNaoPodeSerAssociada()
        {
            // The coleta is seeded already in situacao 4, so validation throws even for action 1.
            Coleta(1303, 4);

            using (var transacao = new Transacao())
            {
                var erro = Assert.Throws<Exception>(() => api.ValidarDadosAssociacaoVeiculo(transacao, new JsonAssociacaoColeta { acao = 1, chavedocumentocoleta = "13-13-1301-1-0-1-1303", dataevento = DateTime.Now, veiculo = "TRZ1A13" }));
                Assert.Equal("Coleta com a chave (13-13-1301-1-0-1-1303) está com a situação PASSADO.", erro.Message);
            }
        }

        [Fact]
        public void AssociacaoDeOcorrenciaRegistraNaNotaEAnexaOCanhoto()
        {
            // Earlier occurrences and type-103 files are removed so the later [0] reads return
            // this run's rows.
            Banco.Executar("DELETE FROM conhecimento_notafiscal_ocorrencia WHERE grupo = 13; DELETE FROM arquivobinario WHERE grupo = 13 AND tipoarquivo = 103");
            // The date is given as "05/03/2024 10:30"; the assert below expects it stored as
            // 2024-03-05 10:30:00. The file content is two bytes in base64.
            var ocorrencia = new JsonAssociarOcorrencia { chaveacessocte = ChaveCTe, chaveacessonfe = ChaveNFe, codigoocorrenciainterna = 1, dataocorrencia = "05/03/2024 10:30", nomearquivo = "canhoto1301.pdf", conteudoarquivo = Convert.ToBase64String(new byte[] { 13, 1 }) };

            List<RetornoWSAssociacao> retorno;
            using (var transacao = new Transacao())
            {
                // ExecutaAssociacao is a non-public instance method, invoked with the transaction
                // and a one-item list. The test expects a single result back.
                retorno = (List<RetornoWSAssociacao>)typeof(Repositorio.Services.SolreZo.ApiDocumento).GetMethod("ExecutaAssociacao", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(api, new object[] { transacao, new List<JsonAssociarOcorrencia> { ocorrencia } });
            }

            Assert.Equal("CT-e " + ChaveCTe + " e NF-e " + ChaveNFe + ": Ocorrência associada com sucesso.", retorno.Single().mensagem);
            Assert.Equal("2024-03-05 10:30:00", Banco.Coluna("SELECT to_char(dtocorrencia, 'YYYY-MM-DD HH24:MI:SS') FROM conhecimento_notafiscal_ocorrencia WHERE grupo = 13 AND ocorrencia = 1")[0]);
            // The stored file keeps its name and extension in separate columns; joining them with
            // a dot rebuilds canhoto1301.pdf.
            Assert.Equal("canhoto1301.pdf", Banco.Coluna("SELECT nomearquivo || '.' || extensao FROM arquivobinario WHERE grupo = 13 AND tipoarquivo = 103")[0]);
        }

        [Fact]
        public void ReceberCadastroFornecedorIncluiEConsulta()
        {
            Banco.Executar("DELETE FROM cadastro WHERE codigo = '77888999000105'");
            var fornecedor = new RetornoFornecedor { razaosocial = "Fornecedor Treze", endereco = new EnderecoFornecedor { uf = "GO", cidade = "Anápolis", numerocep = 75000000 } };

            var inclusao = api.ReceberCadastroFornecedor(new Fornecedor { acao = "I", cnpjcpf = "77888999000105", fornecedor = fornecedor });
            // Action "C" reads back the supplier that was just included. Besides the data sent,
            // the test expects tipocadastro "J".
            var consulta = api.ReceberCadastroFornecedor(new Fornecedor { acao = "C", cnpjcpf = "77888999000105" });

            Assert.False(inclusao.erro, inclusao.mensagem);
            Assert.Equal("Cadastro consultado.|Fornecedor Treze|Anápolis|75000000|J", $"{consulta.mensagem}|{consulta.fornecedor.razaosocial}|{consulta.fornecedor.endereco.cidade}|{consulta.fornecedor.endereco.numerocep}|{consulta.fornecedor.tipocadastro}");
        }

        [Fact]
        public void ReceberCadastroMotoristaGuardaAHabilitacao()
        {
            Banco.Executar("DELETE FROM cadastro WHERE codigo = '52998224725'; DELETE FROM cadastro_continua WHERE cnpjcpfcodigo = '52998224725'");
            var motorista = new RetornoMotorista { razaosocial = "Motorista Treze", habilitacao = new Habilitacao { numeroregistro = 13013013013, categoria = "E", datavencimento = new DateTime(2030, 1, 13) } };

            // The CPF is sent with punctuation; the assert below expects it stored as digits only,
            // with tipo 1 shown as 'F'.
            var retorno = api.ReceberCadastroMotorista(new Motorista { acao = "I", cnpjcpf = "529.982.247-25", motorista = motorista });

            Assert.False(retorno.erro, retorno.mensagem);
            Assert.Equal("52998224725|F|13013013013|E|2030-01-13", Banco.Coluna(@"SELECT c.codigo || '|' || CASE c.tipo WHEN 1 THEN 'F' END || '|' || h.numeroregistrocarteirahabilitacao || '|'
                || h.categoriacarteirahabilitacao || '|' || h.dtvencimentocarteirahabilitacao FROM cadastro c JOIN cadastro_continua h ON h.cnpjcpfcodigo = c.codigo WHERE c.codigo = '52998224725'")[0]);
        }

        [Fact]
        public void ReceberCadastroVeiculoRecusaAlterarVeiculoInexistente()
        {
            // Both plates are cleared so the inclusion starts fresh and the plate to be altered
            // surely does not exist.
            Banco.Executar("DELETE FROM veiculo WHERE placa IN ('TRZ1B13', 'TRZ1C13')");

            // The plate is sent in lower case with a hyphen and is expected back as TRZ1B13.
            var inclusao = api.ReceberCadastroVeiculo(new Veiculo { acao = "I", placa = "trz-1b13", veiculo = new RetornoVeiculo { anofabricacao = "2013", numerochassi = "9BWZZZ377VT004251", emplacamento = new Emplacamento { uf = "GO" } } });
            var alteracao = api.ReceberCadastroVeiculo(new Veiculo { acao = "A", placa = "TRZ1C13", veiculo = new RetornoVeiculo() });

            Assert.Equal("Veículo incluído.|TRZ1B13|2013|9BWZZZ377VT004251|GO", $"{inclusao.mensagem}|{inclusao.placa}|{inclusao.veiculo.anofabricacao}|{inclusao.veiculo.numerochassi}|{inclusao.veiculo.emplacamento.uf}");
            // Altering a missing vehicle returns an error result with a message instead of
            // throwing.
            Assert.True(alteracao.erro);
            Assert.Equal("Veículo TRZ1C13 não encontrado.", alteracao.mensagem);
        }
    }
}
