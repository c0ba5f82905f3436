/*
 * Exercises the ZaldeTor processing service for group 915 against the stubs on 8092. The static
 * constructor runs once per test class and seeds the company and two branches that share one CNPJ:
 * branch 1 in PR and branch 2 with UF XX. It also seeds the party records and the PR CT-e 4.00
 * service URLs. Each test deletes and reinserts its own document rows. Instances save and redirect
 * EDIWS_RaizUrl of service 14 on top of the service-33 redirection from TestesEDIWS, and Dispose
 * undoes both. Most tests run one processing call through Executar and then read the outcome back
 * with SQL.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Repositorio.DAL.Contexto;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.Maintenance;
using Repositorio.Services.ProcessamentoDocumentoEletronico;
using Xunit;
using static Tests.Banco;
using static Tests.ServicoZaldeTor;

namespace Tests
{
    /// <summary>
    /// Serviço ZaldeTor (ProcessamentoDocumentoEletronico): documentos pendentes no banco transmitidos pelos substitutos
    /// (EDIWS DrateVioVirtual2 e NFSe, SEFAZ do CT-e 4.00) e o retorno gravado. Grupo 915: filial 1 no PR, filial 2 com UF
    /// que o EDIWS recusa.
    /// </summary>
    public class ZaldeTorTestes : TestesEDIWS, IDisposable
    {
        private const int Grupo = 915;
        /// <summary>
        /// Every generated key and every emitter CNPJ column uses this value, so the keys from
        /// Chave match the seeded branches.
        /// </summary>
        private const string CnpjEmitente = "22333444000110";
        /// <summary>
        /// The value of service 14's EDIWS_RaizUrl before the test, put back in Dispose.
        /// </summary>
        private readonly string urlEDIWSZaldeTor;

        static ZaldeTorTestes()
        {
            // The returned value is stored below as the company's certificate serial number.
            string numeroSerie = EDIWSTestes.CertificadoDeTeste();
            // The deletes come first so the seed can run again; they include every PR row of
            // estado_parametrodocumentoeletronico. The last INSERT crosses a VALUES list to write
            // one row for each service code from 1 to 4. Each row has a homologation URL on the
            // stub at /ws/<name>.asmx and a NULL production URL.
            Banco.Executar($@"
                DELETE FROM empresa WHERE grupo = {Grupo}; DELETE FROM filial WHERE grupo = {Grupo}; DELETE FROM empresa_configuracao WHERE grupo = {Grupo};
                DELETE FROM unidade_parametro WHERE grupo = {Grupo};
                DELETE FROM cadastro WHERE codigo IN ('{CnpjEmitente}', '33444555000120', '44555666000130');
                DELETE FROM estado_parametrodocumentoeletronico WHERE sigla = 'PR';
                INSERT INTO empresa (grupo, codigo, nome) VALUES ({Grupo}, 1, 'TRANSPORTES ZALDETOR LTDA');
                INSERT INTO filial (grupo, empresa, codigo, cnpj, ativoinativo, pais, uf, matriz) VALUES
                    ({Grupo}, 1, 1, '{CnpjEmitente}', 1, 'BRA', 'PR', 1), ({Grupo}, 1, 2, '{CnpjEmitente}', 1, 'BRA', 'XX', 2);
                INSERT INTO empresa_configuracao (grupo, empresa, chaveacessowebservicedocumentoeletronico, numeroserialcertificadodigital, versaolayoutcte, ambienteemissao)
                    VALUES ({Grupo}, 1, 'CHAVEWS915', '{numeroSerie}', '4.00', 2);
                INSERT INTO unidade_parametro (grupo, empresa, filial, unidade, tipodocumento) VALUES ({Grupo}, 1, 1, 3, 12);
                INSERT INTO cadastro (numero, codigo, inscricaoestadual, uf, razaosocial, endereco, numeroendereco, bairro, cidade, codigoibgecidade, cep, numerorntrc) VALUES
                    (9151, '{CnpjEmitente}', '9012345678', 'PR', 'TRANSPORTES ZALDETOR LTDA', 'RUA XV DE NOVEMBRO', '10', 'CENTRO', 'CURITIBA', 4106902, '80020000', '87654321'),
                    (9152, '33444555000120', '9023456789', 'PR', 'REMETENTE ZALDETOR SA', 'AV SETE DE SETEMBRO', '20', 'CENTRO', 'CURITIBA', 4106902, '80060000', NULL),
                    (9153, '44555666000130', '110042490114', 'SP', 'DESTINATARIO ZALDETOR LTDA', 'RUA AUGUSTA', '30', 'CONSOLACAO', 'SAO PAULO', 3550308, '01305000', NULL);
                INSERT INTO estado_parametrodocumentoeletronico (pais, sigla, tipodocumento, servicodocumentoeletronico, versaolayout, urlwebservicedocumentoeletronicoproducao, urlwebservicedocumentoeletronicohomologacao)
                SELECT 'BRA', 'PR', 6, s, '4.00', NULL, 'http://127.0.0.1:8092/ws/' || w || '.asmx'
                  FROM (VALUES (1, 'CTeRecepcaoSincV4'), (2, 'CTeStatusServicoV4'), (3, 'CTeConsultaV4'), (4, 'CTeRecepcaoEventoV4')) v (s, w);");
        }

        public ZaldeTorTestes()
        {
            // The base constructor has already pointed service 33 at the stub; this saves and
            // redirects service 14 as well.
            urlEDIWSZaldeTor = (string)Banco.Coluna("SELECT valorparametro FROM manutencao.gerenciamentoservico_parametro WHERE codigoservico = 14 AND nomeparametro = 'EDIWS_RaizUrl'")[0];
            Banco.Parametro(14, "EDIWS_RaizUrl", "http://127.0.0.1:8092/");
        }

        public new void Dispose()
        {
            // Service 14 is restored here and service 33 by base.Dispose. Listing IDisposable
            // again on the class makes the interface call land on this method.
            Banco.Parametro(14, "EDIWS_RaizUrl", urlEDIWSZaldeTor);
            base.Dispose();
        }

        [Fact]
        public void CTePendentesVaoASefazUmPorLoteEFicamAutorizados()
        {
            string chave = Chave("41", "57", 1501), chave2 = Chave("41", "57", 1502);
            // Deleting group 915 CT-e and type-6 lot documents first leaves only these two pending
            // rows (emissaoeletronica 2) for ProcessarCTE.
            Banco.Executar($@"
                DELETE FROM conhecimento WHERE grupo = {Grupo}; DELETE FROM documentoeletronicolote_documento WHERE grupo = {Grupo} AND tipodocumento = 6;
                INSERT INTO conhecimento (grupo, empresa, filial, unidade, diferenciadornumero, serie, numero, remetente, destinatario, chaveacessocte, dtemissao,
                    emissaoeletronica, tipoinclusao, naturezaoperacao, tomadorservico, valortotalprestacao, valorbasecalculoicms, percaliquotaicms, valoricms,
                    valortotalmercadoria, naturezamercadoria, peso)
                SELECT {Grupo}, 1, 1, 1, 0, 1, n, '33444555000120', '44555666000130', c, now(), 2, 9, 6353, 0, 900.00, 900.00, 12, 108.00,
                    25000.00, 'MOVEIS', 830.0 FROM (VALUES (1501, '{chave}'), (1502, '{chave2}')) v (n, c);");

            Executar((p, tr, log) => p.ProcessarCTE(Grupo, 1, 1, tr, log));

            // The lot size read by a new processing object must be 10, the setting under which
            // both CT-e are expected to be authorized.
            Assert.Equal(10, Processamento().ParametroSistema.QtdCTePorLote);
            // For each key, the lot document must end with situacao 3 and the authorization
            // reason, and emissaoeletronica on the CT-e must go from 2 to 1.
            foreach (string c in new[] { chave, chave2 })
            {
                Assert.Equal(3, Banco.Coluna($"SELECT situacao FROM documentoeletronicolote_documento WHERE chaveacesso = '{c}'")[0]);
                Assert.Equal("Autorizado o uso do CT-e", Banco.Coluna($"SELECT motivo FROM documentoeletronicolote_documento WHERE chaveacesso = '{c}'")[0]);
                Assert.Equal(1, Banco.Coluna($"SELECT emissaoeletronica FROM conhecimento WHERE chaveacessocte = '{c}'")[0]);
            }
        }

        [Fact]
        public void NFePendenteVaiAoEDIWSETemORetornoGravado()
        {
            // Branch 1 is in PR, so the lot goes to a UF the stub accepts.
            string chave = NotaFiscalSaida(1, 1502);

            Executar((p, tr, log) => p.ProcessarNFe(Grupo, 1, 1, tr, log));

            Assert.Equal(3, Banco.Coluna($"SELECT situacao FROM documentoeletronicolote_documento WHERE chaveacesso = '{chave}'")[0]);
            // Lot and receipt numbers vary, so the reason is matched by pattern.
            Assert.Matches(@"Lote \d+ processado \(recibo \d+\)\.", (string)Banco.Coluna($"SELECT motivo FROM documentoeletronicolote_documento WHERE chaveacesso = '{chave}'")[0]);
            // The lot row is found by joining on group, company, UF, document type and lot number,
            // the five columns that tie a lot document to its lot.
            Assert.Equal(3, Banco.Coluna($@"SELECT l.situacao FROM documentoeletronicolote l JOIN documentoeletronicolote_documento d ON d.grupo = l.grupo
                AND d.empresa = l.empresa AND d.uf = l.uf AND d.tipodocumento = l.tipodocumento AND d.numerolote = l.numerolote WHERE d.chaveacesso = '{chave}'")[0]);
        }

        [Fact]
        public void MDFeEncerraOAnteriorDoVeiculoEFicaAutorizado()
        {
            // Both manifests use model 58 and the same plate ZAL1T23, and only the newer one
            // (1504) gets a pending lot, with zero prior attempts.
            string anterior = Chave("41", "58", 1503), novo = Chave("41", "58", 1504);
            Banco.Executar($@"
                DELETE FROM manifestoeletronico WHERE grupo = {Grupo} AND filial = 1; DELETE FROM documentoeletronicoeventoregistrado WHERE grupodocumento = {Grupo};
                INSERT INTO manifestoeletronico (grupo, empresa, filial, unidade, diferenciadornumero, serie, numero, chaveacessomdfe, tipoinclusao, placa) VALUES
                    ({Grupo}, 1, 1, 1, 0, 1, 1503, '{anterior}', 2, 'ZAL1T23'), ({Grupo}, 1, 1, 1, 0, 1, 1504, '{novo}', 2, 'ZAL1T23');");
            Lote(142, "PR", 1504, 1, 1504, novo, 0);

            Executar((p, tr, log) => p.ProcessarMDFe(Grupo, 1, 1, tr, log));

            // Processing the new manifest must close the earlier one with the same plate. The
            // earlier one gets a dtencerramento and a registered event 110112 with situacao 3.
            Assert.NotEqual(DBNull.Value, Banco.Coluna($"SELECT dtencerramento FROM manifestoeletronico WHERE chaveacessomdfe = '{anterior}'")[0]);
            Assert.Equal(3, Banco.Coluna($"SELECT situacao FROM documentoeletronicoeventoregistrado WHERE grupodocumento = {Grupo} AND numerosequenciadocumento = 1503 AND documentoeletronicoevento = 110112")[0]);
            Assert.Equal(3, Banco.Coluna($"SELECT situacao FROM documentoeletronicolote_documento WHERE chaveacesso = '{novo}'")[0]);
        }

        [Fact]
        public void NFSeEnviadaTemORetornoDaPrefeituraGravado()
        {
            // The note starts with situacaonfse 0 and is processed once, then set to 1 and
            // processed again.
            Banco.Executar($@"DELETE FROM notafiscalservico WHERE grupo = {Grupo};
                INSERT INTO notafiscalservico (grupo, empresa, filial, unidade, diferenciadornumero, serie, numero, emissaoeletronica, codigousuario, situacaonfse, tipoinclusao, dtemissao)
                VALUES ({Grupo}, 1, 1, 1, 0, 1, 1505, 1, 7, 0, 7, now());");
            // NotasFiscaisServico() is evaluated inside the lambda each time it runs, so the
            // second call gets the list with situacaonfse already at 1.
            Executar((p, tr, log) => p.ProcessarNFSE(Grupo, 1, 1, NotasFiscaisServico(), tr, log));
            Banco.Executar($"UPDATE notafiscalservico SET situacaonfse = 1 WHERE grupo = {Grupo}");

            Executar((p, tr, log) => p.ProcessarNFSE(Grupo, 1, 1, NotasFiscaisServico(), tr, log));

            // Only the newest log row for document 1505 is read, so the check sees the most recent
            // message.
            Assert.Contains("NFS-e nº 1 autorizada", (string)Banco.Coluna($"SELECT mensagem FROM manutencao.logservico WHERE grupo = {Grupo} AND numerosequencia = 1505 ORDER BY sequencia DESC LIMIT 1")[0]);
        }

        [Fact]
        public void LoteRecusadoPeloEDIWSGuardaOMotivoEContaATentativa()
        {
            // Branch 2 carries UF XX, which the stub refuses with the reason asserted below.
            string chave = NotaFiscalSaida(2, 1506);

            Executar((p, tr, log) => p.ProcessarNFe(Grupo, 1, 2, tr, log));

            Assert.Equal("UF inválida: XX", Banco.Coluna($"SELECT motivo FROM documentoeletronicolote_documento WHERE chaveacesso = '{chave}'")[0]);
            // One run with one refusal leaves the lot's attempt count at 1.
            Assert.Equal(1, Banco.Coluna($@"SELECT l.qtdtentativatransmissao FROM documentoeletronicolote l JOIN documentoeletronicolote_documento d ON d.grupo = l.grupo
                AND d.empresa = l.empresa AND d.uf = l.uf AND d.tipodocumento = l.tipodocumento AND d.numerolote = l.numerolote WHERE d.chaveacesso = '{chave}'")[0]);
        }

        [Fact]
        public void LoteNaoEhMaisTransmitidoDepoisDaTerceiraTentativa()
        {
            string chave = Chave("41", "58", 1507);
            Banco.Executar($@"DELETE FROM manifestoeletronico WHERE grupo = {Grupo} AND filial = 2;
                INSERT INTO manifestoeletronico (grupo, empresa, filial, unidade, diferenciadornumero, serie, numero, chaveacessomdfe, tipoinclusao)
                VALUES ({Grupo}, 1, 2, 1, 0, 1, 1507, '{chave}', 2);");
            Lote(142, "XX", 1507, 2, 1507, chave, 2);

            Executar((p, tr, log) => p.ProcessarMDFe(Grupo, 1, 2, tr, log));
            Executar((p, tr, log) => p.ProcessarMDFe(Grupo, 1, 2, tr, log));

            // Worked case: the count starts at 2, and the refused transmission in the first run
            // raises it to 3. The second run must leave it at 3, so no fourth attempt is made.
            Assert.Equal(3, Banco.Coluna($"SELECT qtdtentativatransmissao FROM documentoeletronicolote WHERE grupo = {Grupo} AND numerolote = 1507")[0]);
        }

        [Fact]
        public void NotaFiscalDeSaidaRecebeONumeroDefinitivoSeguinteDaUnidade()
        {
            // Unit 3 holds one note numbered 41 and one numbered 1000005; only the second is
            // passed to ProcessarNotaFiscalSaida.
            Banco.Executar($@"DELETE FROM notafiscalsaida WHERE grupo = {Grupo} AND unidade = 3;
                INSERT INTO notafiscalsaida (grupo, empresa, filial, unidade, cnpjcpfcodigoemissor, diferenciadornumero, serie, numero, codigousuario, tipoinclusao, dtemissao)
                VALUES ({Grupo}, 1, 1, 3, '{CnpjEmitente}', 0, 1, 41, 7, 8, now()), ({Grupo}, 1, 1, 3, '{CnpjEmitente}', 0, 1, 1000005, 7, 8, now());");
            var nota = new notafiscalsaida() { grupo = Grupo, empresa = 1, filial = 1, unidade = 3, cnpjcpfcodigoemissor = CnpjEmitente, diferenciadornumero = 0, serie = 1, numero = 1000005 };

            Executar((p, tr, log) => p.ProcessarNotaFiscalSaida(Grupo, 1, 1, 3, new List<notafiscalsaida>() { nota }, tr, log));

            // Expected result: 1000005 is renumbered to 42, one above the 41 already in the unit.
            Assert.Equal(new List<object>() { 41, 42 }, Banco.Coluna($"SELECT numero FROM notafiscalsaida WHERE grupo = {Grupo} AND unidade = 3 ORDER BY numero"));
        }

        [Fact]
        public void CancelamentoDaFilaVaiAoEDIWSEGuardaOXml()
        {
            string chave = Chave("41", "55", 1508);
            // Clearing the queue and any stored cancellation XML for this key first limits the
            // checks below to this run.
            Banco.Executar($@"DELETE FROM filacancelamento WHERE grupo = {Grupo}; DELETE FROM xmlcancelamentorecebido WHERE chaveacesso = '{chave}';
                INSERT INTO filacancelamento (tipodocumento, grupo, empresa, filial, unidade, cnpjcpfcodigo, diferenciadornumero, serie, numero, chaveacesso, justificativa, codigousuario)
                VALUES (12, {Grupo}, 1, 1, 1, '{CnpjEmitente}', 0, 1, 1508, '{chave}', 'Nota emitida em duplicidade', 7);");

            Executar((p, tr, log) => p.ExecutarFilaCancelamento(tr, log));

            // The queue row must end with situacao 1, and the stored response XML must contain
            // cStat 101.
            Assert.Equal(1, Banco.Coluna($"SELECT situacao FROM filacancelamento WHERE grupo = {Grupo}")[0]);
            Assert.Contains("<cStat>101</cStat>", (string)Banco.Coluna($"SELECT conteudoxml FROM xmlcancelamentorecebido WHERE chaveacesso = '{chave}'")[0]);
        }

        [Fact]
        public void ParadaDoServicoEncerraAsThreadsDoMaster()
        {
            // The queue row starts at situacao 0, and processarFilaCancelamento is switched on for
            // service 14. The finally block switches it off again.
            Banco.Executar($@"DELETE FROM filacancelamento WHERE grupo = {Grupo};
                INSERT INTO filacancelamento (tipodocumento, grupo, empresa, filial, unidade, numero, chaveacesso, justificativa)
                VALUES (12, {Grupo}, 1, 1, 1, 1509, '{Chave("41", "55", 1509)}', 'Nota emitida em duplicidade');
                UPDATE manutencao.gerenciamentoservico_parametro SET valorparametro = 'true' WHERE codigoservico = 14 AND nomeparametro = 'processarFilaCancelamento';");
            var processamento = Processamento();
            try
            {
                processamento.ExecutarProcedimento();
                // Waits until the started work changes the row before stopping it.
                Aguardar(() => (int)Banco.Coluna($"SELECT situacao FROM filacancelamento WHERE grupo = {Grupo}")[0] != 0);
                Assert.NotEqual(0, Banco.Coluna($"SELECT situacao FROM filacancelamento WHERE grupo = {Grupo}")[0]);

                var parada = Stopwatch.StartNew();
                // Clearing bNonStop and calling RemoveThreadLista(null) must return within 10
                // seconds.
                processamento.bNonStop = false;
                processamento.RemoveThreadLista(null);
                Assert.True(parada.Elapsed < TimeSpan.FromSeconds(10));

                // After the stop, the row is reset to 0 and ExecutarProcedimento is called again.
                // Two seconds later the row must still be 0, so nothing picked it up.
                Banco.Executar($"UPDATE filacancelamento SET situacao = 0 WHERE grupo = {Grupo}");
                processamento.ExecutarProcedimento();
                Thread.Sleep(2000);
                Assert.Equal(0, Banco.Coluna($"SELECT situacao FROM filacancelamento WHERE grupo = {Grupo}")[0]);
            }
            finally
            {
                // Runs even when an assertion fails, so the flag doesn't stay on for other tests.
                Banco.Parametro(14, "processarFilaCancelamento", "false");
            }
        }

        private static List<notafiscalservico> NotasFiscaisServico()
        {
            using (var tr = new Transacao())
            using (var repositorio = new Repositorio.DAL.Repositorios.notafiscalservicoRepositorio(tr.getContext()))
            {
                // ToList runs inside the using blocks, so the returned list is built while the
                // repository and transaction are still open.
                return repositorio.Get(x => x.grupo == Grupo).ToList();
            }
        }

        /// <summary>
        /// NF-e pendente de transmissão (emissaoeletronica 2) da filial, sem lote.
        /// </summary>
        private static string NotaFiscalSaida(int pFilial, int pNumero)
        {
            string chave = Chave("41", "55", pNumero);
            // Removes earlier notes of the branch's unit 1 and any lot document with this key. The
            // new note (emissaoeletronica 2, no lot) is then the only pending one.
            Banco.Executar($@"DELETE FROM notafiscalsaida WHERE grupo = {Grupo} AND filial = {pFilial} AND unidade = 1;
                DELETE FROM documentoeletronicolote_documento WHERE chaveacesso = '{chave}';
                INSERT INTO notafiscalsaida (grupo, empresa, filial, unidade, cnpjcpfcodigoemissor, diferenciadornumero, serie, numero, chaveacessonfe, emissaoeletronica, codigousuario, tipoinclusao, dtemissao)
                VALUES ({Grupo}, 1, {pFilial}, 1, '{CnpjEmitente}', 0, 1, {pNumero}, '{chave}', 2, 7, 8, now());");
            return chave;
        }

        /// <summary>
        /// Lote pendente (situação 1) com um só documento.
        /// </summary>
        private static void Lote(int pTipo, string pUF, long pLote, int pFilial, int pNumero, string pChave, int pTentativas)
        {
            // Deletes the lot and its documents by number first. It then inserts the lot with
            // situacao 1, layout version 3.00 and pTentativas attempts, and its single document
            // with sequencia 1 and situacao 1.
            Banco.Executar($@"
                DELETE FROM documentoeletronicolote WHERE grupo = {Grupo} AND numerolote = {pLote}; DELETE FROM documentoeletronicolote_documento WHERE grupo = {Grupo} AND numerolote = {pLote};
                INSERT INTO documentoeletronicolote (grupo, empresa, uf, tipodocumento, numerolote, filial, unidade, versaolayout, situacao, qtdtentativatransmissao)
                VALUES ({Grupo}, 1, '{pUF}', {pTipo}, {pLote}, {pFilial}, 1, '3.00', 1, {pTentativas});
                INSERT INTO documentoeletronicolote_documento (grupo, empresa, uf, tipodocumento, numerolote, sequencia, filialdocumento, unidadedocumento,
                    cnpjcpfcodigoemissordocumento, diferenciadornumerodocumento, seriedocumento, dtemissaodocumento, numerosequenciadocumento, chaveacesso, situacao)
                VALUES ({Grupo}, 1, '{pUF}', {pTipo}, {pLote}, 1, {pFilial}, 1, '{CnpjEmitente}', 0, 1, now(), {pNumero}, '{pChave}', 1);");
        }

        /// <summary>
        /// Chave de acesso do documento (modelo, série 1, número) do emitente, com o dígito verificador.
        /// </summary>
        private static string Chave(string pUF, string pModelo, int pNumero)
        {
            // Worked length: 2 UF digits, 4 for yyMM, 14 for the CNPJ, 2 for the model, 3 for
            // "001", 9 for the number, 1 more, then 8 digits of the number make 43; the check
            // digit makes 44. Because of yyMM, the keys change from month to month.
            string chave = pUF + DateTime.Now.ToString("yyMM") + CnpjEmitente + pModelo + "001" + pNumero.ToString("000000000") + "1" + pNumero.ToString("00000000");
            // DigitoChave applies weights 2 to 9 from the right, cycling, and returns 11 minus the
            // weighted sum modulo 11, or 0 when that result is 10 or 11.
            return chave + TestesIntegracoes.DigitoChave(chave);
        }
    }
}
