/*
 * Exercises the export services through their public methods: sending a trip and an invoice to
 * stub endpoints, building an AconKN XML and an EDI file from seeded CT-e rows, requesting an
 * OAuth2 token and running the scheduled trip sender. The constructor clears ids 914200 to 914299,
 * group 14 and branch 920, then recreates that branch and company. The private helpers
 * Conhecimento, ViagemComprovei and Fatura seed rows keyed by each test's own id and a numeric
 * seed. The CNPJs and keys a test asserts are derived from those same two numbers.
 */
using System.Text;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Exportacao.svc: viagem enviada à Comprovei, fatura enviada à Belnenor (substitutos de stubs/Substitutos, neste
    /// processo), o XML AconKN de um CT-e e o arquivo EDI de um menu de exportação (pela classe de 002: a da API escreve
    /// o nome do arquivo no cabeçalho da resposta HTTP).
    /// </summary>
    public class ExportacaoTestes : TestesIntegracoes
    {
        /// <summary>
        /// One shared parameter object, handed to the service class in the EDI file test.
        /// </summary>
        private static readonly Repositorio.Services.Maintenance.SolreZo Parametros = new Repositorio.Services.Maintenance.SolreZo("SolreZo", "ExportacaoTestes");

        public ExportacaoTestes()
        {
            // xUnit runs this before each test; deleting the whole id range and group 14 lets
            // every test start from branch 920 and company 14 alone.
            Banco.Executar(@"DELETE FROM cadastrointegracao WHERE id BETWEEN 914200 AND 914299; DELETE FROM url WHERE idcadastrointegracao BETWEEN 914200 AND 914299;
                DELETE FROM integracaoviagem WHERE id BETWEEN 914200 AND 914299; DELETE FROM viagem WHERE grupo = 14; DELETE FROM viagem_documento WHERE grupo = 14;
                DELETE FROM conhecimento WHERE grupo = 14; DELETE FROM conhecimento_notafiscal WHERE grupo = 14; DELETE FROM fatura WHERE grupo = 14;
                DELETE FROM cadastro WHERE numero BETWEEN 914200 AND 914299; DELETE FROM cadastro_continua WHERE cnpjcpfcodigo = '" + Cpf(1420) + @"';
                DELETE FROM filial WHERE codigo = 920; DELETE FROM empresa WHERE grupo = 14; DELETE FROM menu_ediexportacao WHERE id = 914;
                DELETE FROM gerenciadorarisco_configuracao WHERE id = 914200;
                INSERT INTO filial (grupo, empresa, codigo, cnpj) VALUES (14, 14, 920, '" + Cnpj(1420) + @"'); INSERT INTO empresa (grupo, codigo, nome) VALUES (14, 14, 'TRANSPORTES QUATORZE');");
        }

        [Fact]
        public void ExecutarEnvioViagemGravaOProtocoloDaComprovei()
        {
            // Seed 1421 becomes the integration's CNPJ, which must lead the external trip id
            // written back.
            ViagemComprovei(914201, 1421);

            var retorno = new SolreZo.Exportacao().ExecutarEnvioViagem("914201");

            // The service message is passed as the failure text so a failed send shows its reason.
            Assert.False(retorno.erro, retorno.mensagem);
            // Example: trip 914201 with seed 1421 gives Cnpj(1421)-914201-1, read back from
            // integracaoviagem.
            Assert.Equal($"{Cnpj(1421)}-914201-1", Banco.Coluna("SELECT idviagemexterno FROM integracaoviagem WHERE id = 914201")[0]);
        }

        [Fact]
        public void ExecutarEnviarFaturaEntregaAFaturaABelnenor()
        {
            Fatura(914202, 2422);

            var retorno = EnviarFatura(914202);

            Assert.False(retorno.erro, retorno.mensagem);
            Assert.Equal("Sucesso", retorno.mensagem);
        }

        [Fact]
        public void FaturaJaRecebidaEhRecusadaPelaBelnenor()
        {
            Fatura(914203, 2423);
            // The first send must succeed, so the second call's failure can only come from the
            // invoice already being received.
            Assert.False(EnviarFatura(914203).erro);

            var retorno = EnviarFatura(914203);

            Assert.True(retorno.erro);
            // Both numbers in the expected message are 914203, the value Fatura stored as
            // sequencia, numero and carrier code alike.
            Assert.Equal("Fatura 914203/914203 já recebida.", retorno.mensagem);
        }

        [Fact]
        public void XmlAconKNTrazOCTeESuasNotas()
        {
            // Seed 2424 makes Cnpj(2424) the recipient and Cnpj(3424) the sender, and the CT-e key
            // is built from branch 920's CNPJ, Cnpj(1420).
            Conhecimento(914204, 2424);

            var retorno = new SolreZo.Exportacao().XmlAconKN(new Repositorio.Entidades.SolreZo.Exportacao.EnvioViagem.RequestJson { grupo = 14, empresa = 14, chaveacesso = Chave(Cnpj(1420), 57, 914204) });

            Assert.False(retorno.erro, retorno.mensagem);
            Assert.StartsWith($"<AconKN><CTe chave=\"{Chave(Cnpj(1420), 57, 914204)}\" serie=\"1\" numero=\"914204\"><Remetente>{Cnpj(3424)}</Remetente>", retorno.xml);
            // The NF-e key is built from the sender's CNPJ, matching what Conhecimento stored in
            // conhecimento_notafiscal.
            Assert.Contains($"<NF chave=\"{Chave(Cnpj(3424), 55, 914204)}\" numero=\"914204\"", retorno.xml);
        }

        [Fact]
        public void GerarArquivoMenuEDIExportacaoTrazUmaLinhaPorRegistroDaConsulta()
        {
            Conhecimento(914205, 2425);
            Conhecimento(914206, 2426);
            // The menu's SQL takes $1 and $2 for group and company and doubles its single quotes
            // inside the literal; lpad turns 914205 into 000914205.
            Banco.Executar("INSERT INTO menu_ediexportacao VALUES (914, 14, 14, 'CT-e emitidos', 'ctes.txt', 'SELECT ''CTE'' || lpad(numero::text, 9, ''0'') || chaveacessocte FROM conhecimento WHERE grupo = $1 AND empresa = $2 ORDER BY numero')");

            // Menu 914, group 14 and company 14 match the row just inserted and fill its $1 and $2
            // placeholders.
            var arquivo = new Repositorio.Services.SolreZo.Exportacao(Parametros, "SolreZo", "ExportacaoTestes").GerarArquivoMenuEDIExportacao(914, 14, 14, 1);

            Assert.False(arquivo.erro, arquivo.mensagem);
            Assert.Equal("ctes.txt", arquivo.nomearquivo);
            // Each result row becomes one line ending in \r\n, the last one included, in the
            // query's ORDER BY numero.
            Assert.Equal($"CTE000914205{Chave(Cnpj(1420), 57, 914205)}\r\nCTE000914206{Chave(Cnpj(1420), 57, 914206)}\r\n", Encoding.UTF8.GetString(arquivo.conteudo));
        }

        [Fact]
        public void ExportarDocumentoGerarTokenPedeOTokenOAuth2()
        {
            var retorno = new SolreZo.Exportacao().ExportarDocumentoGerarToken(new Repositorio.Entidades.SolreZo.Exportacao.envExportarDocumentoGerarToken
                { tipo = 3, access_token_url = Substitutos + "OAuth2/token", grant_type = 1, client_id = "cliente14", cliente_secret = "segredo", scope = "documentos" });

            Assert.False(retorno.erro, retorno.mensagem);
            Assert.Equal("Bearer", retorno.tipo);
            // cliente14:documentos: is 21 bytes; its first 24 Base64 characters encode exactly the
            // first 18 bytes, so the expected prefix is the same whatever follows them in the
            // token.
            Assert.StartsWith(System.Convert.ToBase64String(Encoding.UTF8.GetBytes("cliente14:documentos:")).Substring(0, 24), retorno.token);
        }

        [Fact]
        public void TaltaRixEnviaAsViagensPendentesAComprovei()
        {
            ViagemComprovei(914207, 1427);
            var taltaRix = new Repositorio.Services.TaltaRix.TaltaRix { ParametroSistema = new Repositorio.Services.Maintenance.TaltaRix("TaltaRix", "ExportacaoTestes") };
            // The flag is set false on the parameter object before the procedure is called once
            // directly.
            taltaRix.ParametroSistema.ProcessarIntegrarEnvioViagem = false;

            taltaRix.ExecutarProcedimentoProcessarIntegrarEnvioViagem();

            // Same external id rule as the web service test: seed 1427 and trip 914207 give
            // Cnpj(1427)-914207-1.
            Assert.Equal($"{Cnpj(1427)}-914207-1", Banco.Coluna("SELECT idviagemexterno FROM integracaoviagem WHERE id = 914207")[0]);
        }

        /// <summary>
        /// Viagem pId (MDF-e com um CT-e) pendente de envio à Comprovei, pelo cadastro de integração pId (CNPJ da semente).
        /// </summary>
        private static void ViagemComprovei(int pId, int pSemente)
        {
            // The CT-e's recipient is Cnpj(pSemente + 1000) and its sender Cnpj(pSemente + 2000),
            // while the integration itself uses Cnpj(pSemente).
            Conhecimento(pId, pSemente + 1000);
            // ON CONFLICT DO NOTHING keeps the risk-manager row, fixed id 914200, from failing
            // when it already exists. The driver CPF Cpf(1420) and its licence row are the same
            // for every trip. The trip, its document link and the pending integracaoviagem row all
            // share pId, and the integration URL points at the Comprovei stub.
            Banco.Executar($@"INSERT INTO gerenciadorarisco_configuracao (id, grupo, empresa, idgerenciadorarisco, usuariogerenciadorarisco, senhagerenciadorarisco) VALUES (914200, 1, 1, 12, 4242, 'grs')
                    ON CONFLICT DO NOTHING;
                INSERT INTO cadastrointegracao (id, tipointegracao, ambiente, usuario, senha, cnpj, grupo, empresa) VALUES ({pId}, 39, 1, 'cliente', 'segredo', '{Cnpj(pSemente)}', 14, 14);
                INSERT INTO url (idcadastrointegracao, tipo, ambiente, urlws) VALUES ({pId}, 1, 1, '{Substitutos}Comprovei');
                INSERT INTO cadastro (numero, codigo, razaosocial) VALUES ({pId}, '{Cpf(1420)}', 'MOTORISTA COMPROVEI');
                INSERT INTO cadastro_continua (cnpjcpfcodigo, numeroregistrocarteirahabilitacao, dtvencimentocarteirahabilitacao) VALUES ('{Cpf(1420)}', '01234567890', '2030-05-01');
                INSERT INTO viagem VALUES (14, 14, 0, {pId}, 920, 'Carga seca', '2026-01-12 08:00', '2026-01-13 18:00', '{Cpf(1420)}', 'CMP1A20');
                INSERT INTO viagem_documento VALUES (14, 14, 0, {pId}, 920, 1, 0, 1, {pId});
                INSERT INTO integracaoviagem (id, idcadastrointegracao, grupo, empresa, diferenciadornumero, numero, tipodocumento) VALUES ({pId}, {pId}, 14, 14, 0, {pId}, 'MDFE')");
        }

        private static Repositorio.Entidades.SolreZo.Exportacao.EnviarFatura.RetornoWS EnviarFatura(int pSequencia)
        {
            // Group, company, branch 920 and unit 1 are passed as strings; only the sequence
            // varies.
            return new SolreZo.Exportacao().ExecutarEnviarFatura("14", "14", "920", "1", pSequencia.ToString());
        }

        /// <summary>
        /// CT-e da filial 920 (remetente e destinatário da semente) com uma NF-e.
        /// </summary>
        private static void Conhecimento(int pNumero, int pSemente)
        {
            // Each call adds one CT-e of branch 920 with sender Cnpj(pSemente + 1000) and
            // recipient Cnpj(pSemente). It also adds one NF-e whose key uses the sender's CNPJ,
            // and a cadastro row for the recipient. Example: Conhecimento(914204, 2424) gives
            // sender Cnpj(3424) and CT-e key Chave(Cnpj(1420), 57, 914204).
            Banco.Executar($@"INSERT INTO conhecimento (grupo, empresa, filial, unidade, diferenciadornumero, serie, numero, remetente, destinatario, chaveacessocte)
                    VALUES (14, 14, 920, 1, 0, 1, {pNumero}, '{Cnpj(pSemente + 1000)}', '{Cnpj(pSemente)}', '{Chave(Cnpj(1420), 57, pNumero)}');
                INSERT INTO conhecimento_notafiscal (grupo, empresa, filial, unidade, diferenciadornumero, serie, numero, chaveacessonfe, modelo, numeronotafiscal, serienotafiscal, dtemissao, valorbasecalculoicms, valoricms, valormercadoria, peso)
                    VALUES (14, 14, 920, 1, 0, 1, {pNumero}, '{Chave(Cnpj(pSemente + 1000), 55, pNumero)}', '55', {pNumero}, 1, '2026-01-05', 1000, 120, 1000, 250.5);
                INSERT INTO cadastro (numero, codigo, razaosocial, cidade) VALUES ({pNumero}, '{Cnpj(pSemente)}', 'DESTINATARIO {pSemente}', 'GOIANIA')");
        }

        private static void Fatura(int pSequencia, int pSemente)
        {
            Conhecimento(pSequencia, pSemente);
            // The invoice client is Cnpj(pSemente + 5000), so for seed 2422 that is Cnpj(7422).
            string cliente = Cnpj(pSemente + 5000);
            // The integration stores the client CNPJ punctuated in groups of 2, 3, 3, 4 and the
            // rest, while fatura.cliente keeps the bare digits. The fatura row points its origin
            // document at the CT-e numbered pSequencia.
            Banco.Executar($@"INSERT INTO cadastrointegracao (id, processo, tipointegracao, ambiente, usuario, senha, codigotransportadora, grupo, empresa, cnpj)
                    VALUES ({pSequencia}, 15, 41, 1, 'transportadora', 'segredo', '{pSequencia}', 14, 14, '{cliente.Substring(0, 2)}.{cliente.Substring(2, 3)}.{cliente.Substring(5, 3)}/{cliente.Substring(8, 4)}-{cliente.Substring(12)}');
                INSERT INTO url (idcadastrointegracao, tipo, ambiente, urlws) VALUES ({pSequencia}, 1, 1, '{Substitutos}Belnenor/SI_ProcessaFatura_Sync');
                INSERT INTO fatura (sequencia, grupo, empresa, filial, unidade, cliente, grupodocumentoorigem, empresadocumentoorigem, filialdocumentoorigem, unidadedocumentoorigem,
                                    diferenciadornumerodocumentoorigem, seriedocumentoorigem, numerosequenciadocumentoorigem, numero, dtemissao, dtvencimento, valorimpressao)
                    VALUES ({pSequencia}, 14, 14, 920, 1, '{cliente}', '14', '14', '920', '1', '0', '1', '{pSequencia}', {pSequencia}, '2026-01-15', '2026-02-15', 1500)");
        }
    }
}
