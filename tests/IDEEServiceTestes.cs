/*
 * Drives ConsultarImportarDocumento turns against the database and a local HTTP host. The static
 * constructor starts that host and the IntegracaoEvneRa endpoint once. Each instance snapshots the
 * service-5 parameters, rewrites their URLs, clears group-19 data and inserts branch 19/1/1;
 * Dispose clears again and writes the snapshot back. Tests seed rows, set parameters through
 * Parametro, run one or more turns through Executar until a database condition holds, then count
 * rows with Contar.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.ServiceModel.Web;
using System.Xml.Linq;
using Repositorio.Services.BrabeVio;
using Substitutos.Fiscal;
using Xunit;

namespace Tests
{
    /// <summary>
    /// IDEEService (ConsultarImportarDocumento): cada thread importa ou envia pelos substitutos (stubs/Substitutos, neste
    /// processo); os endereços dos parâmetros do serviço 5 apontam para eles e voltam ao valor que tinham no fim.
    /// </summary>
    public class IDEEServiceTestes : IDisposable
    {
        /// <summary>
        /// Base URL of the in-process host; service parameters and integration URLs are pointed
        /// here.
        /// </summary>
        private const string Substitutos = "http://127.0.0.1:8192/";
        /// <summary>
        /// Base where the static constructor opens IntegracaoEvneRa. Limpar uses it to find the
        /// urlwsimpressao the EvneRa test sets.
        /// </summary>
        private const string API = "http://127.0.0.1:8190/SolreZo/";
        /// <summary>
        /// Branch CNPJ derived from a fixed base; it is reused for the filial row, document keys
        /// and emitter columns.
        /// </summary>
        private static readonly string CnpjFilial = DocumentoFiscal.Cnpj("190000010001");
        private readonly List<string> parametros;

        /// <summary>
        /// Runs once for the class, so every test instance shares the same listener and host.
        /// </summary>
        static IDEEServiceTestes()
        {
            global::Substitutos.Program.Iniciar(Substitutos);
            new WebServiceHost(typeof(SolreZo.IntegracaoEvneRa), new Uri(API + "IntegracaoEvneRa.svc")).Open();
        }

        public IDEEServiceTestes()
        {
            new Repositorio.Services.Maintenance.IDEEService("IDEEServiceTestes", "IDEEServiceTestes");
            // chr(1) joins name and value into one column. coalesce turns a null value into empty
            // text, so Split in Dispose always yields two parts, and a null value is written back
            // as an empty string.
            parametros = Banco.Coluna("SELECT nomeparametro || chr(1) || coalesce(valorparametro, '') FROM manutencao.gerenciamentoservico_parametro WHERE codigoservico = 5")
                .Cast<string>().ToList();
            Banco.Executar("UPDATE manutencao.gerenciamentoservico_parametro SET valorparametro = replace(valorparametro, 'http://127.0.0.1:8091/', '" + Substitutos + "') WHERE codigoservico = 5");
            // Clearing before the insert keeps rows from an aborted earlier run from colliding
            // with the branch row.
            Limpar();
            Banco.Executar($"INSERT INTO filial (grupo, empresa, codigo, cnpj, ativoinativo, uf) VALUES (19, 1, 1, '{CnpjFilial}', 1, 'SP')");
        }

        /// <summary>
        /// xUnit calls this after each test. It writes back every parameter present in the
        /// snapshot, including ones a test changed with Parametro.
        /// </summary>
        public void Dispose()
        {
            Limpar();
            foreach (var parametro in parametros.Select(x => x.Split('\u0001')))
            {
                Parametro(parametro[0], parametro[1]);
            }
        }

        /// <summary>
        /// Removes group-19 rows, the 919000–919999 ids, the test plate and driver, and empties
        /// several integration tables entirely. The final UPDATE resets urlwsimpressao only on rows
        /// that hold API.
        /// </summary>
        private static void Limpar()
        {
            Banco.Executar(@"
                DELETE FROM filial WHERE grupo = 19; DELETE FROM integracaoxmlemitidoterceiro_xml WHERE grupo = 19;
                DELETE FROM integracaoxmlemitidoterceiro_documento WHERE grupo = 19; DELETE FROM integracaoxmlemitidoterceiro_log WHERE grupo = 19;
                DELETE FROM xmldocumentoeletronico WHERE grupo = 19; DELETE FROM conhecimento WHERE grupo = 19; DELETE FROM notafiscalsaida WHERE grupo = 19;
                DELETE FROM conhecimento_documentoanterior WHERE grupo = 19; DELETE FROM xmlintegracaovblog; DELETE FROM integracaovblog_retorno;
                DELETE FROM integracaocyvelor_retorno; DELETE FROM integracaocyvelor; DELETE FROM coleta_notafiscal WHERE grupo = 19; DELETE FROM coleta WHERE grupo = 19;
                DELETE FROM integracaomotoristamedsegsenior; DELETE FROM cadastro WHERE codigo = '19019019019'; DELETE FROM xmlcancelamentorecebido;
                DELETE FROM integracaoevnera_motorista_cliente_fornecedor WHERE id BETWEEN 919000 AND 919999; DELETE FROM integracaoevnera_veiculo WHERE id BETWEEN 919000 AND 919999;
                DELETE FROM integracaoevnera_coleta WHERE id BETWEEN 919000 AND 919999; DELETE FROM integracaoevnera_programacaoembarque WHERE id BETWEEN 919000 AND 919999;
                DELETE FROM integracaoevnera_programacaoembarque_cte WHERE idintegracao BETWEEN 919000 AND 919999; DELETE FROM cadastro WHERE numero BETWEEN 919000 AND 919999;
                DELETE FROM veiculo WHERE placa = 'IDE1A19'; UPDATE aboutjetclass SET urlwsimpressao = 'http://127.0.0.1:8080/SolreZo/' WHERE urlwsimpressao = '" + API + "';");
        }

        private static void Parametro(string pNome, string pValor)
        {
            Banco.Parametro(5, pNome, pValor);
        }

        /// <summary>
        /// Um turno do serviço: inicia as threads e espera o resultado; depois as para.
        /// </summary>
        private static void Executar(Func<bool> pConcluido)
        {
            // A fresh service object per turn, so calling Executar twice in one test runs two
            // separate turns.
            var servico = new ConsultarImportarDocumento();
            try
            {
                servico.ExecutarProcedimento();
                Banco.Aguardar(pConcluido);
            }
            finally
            {
                // In finally, so the threads are stopped even when the wait throws, and the next
                // turn or test starts without them.
                servico.bNonStop = false;
                servico.RemoveThreadLista(null);
            }
        }

        private static long Contar(string pSql)
        {
            // count(*) returns bigint, which boxes as long, hence the cast. pSql is everything
            // after FROM, including its WHERE.
            return (long)Banco.Coluna("SELECT count(*) FROM " + pSql).Single();
        }

        private static void IntegracaoUnidocs(string pSenha)
        {
            // Integration 1901 of type 1, with the given password and a document row of the same
            // tipodocumento 6 that XmlPendente stores for CT-e rows. An empty password is how
            // SenhaRecusadaPelaUnidocsFicaNoLog gets a refused session.
            Banco.Executar($@"INSERT INTO integracaoxmlemitidoterceiro_xml (id, grupo, empresa, filial, senha, tipointegracao, ativo, importarxml, ambienteemissao, somentedocumentonaoconsultadohbsis, consultardataespecifica)
                VALUES (1901, 19, 1, 1, '{pSenha}', 1, 1, 1, 1, 2, 2);
                INSERT INTO integracaoxmlemitidoterceiro_documento (id, tipodocumento, grupo, empresa, filial, unidade, usuarioemissor) VALUES (1901, 6, 19, 1, 1, 1, 5);");
        }

        /// <summary>
        /// Um CT-e emitido pela filial, já em xmldocumentoeletronico à espera de gerar o conhecimento.
        /// </summary>
        private static string XmlPendente(int pNumero, string pIdXml)
        {
            // Key built from today, the branch CNPJ, model 57, series 1 and pNumero.
            string chave = DocumentoFiscal.Chave(DateTime.Today, CnpjFilial, 57, 1, pNumero);
            // Replaces the Id attribute "CTe"+chave with pIdXml. With null the Id stays equal to
            // the key; any other value makes the two disagree.
            string xml = DocumentoFiscal.CTe(chave, DateTime.Today, CnpjFilial, CnpjFilial, chave).Replace("CTe" + chave, pIdXml ?? "CTe" + chave);
            // Rows start with geradodocumentoidee 2. The tests expect 1 after a processed import
            // and 2 still after a failed one.
            Banco.Executar($@"INSERT INTO integracaoxmlemitidoterceiro_documento (id, tipodocumento, grupo, empresa, filial, unidade, usuarioemissor) VALUES (1901, 6, 19, 1, 1, 1, 5);
                INSERT INTO xmldocumentoeletronico (grupo, empresa, filial, sequencia, tipodocumento, chaveacesso, cnpjcpfcodigoemissor, conteudoxml, geradodocumentoidee, emissaoterceiro, dtinc, dtalt)
                VALUES (19, 1, 1, {pNumero}, 6, '{chave}', '{CnpjFilial}', '{xml}', 2, 1, now(), now());");
            // Returned so tests can find the log and conhecimento rows by access key.
            return chave;
        }

        [Fact]
        public void CTeBaixadoDaUnidocsEImportadoComoConhecimento()
        {
            IntegracaoUnidocs("senha-unidocs");
            // The number is today's two-digit year, month and day concatenated and parsed as an
            // int. The test expects the downloaded CT-e under that number.
            string chave = DocumentoFiscal.Chave(DateTime.Today, CnpjFilial, 57, 1, int.Parse(DateTime.Today.ToString("yyMMdd")));

            // Two turns: the first waits for the XML to arrive, the second for the conhecimento to
            // be generated from it.
            Executar(() => Contar($"xmldocumentoeletronico WHERE chaveacesso = '{chave}'") == 1);
            Executar(() => Contar($"conhecimento WHERE chaveacessocte = '{chave}'") == 1);

            Assert.Equal(1, Contar($"xmldocumentoeletronico WHERE chaveacesso = '{chave}' AND emissaoterceiro = 1 AND geradodocumentoidee = 1"));
            Assert.Equal(1, Contar($"conhecimento WHERE grupo = 19 AND filial = 1 AND unidade = 1 AND serie = 1 AND numero = {DateTime.Today:yyMMdd} AND tipoinclusao = 3 AND chaveacessocte = '{chave}'"));
            // The NF-e key is expected from a CNPJ derived from "embarcador " plus the branch
            // CNPJ, model 55, stored as tipodocumento 12.
            string chaveNFe = DocumentoFiscal.Chave(DateTime.Today, DocumentoFiscal.CnpjDe("embarcador " + CnpjFilial), 55, 1, int.Parse(DateTime.Today.ToString("yyMMdd")));
            Assert.Equal(1, Contar($"xmldocumentoeletronico WHERE grupo = 19 AND tipodocumento = 12 AND chaveacesso = '{chaveNFe}'"));
        }

        [Fact]
        public void SenhaRecusadaPelaUnidocsFicaNoLog()
        {
            IntegracaoUnidocs("");
            // Limpar does not clear manutencao.logservico, so only log rows beyond this baseline
            // count as produced by this turn.
            long antes = Contar("manutencao.logservico WHERE codigoservico = 5 AND tipolog = 2 AND rotina LIKE '%.BuscarIDSessao'");

            Executar(() => Contar("manutencao.logservico WHERE codigoservico = 5 AND tipolog = 2 AND rotina LIKE '%.BuscarIDSessao'") > antes);

            // Reads the newest BuscarIDSessao log row by sequencia; its message must contain
            // "Erro: 20".
            Assert.Contains("Erro: 20", (string)Banco.Coluna("SELECT mensagem FROM manutencao.logservico WHERE codigoservico = 5 AND rotina LIKE '%.BuscarIDSessao' ORDER BY sequencia DESC LIMIT 1").Single());
            Assert.Equal(0, Contar("xmldocumentoeletronico WHERE grupo = 19"));
        }

        [Fact]
        public void CTeJaImportadoNaoGeraOutroConhecimento()
        {
            string chave = XmlPendente(501, null);
            // A conhecimento with the same key already exists. The turn must log "já importado",
            // leave one conhecimento and still mark the XML as generated.
            Banco.Executar($"INSERT INTO conhecimento (grupo, empresa, filial, unidade, diferenciadornumero, serie, numero, chaveacessocte, tipoinclusao) VALUES (19, 1, 1, 1, 0, 1, 77, '{chave}', 3)");

            Executar(() => Contar($"integracaoxmlemitidoterceiro_log WHERE chaveacesso = '{chave}'") == 1);

            Assert.Contains("já importado", (string)Banco.Coluna($"SELECT mensagem FROM integracaoxmlemitidoterceiro_log WHERE chaveacesso = '{chave}'").Single());
            Assert.Equal(1, Contar($"conhecimento WHERE chaveacessocte = '{chave}'"));
            Assert.Equal(1, Contar($"xmldocumentoeletronico WHERE chaveacesso = '{chave}' AND geradodocumentoidee = 1"));
        }

        [Fact]
        public void XmlQueNaoValidaNaoGeraConhecimento()
        {
            // An Id that does not match the key; the expected result is a "não confere" log, no
            // conhecimento and one counted attempt.
            string chave = XmlPendente(502, "CTe00000000000000000000000000000000000000000000");

            Executar(() => Contar($"integracaoxmlemitidoterceiro_log WHERE chaveacesso = '{chave}'") == 1);

            Assert.Contains("não confere", (string)Banco.Coluna($"SELECT mensagem FROM integracaoxmlemitidoterceiro_log WHERE chaveacesso = '{chave}'").Single());
            Assert.Equal(0, Contar($"conhecimento WHERE chaveacessocte = '{chave}'"));
            Assert.Equal(1, Contar($"xmldocumentoeletronico WHERE chaveacesso = '{chave}' AND quantidadetentativaimportacao = 1 AND geradodocumentoidee = 2"));
        }

        [Fact]
        public void CTeEMDFeDoMultiCTeImportados()
        {
            // The token is both the password and, through CnpjDe, the source of the emitter CNPJ
            // the tests look for.
            string token = "0123456789abcdef0123456789abcdef";
            Banco.Executar($@"INSERT INTO integracaoxmlemitidoterceiro_xml (id, grupo, empresa, filial, senha, tipointegracao, ativo, importarxml, ambienteemissao, urlwebserviceproducao, consultardataespecifica)
                VALUES (1902, 19, 1, 1, '{token}', 2, 1, 3, 1, '{Substitutos}MultiCTe/CTe.svc/definitions?singlewsdl', 2)");
            string emitente = DocumentoFiscal.CnpjDe(token);

            // Expects exactly two documents from that emitter: a model-57 key stored as
            // tipodocumento 6 and a model-58 key stored as 142, both series 2 numbered by today's
            // yyMMdd.
            Executar(() => Contar($"xmldocumentoeletronico WHERE grupo = 19 AND cnpjcpfcodigoemissor = '{emitente}'") == 2);

            Assert.Equal(1, Contar($"xmldocumentoeletronico WHERE chaveacesso = '{DocumentoFiscal.Chave(DateTime.Today, emitente, 57, 2, int.Parse(DateTime.Today.ToString("yyMMdd")))}' AND tipodocumento = 6"));
            Assert.Equal(1, Contar($"xmldocumentoeletronico WHERE chaveacesso = '{DocumentoFiscal.Chave(DateTime.Today, emitente, 58, 2, int.Parse(DateTime.Today.ToString("yyMMdd")))}' AND tipodocumento = 142"));
        }

        [Fact]
        public void TokenRecusadoPeloMultiCTeFicaNoLog()
        {
            // Type-2 integration with a token the host refuses, asked to query a specific day
            // three days back.
            Banco.Executar($@"INSERT INTO integracaoxmlemitidoterceiro_xml (id, grupo, empresa, filial, senha, tipointegracao, ativo, importarxml, ambienteemissao, urlwebserviceproducao, consultardataespecifica, dtdataespecifica)
                VALUES (1903, 19, 1, 1, 'token-invalido', 2, 1, 3, 1, '{Substitutos}MultiCTe/CTe.svc', 1, current_date - 3)");
            // Baseline of AcessoWebService log rows, for the same reason as in the Unidocs
            // password test.
            long antes = Contar("manutencao.logservico WHERE codigoservico = 5 AND rotina LIKE '%ImportarXML%.AcessoWebService'");

            // o CT-e e depois o MDF-e: com o log do MDF-e, o turno do CT-e já acabou
            Executar(() => Contar("manutencao.logservico WHERE codigoservico = 5 AND rotina LIKE '%ImportarXML%.AcessoWebService'") > antes + 1);

            // A refused token must import nothing into group 19.
            Assert.Equal(0, Contar("xmldocumentoeletronico WHERE grupo = 19"));
            // o dia recusado não foi importado: a data específica não avança
            Assert.Equal(1, Contar("integracaoxmlemitidoterceiro_xml WHERE id = 1903 AND consultardataespecifica = 1 AND dtdataespecifica = current_date - 3"));
        }

        [Fact]
        public void VBLOGCTeImportadosCanceladoENossoCTeEnviado()
        {
            // conta is the VBLOG user. contratante is derived from it and issues the published key
            // (number 1) and the cancelled key (number 2), both series 3. nosso is the branch's
            // own CT-e number 900.
            string conta = DocumentoFiscal.Cnpj("190000020001");
            string contratante = DocumentoFiscal.CnpjDe("contratante " + conta);
            string publicado = DocumentoFiscal.Chave(DateTime.Today, contratante, 57, 3, 1);
            string cancelado = DocumentoFiscal.Chave(DateTime.Today, contratante, 57, 3, 2);
            string nosso = DocumentoFiscal.Chave(DateTime.Today, CnpjFilial, 57, 1, 900);
            XNamespace cte = "http://www.portalfiscal.inf.br/cte";
            var xml = XElement.Parse(DocumentoFiscal.CTe(nosso, DateTime.Today, contratante, conta, DocumentoFiscal.Chave(DateTime.Today, conta, 55, 1, 1)));
            // Adds a docAnt pointing at the published key. Single throws if the generated CT-e
            // lacks exactly one infCTeNorm.
            xml.Descendants(cte + "infCTeNorm").Single().Add(new XElement(cte + "docAnt", new XElement(cte + "idDocAntEle", new XElement(cte + "chCTe", publicado))));
            // Our CT-e is stored already generated, with conhecimento 900 and a
            // conhecimento_documentoanterior row linking the published key.
            Banco.Executar($@"
                INSERT INTO xmldocumentoeletronico (grupo, empresa, filial, sequencia, tipodocumento, chaveacesso, cnpjcpfcodigoemissor, conteudoxml, geradodocumentoidee, emissaoterceiro, dtinc, dtalt)
                VALUES (19, 1, 1, 900, 6, '{nosso}', '{CnpjFilial}', '{xml.ToString(SaveOptions.DisableFormatting)}', 1, 1, now(), now());
                INSERT INTO conhecimento (grupo, empresa, filial, unidade, diferenciadornumero, serie, numero, chaveacessocte) VALUES (19, 1, 1, 1, 0, 1, 900, '{nosso}');
                INSERT INTO conhecimento_documentoanterior (sequencia, grupo, empresa, filial, unidade, diferenciadornumero, serie, numero, chaveacesso)
                VALUES (1901, 19, 1, 1, 1, 0, 1, 900, '{publicado}');");
            // Set after the snapshot, so Dispose writes the earlier values back.
            Parametro("HabilitarIntegracaoVBLOG", "true");
            Parametro("AutenticacaoUsuarioVBLOG", conta);
            Parametro("AutenticacaoTokenVBLOG", "token-vblog");
            Parametro("GrupoImportacaoXmlVBLOG", "19");

            // Waits until the published key has an xmlintegracaovblog row with
            // enviarctesubcontratacao 2.
            Executar(() => Contar($"xmlintegracaovblog WHERE chaveacessocte = '{publicado}' AND enviarctesubcontratacao = 2") == 1);

            // Compared as text: the last imported NSU must end at "2", one past the cancelled
            // key's number.
            Assert.Equal("2", Banco.Coluna("SELECT valorparametro FROM manutencao.gerenciamentoservico_parametro WHERE codigoservico = 5 AND nomeparametro = 'UltimaNSUImportadaVBLOG'").Single());
            Assert.Equal(1, Contar($"xmldocumentoeletronico WHERE chaveacesso = '{publicado}' AND dtcancelamento IS NULL"));
            Assert.Equal(1, Contar($"xmldocumentoeletronico WHERE chaveacesso = '{cancelado}' AND dtcancelamento IS NOT NULL AND cancelardocumentoidee = 1"));
            Assert.Equal(1, Contar($"xmldocumentoeletronico WHERE chaveacesso = '{DocumentoFiscal.Chave(DateTime.Today, conta, 55, 1, 1)}' AND tipodocumento = 12"));
        }

        [Fact]
        public void ExameDoMotoristaEnviadoAoSenior()
        {
            // Driver with codigointegracao 4321 and one pending exam row in situacaoenvio 1.
            Banco.Executar(@"INSERT INTO cadastro (codigo, razaosocial, codigointegracao) VALUES ('19019019019', 'MOTORISTA DO TESTE', '4321');
                INSERT INTO integracaomotoristamedsegsenior (cnpjcpfcodigo, tipochecagem, dtliberacao, situacaoenvio) VALUES ('19019019019', 2, now(), 1);");
            Parametro("HabilitarIntegracaoMedicinaSegurancaSenior", "true");
            Parametro("UsuarioIntegracaoMedicinaSegurancaSenior", "usuario");
            Parametro("SenhaIntegracaoMedicinaSegurancaSenior", "senha");

            Executar(() => Contar("integracaomotoristamedsegsenior WHERE situacaoenvio <> 1") == 1);

            // The LIKE pattern requires codFic 4321 to appear before codExa 3 in the sent XML,
            // with mensagemretorno 'OK' and situacaoenvio 2.
            Assert.Equal(1, Contar("integracaomotoristamedsegsenior WHERE situacaoenvio = 2 AND mensagemretorno = 'OK' AND xmlenvio LIKE '%<codFic>4321</codFic>%<codExa>3</codExa>%'"));
        }

        [Fact]
        public void PedidoDaCYVELORViraColetaComANotaFiscal()
        {
            string token = "token-cyvelor-19";
            string chaveNFe = DocumentoFiscal.Chave(DateTime.Today, CnpjFilial, 55, 1, 190);
            // Order 19001 with one NF-e XML in faturamento. long.Parse turns the sender CNPJ into
            // a JSON number.
            string pedido = Newtonsoft.Json.JsonConvert.SerializeObject(new
            {
                num_pedido = 19001, acao = "I", dt_entrega = DateTime.Today.AddDays(2).ToString("dd/MM/yyyy"), dt_hr_coleta = DateTime.Today.ToString("dd/MM/yyyy"),
                remetente = new { cnpj = long.Parse(CnpjFilial) }, destinatario = new { cnpj_cpf = 19019019019 },
                itens = new[] { new { descricao = "CAIXAS", quantidade = 10 } }, faturamento = new[] { new { xml = DocumentoFiscal.NFe(chaveNFe, DateTime.Today, "19019019019") } }
            });
            // The order is posted to the host under the token before the integration is enabled,
            // so it is already waiting when the turn starts.
            using (var cliente = new WebClient())
            {
                cliente.Headers["token"] = token;
                cliente.UploadString(Substitutos + "api/order/new", pedido);
            }
            Parametro("HabilitarIntegracaoCYVELOR", "true");
            Parametro("TokenIntegracaoCYVELOR", token);

            Executar(() => Contar($"coleta_notafiscal WHERE grupo = 19 AND chaveacessonfe = '{chaveNFe}'") == 1);

            Assert.Equal(1, Contar("integracaocyvelor WHERE num_pedido = 19001 AND grupo = 19 AND numero IS NOT NULL"));
            Assert.Equal(1, Contar("integracaocyvelor_retorno WHERE situacao = 2"));
            Assert.Equal(1, Contar("coleta WHERE grupo = 19 AND dtcancelamento IS NULL"));
            using (var cliente = new WebClient())
            {
                cliente.Headers["token"] = token;
                // After the turn the test expects the host to list no orders for that token.
                Assert.Equal("{\"pedidos\":[]}", cliente.DownloadString(Substitutos + "api/order/all"));
            }
        }

        [Fact]
        public void ProgramacaoDeEmbarqueEnviadaAEvneRaPelaAPI()
        {
            string transportadora = DocumentoFiscal.Cnpj("919000010001");
            string remetente = DocumentoFiscal.Cnpj("919000020001");
            // Seeds a carrier and driver in the 919xxx range, vehicle IDE1A19, branch 919 under
            // the carrier CNPJ, coleta 9191 and its integration row 919001, and programação 919002
            // pointing at 919001 with one CT-e row. The _cte insert is positional. urlwsimpressao
            // is set to the base where IntegracaoEvneRa was opened.
            Banco.Executar($@"
                INSERT INTO cadastro (numero, codigo, razaosocial, uf, cidade) VALUES (919101, '{transportadora}', 'TRANSPORTADORA 19', 'GO', 'GOIANIA'), (919201, '12345678909', 'MOTORISTA 19', 'GO', 'GOIANIA');
                INSERT INTO integracaoevnera_motorista_cliente_fornecedor (id, acao, vinculo, situacao, cnpjcpfcodigo) VALUES (919101, 1, 3, 1, '{transportadora}'), (919201, 1, 1, 1, '12345678909');
                INSERT INTO veiculo (placa, proprietario) VALUES ('IDE1A19', '{transportadora}');
                INSERT INTO integracaoevnera_veiculo (id, acao, situacao, placa) VALUES (919301, 1, 1, 'IDE1A19');
                INSERT INTO filial (grupo, empresa, codigo, cnpj, ativoinativo, uf) VALUES (19, 1, 919, '{transportadora}', 1, 'GO');
                INSERT INTO coleta (grupo, empresa, filial, unidade, diferenciadornumero, serie, numero, cnpjcpfcodigoremetente, motorista, veiculo, dtcoleta, especie, quantidade, peso, valormercadoria)
                VALUES (19, 1, 919, 1, 0, 1, 9191, '{remetente}', '12345678909', 'IDE1A19', now(), 'VOLS', 3, 120.5, 8000);
                INSERT INTO integracaoevnera_coleta (id, situacao, grupo, empresa, filial, unidade, diferenciadornumero, serie, numero) VALUES (919001, 1, 19, 1, 919, 1, 0, 1, 9191);
                INSERT INTO integracaoevnera_programacaoembarque (id, situacao, grupo, empresa, diferenciadorprogramacaoembarque, numeroprogramacaoembarque, idintegracaoevneracoleta, cnpjcpfcodigomotorista, placa)
                VALUES (919002, 1, 19, 1, 0, 45, 919001, '12345678909', 'IDE1A19');
                INSERT INTO integracaoevnera_programacaoembarque_cte VALUES (919002, '{DocumentoFiscal.Chave(DateTime.Today, transportadora, 57, 1, 9191)}', 'CT-e 9191', '{remetente}', '{CnpjFilial}', now(), now() + interval '8 hours', 3, 120.5);
                UPDATE aboutjetclass SET urlwsimpressao = '{API}';");
            // Registrations, vehicle and coleta are sent directly and must each succeed before the
            // programação turn runs.
            foreach (var cadastro in new[] { "919101", "919201" })
            {
                Assert.False(new SolreZo.IntegracaoEvneRa().EnviarCadastro(cadastro).erro);
            }
            Assert.False(new SolreZo.IntegracaoEvneRa().EnviarVeiculo("919301").erro);
            Assert.False(new SolreZo.IntegracaoEvneRa().EnviarColeta("919001").erro);
            Parametro("HabilitarIntegracaoEvneRa", "true");

            Executar(() => Contar("integracaoevnera_programacaoembarque WHERE id = 919002 AND qtdtentativatransmissao = 2") == 1);

            Assert.Equal(1, Contar("integracaoevnera_programacaoembarque WHERE id = 919002 AND situacao = 2 AND mensagemretorno = 'Programação de Embarque Enviada com Sucesso.'"));
        }
    }
}
