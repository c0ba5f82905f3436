/*
 * Runs single passes of the document-processing service's integration routines over rows seeded
 * for group 1616, then checks what each pass writes back: log messages, attempt counters, status
 * columns and imported records. The constructor points the web-service settings of services 14 and
 * 33 at Substitutos, enables debug, warning and error logging, and clears the group's logs,
 * configuration and averbação rows. Every setting changed by the constructor or a test queues a
 * restoring statement in restaurar, which Dispose runs before the base cleanup. Tests use three
 * routes. Turno invokes a routine by name and polls a condition. Executar calls a Processar method
 * directly with rows loaded by the repository helpers. Averbar runs the averbação routine in a
 * thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Web.Script.Serialization;
using Repositorio.DAL.Contexto;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.Maintenance;
using Repositorio.Services.ProcessamentoDocumentoEletronico;
using Substitutos.Fiscal;
using Xunit;
using static Tests.Banco;
using static Tests.ServicoZaldeTor;

namespace Tests
{
    /// <summary>
    /// Serviço ZaldeTor (ProcessamentoDocumentoEletronico), threads de integração: um turno da rotina de cada família
    /// (ExecutarProcedimento*, Thread*) processa os registros pendentes do grupo 1616 pelos substitutos (o EDIWS do serviço
    /// 14 aponta para eles) e grava o resultado.
    /// </summary>
    public class ZaldeTorIntegracoesTestes : TestesServicosDeFora, IDisposable
    {
        /// <summary>
        /// Every seeded row and every cleanup or lookup query uses this group, so tests touch only
        /// their own data.
        /// </summary>
        private const int Grupo = 1616;
        /// <summary>
        /// Statements run in list order at Dispose. Parametro inserts at the front, so later
        /// changes are undone first; Add appends to the end.
        /// </summary>
        private readonly List<string> restaurar = new List<string>();

        public ZaldeTorIntegracoesTestes()
        {
            Processamento();
            Parametro("EDIWS_RaizUrl", Substitutos);
            // Saves the service-33 URL before overwriting it. Indexing [0] requires the parameter
            // row to exist.
            var urlEDIWS = Banco.Coluna("SELECT valorparametro FROM manutencao.gerenciamentoservico_parametro WHERE codigoservico = 33 AND nomeparametro = 'URLEDIWS'")[0];
            restaurar.Add($"UPDATE manutencao.gerenciamentoservico_parametro SET valorparametro = '{urlEDIWS}' WHERE codigoservico = 33 AND nomeparametro = 'URLEDIWS'");
            Banco.Parametro(33, "URLEDIWS", Substitutos);
            Parametro("logDebug", "true");
            Parametro("logWarning", "true");
            Parametro("logError", "true");
            // Empresa 1 gets key CHAVEWS1616 and empresa 2 an empty key. The REINF test relies on
            // the empty key to get its missing-key failure.
            Banco.Executar($@"DELETE FROM manutencao.logservico WHERE grupo = {Grupo}; DELETE FROM gerardocumentoautomatico_log WHERE grupo = {Grupo};
                DELETE FROM empresa_configuracao WHERE grupo = {Grupo}; DELETE FROM averbacaoseguro WHERE grupo = {Grupo};
                INSERT INTO empresa_configuracao (grupo, empresa, chaveacessowebservicedocumentoeletronico) VALUES ({Grupo}, 1, 'CHAVEWS1616'), ({Grupo}, 2, '');");
        }

        /// <summary>
        /// Because this class lists IDisposable again, the interface maps to this new Dispose, and
        /// xUnit's call lands here. Settings are restored first, then the base cleanup runs.
        /// </summary>
        public new void Dispose()
        {
            restaurar.ForEach(Banco.Executar);
            base.Dispose();
        }

        [Fact]
        public void GerenciamentoDeRiscoEPreGerenciamentoVaoAGerenciadora()
        {
            Banco.Executar($@"DELETE FROM gerenciamentorisco WHERE grupodocumentoorigem = {Grupo}; DELETE FROM gerardocumentoautomatico_pregerenciamentorisco WHERE grupo = {Grupo};
                INSERT INTO gerenciamentorisco (sequencia, grupodocumentoorigem, empresadocumentoorigem, filialdocumentoorigem, unidadedocumentoorigem,
                    usuariocodigoinclusao, situacao, dtinc, tipoemissao, tipoinclusao) VALUES (161601, {Grupo}, 1, 1, 1, 7, 1, now(), 1, 3);
                INSERT INTO gerardocumentoautomatico_pregerenciamentorisco (id, grupo, empresa, filial, unidade, codigousuario, situacao, dtinc)
                VALUES (161601, {Grupo}, 1, 1, 1, 7, 1, now());");

            // One pass of the routine must log both the risk request and the pre-management row
            // with the same id 161601 before the wait ends.
            Turno("ExecutarProcedimentoGerenciamentoRisco", () => Log("ProcessarGerenciamentoRisco", 161601) != null && Log("ProcessarPreGerenciamentoRisco", 161601) != null);

            Assert.Matches(@"^Solicitação de monitoramento 161601 enviada, SM \d{10}\.$", Log("ProcessarGerenciamentoRisco", 161601));
            Assert.Matches(@"^Solicitação de monitoramento 161601 enviada, SM \d{10}\.$", Log("ProcessarPreGerenciamentoRisco", 161601));
        }

        [Fact]
        public void GerenciamentoDeRiscoRecusadoContaATentativa()
        {
            Banco.Executar($@"DELETE FROM gerenciamentorisco WHERE grupodocumentoorigem = {Grupo};
                INSERT INTO gerenciamentorisco (sequencia, grupodocumentoorigem, empresadocumentoorigem, filialdocumentoorigem, unidadedocumentoorigem,
                    usuariocodigoinclusao, situacao, dtinc, tipoemissao) VALUES (161602, {Grupo}, 1, 1, 1, 7, 1, now(), 1);");
            // GerenciamentosRisco() is evaluated again for each call. The second pass therefore
            // gets the rows as the first pass left them.
            Executar((p, tr, log) => p.ProcessarGerenciamentoRisco(Grupo, 1, 1, GerenciamentosRisco(), tr, log));

            Executar((p, tr, log) => p.ProcessarGerenciamentoRisco(Grupo, 1, 1, GerenciamentosRisco(), tr, log));

            // After two passes the attempt counter is 1. The second pass logs that the request is
            // already being monitored instead of sending it again.
            Assert.Equal(1, Banco.Coluna("SELECT qtdtentativatransmissaogr FROM gerenciamentorisco WHERE sequencia = 161602")[0]);
            Assert.Equal("Solicitação 161602 já enviada (em monitoramento).", Banco.Coluna($"SELECT mensagem FROM gerardocumentoautomatico_log WHERE grupo = {Grupo} AND numero = 161602")[0]);
        }

        [Fact]
        public void GerenciamentoDeRiscoAprovadoEEncerradoNaGerenciadora()
        {
            Banco.Executar($@"DELETE FROM gerenciamentorisco WHERE grupodocumentoorigem = {Grupo};
                INSERT INTO gerenciamentorisco (sequencia, grupodocumentoorigem, empresadocumentoorigem, filialdocumentoorigem, unidadedocumentoorigem,
                    usuariocodigoinclusao, situacao, dtinc, dtemissao, tipoemissao, encerrarautomaticamente) VALUES (161603, {Grupo}, 1, 1, 1, 7, 3, now(), now(), 1, 1);");
            // A direct pass first handles the emitted request marked encerrarautomaticamente 1.
            // The closure routine's turn follows.
            Executar((p, tr, log) => p.ProcessarGerenciamentoRisco(Grupo, 1, 1, GerenciamentosRisco(), tr, log));

            // The wait accepts any change away from 1; the assertion then demands exactly 2.
            Turno("ThreadProcessarGerenciamentoRiscoEncerramento", () => (int)Banco.Coluna("SELECT encerrarautomaticamente FROM gerenciamentorisco WHERE sequencia = 161603")[0] != 1);

            Assert.Equal(2, Banco.Coluna("SELECT encerrarautomaticamente FROM gerenciamentorisco WHERE sequencia = 161603")[0]);
        }

        [Fact]
        public void TemperaturaEnviadaEViagemEncerradaNaGerenciadora()
        {
            // ON CONFLICT leaves an existing configuration row with id 1 untouched.
            Banco.Executar(@"INSERT INTO gerenciadoratemperatura_configuracao (id, token) VALUES (1, 'token-neokohm-16') ON CONFLICT (id) DO NOTHING;
                DELETE FROM gerenciamentotemperatura WHERE id IN (161601, 161602); DELETE FROM gerenciamentotemperatura_local WHERE idgerenciamentotemperatura IN (161601, 161602);
                DELETE FROM gerenciamentotemperatura_evento WHERE idgerenciamentotemperatura IN (161601, 161602);");
            // Both records share plate, limits and the Curitiba and São Paulo stops. Only 161602
            // is sent up front, so the turn below must send 161601 itself.
            foreach (long id in new[] { 161601, 161602 })
            {
                Banco.Executar($@"INSERT INTO gerenciamentotemperatura (id, grupo, empresa, placa, situacao, idgerenciadoratemperatura, numcarga, datainicial, datafinal,
                        tempminima, tempmaxima, temperaturacet) VALUES ({id}, {Grupo}, 1, 'TMP1A16', 1, 1, 'CARGA-{id}', now(), now() + interval '1 day', -18, -12, -15);
                    INSERT INTO gerenciamentotemperatura_local VALUES ({id}, 1, 1, 'Curitiba', 'PR'), ({id}, 2, 1, 'São Paulo', 'SP');");
            }
            new Repositorio.Services.SolreZo.GerenciamentoTemperatura(null, "ZaldeTor", "ServicoProcessarDocumentoEletronico").EnviarTemperatura(161602);
            // Queues an event of tipoevento 2 for the record already sent.
            Banco.Executar("INSERT INTO gerenciamentotemperatura_evento (id, idgerenciamentotemperatura, situacao, tipoevento) VALUES (161602, 161602, 1, 2)");

            // With a condition of true this turn has nothing to poll. Its effect on the event row
            // is checked through the next turn's condition.
            Turno("ExecutarProcedimentoGerenciamentoTemperaturaEncerramento", () => true);
            Turno("ExecutarProcedimentoGerenciamentoTemperatura", () => (int)Banco.Coluna("SELECT situacao FROM gerenciamentotemperatura WHERE id = 161601")[0] == 3
                && (int)Banco.Coluna("SELECT situacao FROM gerenciamentotemperatura_evento WHERE id = 161602")[0] == 3);

            // The stored detail for the send of 161601 begins with return code 200 and the load
            // number CARGA-161601.
            Assert.StartsWith("Sucesso. Código retorno: 200; NumCarga: CARGA-161601", (string)Banco.Coluna(
                "SELECT mensagemretornodetalhada FROM gerenciamentotemperatura_xml WHERE idgerenciamentotemperatura = 161601 AND metodo = 'EnviarTemperatura'")[0]);
            Assert.Equal(3, Banco.Coluna("SELECT situacao FROM gerenciamentotemperatura_evento WHERE id = 161602")[0]);
        }

        [Fact]
        public void PEFTransmitidoCompoeAsContasAPagarEConsultaATransacaoFinanceira()
        {
            // Seeds a contract with two parcels, 700.00 due today and 300.00 due in ten days. The
            // last financial-transaction query is set two days back.
            Banco.Executar($@"DELETE FROM pagamentoeletronicofrete WHERE grupo = {Grupo}; DELETE FROM pagamentoeletronicofrete_parcela WHERE grupo = {Grupo};
                DELETE FROM contaapagar WHERE grupo = {Grupo}; DELETE FROM administradorapef_configuracao WHERE grupo = {Grupo};
                INSERT INTO pagamentoeletronicofrete (grupo, empresa, sequencia, filial, unidade, codigousuario, dratevioi, dtinc, situacao, tipoinclusao)
                VALUES ({Grupo}, 1, 161601, 1, 1, 7, 2, now(), 0, 2);
                INSERT INTO pagamentoeletronicofrete_parcela (grupo, empresa, sequencia, numerodocumentoorigem, valor, dtvencimento)
                VALUES ({Grupo}, 1, 161601, 1616011, 700.00, now()::date), ({Grupo}, 1, 161601, 1616012, 300.00, now()::date + 10);
                INSERT INTO administradorapef_configuracao (grupo, empresa, codigo, dtultimaconsultatransacaofinanceira) VALUES ({Grupo}, 1, 178, now()::date - 2);");

            // The financial turn runs first. Its date moves from two days ago to yesterday, as the
            // wait below and the final assertion require.
            Turno("ExecutarProcedimentoPEF_TransacaoFinanceira", () => true);
            // ExecutarProcedimentoPEF must turn both parcels into payables before the wait ends.
            Turno("ExecutarProcedimentoPEF", () => Banco.Coluna($"SELECT count(*) FROM contaapagar WHERE grupo = {Grupo} AND sequenciapef = 161601")[0].Equals(2L)
                && Banco.Coluna($"SELECT dtultimaconsultatransacaofinanceira FROM administradorapef_configuracao WHERE grupo = {Grupo}")[0].Equals(DateTime.Today.AddDays(-1)));

            // The log holds the contract as grupo/empresa/sequencia, a protocol of E plus digits,
            // and a 12-digit CIOT.
            Assert.Matches(@"^Contrato de frete 1616/1/161601 enviado à administradora, protocolo E\d+, CIOT \d{12}\.$", Log("ProcessarPEF", 161601));
            // Each payable row carries the parcel number as sequencia, idparcelapef 1 or 2, and
            // the parcel value, as in 1616011:1:700.00.
            Assert.Equal(new object[] { "1616011:1:700.00", "1616012:2:300.00" }, Banco.Coluna($@"SELECT sequencia || ':' || idparcelapef || ':' || valor
                FROM contaapagar WHERE grupo = {Grupo} AND sequenciapef = 161601 ORDER BY sequencia").ToArray());
            Assert.Equal(DateTime.Today.AddDays(-1), Banco.Coluna($"SELECT dtultimaconsultatransacaofinanceira FROM administradorapef_configuracao WHERE grupo = {Grupo}")[0]);
        }

        [Fact]
        public void ConciliacaoFinanceiraComOEDIWSForaDoArNaoDaODiaPorConsultado()
        {
            Banco.Executar($@"DELETE FROM administradorapef_configuracao WHERE grupo = {Grupo};
                INSERT INTO administradorapef_configuracao (grupo, empresa, codigo, dtultimaconsultatransacaofinanceira) VALUES ({Grupo}, 1, 178, now()::date - 3);");
            // Points the root URL at a local port where the request cannot get through. The date
            // must stay three days back, so a failed query leaves the day open to be retried.
            Parametro("EDIWS_RaizUrl", "http://127.0.0.1:9/");

            Turno("ExecutarProcedimentoPEF_TransacaoFinanceira", () => true);

            Assert.Equal(DateTime.Today.AddDays(-3), Banco.Coluna($"SELECT dtultimaconsultatransacaofinanceira FROM administradorapef_configuracao WHERE grupo = {Grupo}")[0]);
        }

        [Fact]
        public void PEFComCIOTEncerradoNaAdministradora()
        {
            Banco.Executar($@"DELETE FROM pagamentoeletronicofrete WHERE grupo = {Grupo};
                INSERT INTO pagamentoeletronicofrete (grupo, empresa, sequencia, filial, unidade, codigousuario, dtinc, situacao, numerociot, encerrarautomaticamente)
                VALUES ({Grupo}, 1, 161602, 1, 1, 7, now(), 5, '161612345678', 1);");
            // A direct pass over the contract with CIOT 161612345678 comes before the closure
            // turn.
            Executar((p, tr, log) => p.ProcessarPEF(Grupo, 1, 1, Contratos(), tr, log));

            Turno("ExecutarProcedimentoPEFEncerramento", () => (int)Banco.Coluna("SELECT encerrarautomaticamente FROM pagamentoeletronicofrete WHERE sequencia = 161602")[0] != 1);

            // Coluna returns raw database values, so a null dtencerramento would arrive as
            // DBNull.Value.
            Assert.Equal(2, Banco.Coluna("SELECT encerrarautomaticamente FROM pagamentoeletronicofrete WHERE sequencia = 161602")[0]);
            Assert.NotEqual(DBNull.Value, Banco.Coluna("SELECT dtencerramento FROM pagamentoeletronicofrete WHERE sequencia = 161602")[0]);
            Assert.Equal("EncerrarContratoFrete: contrato 1616/1/161602 encerrado.", Log("ProcessarEncerrarPEF", 161602));
        }

        [Fact]
        public void ValePedagioPendenteTransmitidoAAdministradora()
        {
            // Sets situacaointerno to 1, so the voucher is pending transmission.
            ValePedagio(161601, 1);

            Turno("ExecutarProcedimentoValePedagio", () => Log("ProcessarValePedagio", 161601) != null);

            Assert.Matches(@"^Vale-pedágio 1-0-161601 \(grupo 1616, empresa 1, filial 1\) transmitido à administradora sob o nº \d+\.$", Log("ProcessarValePedagio", 161601));
            // The queue row's situacao moves from 1 to 2 once the voucher is transmitted.
            Assert.Equal(2, Banco.Coluna($"SELECT situacao FROM gerardocumentoautomatico_valepedagio WHERE grupo = {Grupo} AND sequenciadocumento = 161601")[0]);
        }

        [Fact]
        public void ValePedagioJaEmitidoSaiDaFilaSemTransmissao()
        {
            // With situacaointerno 2 the direct pass moves the queue row to 2 without transmitting
            // or logging anything.
            ValePedagio(161602, 2);

            Executar((p, tr, log) => p.ProcessarValePedagio(Grupo, 1, 1, FilaValePedagio(), tr, log));

            Assert.Equal(2, Banco.Coluna($"SELECT situacao FROM gerardocumentoautomatico_valepedagio WHERE grupo = {Grupo} AND sequenciadocumento = 161602")[0]);
            Assert.Null(Log("ProcessarValePedagio", 161602));
        }

        [Fact]
        public void SemPararImportaOExtratoDeCadaEmpresaAtiva()
        {
            // Seeds an active group with two active companies. One company has codigo 0.
            Banco.Executar($@"DELETE FROM grupo WHERE codigo = {Grupo}; DELETE FROM empresa WHERE grupo = {Grupo};
                INSERT INTO grupo (codigo, ativoinativo) VALUES ({Grupo}, 1);
                INSERT INTO empresa (grupo, codigo, nome, ativoinativo) VALUES ({Grupo}, 1, 'TRANSPORTES SEM PARAR', 1), ({Grupo}, 0, 'EMPRESA SEM CODIGO', 1);");
            // These rows are not in the constructor's cleanup, so Dispose removes them.
            restaurar.Add($"DELETE FROM grupo WHERE codigo = {Grupo}; DELETE FROM empresa WHERE grupo = {Grupo}");

            // The wait ends at exactly one ProcessarSemParar log row. The assertions show it
            // belongs to empresa 0, rejected as non-positive, while empresa 1 logs nothing.
            Turno("ThreadSemParar", () => Banco.Coluna($"SELECT count(*) FROM manutencao.logservico WHERE grupo = {Grupo} AND rotina LIKE '%.ProcessarSemParar'")[0].Equals(1L));

            Assert.Contains("Grupo e empresa devem ser positivos (grupo 1616, empresa 0)", (string)Banco.Coluna($"SELECT mensagem FROM manutencao.logservico WHERE grupo = {Grupo} AND empresa = 0")[0]);
            Assert.Empty(Banco.Coluna($"SELECT mensagem FROM manutencao.logservico WHERE grupo = {Grupo} AND empresa = 1"));
        }

        [Fact]
        public void REINFConsultaOFechamentoEProcessaOsLotesPendentes()
        {
            // Declarations 161601 and 161602 belong to empresa 1, version 1, situacao 2.
            // Declaration 161603 belongs to empresa 2, version 2, situacao 1.
            Banco.Executar($@"DELETE FROM reinf_declaracao WHERE grupo = {Grupo};
                INSERT INTO reinf_declaracao (idreinfdeclaracao, grupo, empresa, usuarioinclusao, versao, situacao) VALUES
                    (161601, {Grupo}, 1, 7, 1, 2), (161602, {Grupo}, 1, 7, 1, 2), (161603, {Grupo}, 2, 7, 2, 1);");
            // 161601 goes through EDIWS with empresa 1's key before the thread runs. The thread's
            // two warnings, checked below, concern 161602 and 161603.
            new SolreZo.EDIWS().ProcessaDeclaracaoReinf("CHAVEWS1616", "1616", "1", "161601", "7");

            Turno("ThreadREINF", () => Banco.Coluna($"SELECT sum(qtdtentativatransmissao) FROM reinf_declaracao WHERE grupo = {Grupo}")[0].Equals(2L)
                && Banco.Coluna($"SELECT count(*) FROM manutencao.logservico WHERE grupo = {Grupo} AND rotina LIKE '%.ProcessarLoteREINF'")[0].Equals(2L));

            // Ordering by message text puts the "Falha ao consultar" warning for empresa 2 first.
            var avisos = Banco.Coluna($"SELECT mensagem FROM manutencao.logservico WHERE grupo = {Grupo} AND rotina LIKE '%.ProcessarLoteREINF' ORDER BY mensagem").Cast<string>().ToList();
            // Empresa 2's empty key from the constructor produces this missing-key failure.
            Assert.StartsWith("Falha ao consultar REINF versão 2: Grupo: 1616, Empresa: 2, Mensagem: Chave de acesso ao web service não informada.", avisos[0]);
            Assert.Contains("declaração: 161602", avisos[1]);
            Assert.Contains("Mensagem: Declaração 161602 não enviada.", avisos[1]);
        }

        [Fact]
        public void GNREEnviaOsLotesPendentesEGuardaARecusa()
        {
            // Seeds two pending lots. Lot 161602 carries UF 'XX'.
            Banco.Executar($@"DELETE FROM documentoeletronicolote WHERE grupo = {Grupo};
                INSERT INTO documentoeletronicolote (grupo, empresa, uf, tipodocumento, numerolote, filial, unidade, situacao, dtinc) VALUES
                    ({Grupo}, 1, 'SP', 167, 161601, 1, 1, 1, now()), ({Grupo}, 1, 'XX', 167, 161602, 1, 1, 1, now());");

            // Each lot is attempted once, so the sum is 2, but only the lot with UF XX logs a
            // warning.
            Turno("ExecutarProcedimentoGNRE", () => Banco.Coluna($"SELECT sum(qtdtentativatransmissao) FROM documentoeletronicolote WHERE grupo = {Grupo}")[0].Equals(2L));

            var avisos = Banco.Coluna($"SELECT mensagem FROM manutencao.logservico WHERE grupo = {Grupo} AND rotina LIKE '%.ProcessarLote'").Cast<string>().ToList();
            Assert.Single(avisos);
            Assert.StartsWith("Falha ao processar emissão de GNRE para o lote: 161602 do Grupo: 1616, Empresa: 1 e UF: XX.", avisos[0]);
            Assert.EndsWith("Mensagem: UF favorecida inválida: XX.", avisos[0]);
        }

        [Fact]
        public void NNKoteMarcaNoPortalOsPedidosEntregues()
        {
            // Each codigopedido is group, empresa and id joined by dashes, as in 1616-1-161601.
            Banco.Executar($@"DELETE FROM cotacaoeletronica_proposta WHERE grupo = {Grupo};
                INSERT INTO cotacaoeletronica_proposta (id, grupo, empresa, filial, unidade, codigopedido, numeroordemcompra, dtentrega) VALUES
                    (161601, {Grupo}, 1, 1, 1, '{Grupo}-1-161601', 501, now()), (161602, {Grupo}, 1, 1, 1, '{Grupo}-1-161602', 502, now());");
            // Only proposal 161601 goes through the portal's send, approve and close calls. 161602
            // stays unknown to the portal.
            var portal = new SolreZo.CotacaoEletronica();
            portal.EnviarCotacaoEletronica("1616", "1", "161601");
            portal.AprovarCotacaoEletronica("7");
            portal.FecharCotacaoEletronica("7");

            // 161601 keeps 0 delivery attempts. 161602 gets one failed attempt.
            Turno("ThreadNNKote", () => (int)Banco.Coluna("SELECT qtdtentativasentregaautomatico FROM cotacaoeletronica_proposta WHERE id = 161602")[0] == 1);

            Assert.Equal(0, Banco.Coluna("SELECT qtdtentativasentregaautomatico FROM cotacaoeletronica_proposta WHERE id = 161601")[0]);
            // The expected text ends in two periods, as the logged message is written.
            Assert.EndsWith("Mensagem: Pedido 1616-1-161602 não existe no portal..", Log("Processar99KoteNotasEntregues", 161602));
        }

        [Fact]
        public void FusionEnviaEntregasConfirmaCargasEImportaAsOcorrencias()
        {
            // The conhecimento row, number 161601, is the document the imported event must attach
            // to.
            Banco.Executar($@"DELETE FROM integracaofusion_entrega WHERE grupo = {Grupo}; DELETE FROM integracaofusion_carga WHERE grupo = {Grupo};
                DELETE FROM integracaofusion_configuracao WHERE grupo = {Grupo}; DELETE FROM conhecimento WHERE grupo = {Grupo};
                DELETE FROM ocorrencia_integracaoplataforma WHERE grupo = {Grupo};
                INSERT INTO integracaofusion_entrega (id, situacaointegracao, grupo, empresa) VALUES (161601, 1, {Grupo}, 1), (161602, 1, {Grupo}, 1);
                INSERT INTO integracaofusion_carga (id, situacao, situacaoconfirmacaofusion, numerovinculado, grupo, empresa)
                VALUES (161600101, 2, 1, 1, {Grupo}, 1), (161600199, 2, 1, 1, {Grupo}, 1);
                INSERT INTO integracaofusion_configuracao VALUES ({Grupo}, 1, '{Substitutos}Fusiontrak/FusiontrakWSService', 'zaldetor1616', 'segredo-fusion');
                INSERT INTO conhecimento (grupo, empresa, filial, unidade, diferenciadornumero, serie, numero) VALUES ({Grupo}, 1, 1, 1, 0, 1, 161601);");
            // The configuration row holds this test's endpoint and login, so Dispose deletes it
            // again.
            restaurar.Add($"DELETE FROM integracaofusion_configuracao WHERE grupo = {Grupo}");
            // Sends delivery 161602 and fetches the cargos before the turn. Only that delivery and
            // cargo 161600199 then get an attempt, as asserted below.
            new SolreZo.Fusion().EnviarEntrega("161602");
            new SolreZo.Fusion().BuscarCargas("1616", "1");
            using (var cliente = new WebClient())
            {
                // The order string's fields match the conhecimento row: grupo 1616, empresa 1,
                // filial 1, unidade 1, diferenciadornumero 0, serie 1, numero 161601.
                cliente.UploadString(Substitutos + "Fusiontrak/eventos", new JavaScriptSerializer().Serialize(new { usuario = "zaldetor1616", senha = "segredo-fusion",
                    t32_seq_pedido_erp = "1616-1-1-1-0-1-161601", t15_tipo = "1", t15_dataHora = "2026-03-02T10:30:00" }));
            }
            Parametro("processarImportacaoOcorrenciaFusion", "true");
            // Resetting the last imported id to 0 lets the import read this event. The final
            // assertion expects the id to have moved.
            Parametro("UltimoIDImportadoObtemEventos", "0");

            // Waits for one imported occurrence, one delivery attempt and one cargo attempt.
            Turno("ExecutarProcedimentoIntegracaoFusion", () => Banco.Coluna($"SELECT count(*) FROM ocorrencia_integracaoplataforma WHERE grupo = {Grupo}")[0].Equals(1L)
                && Banco.Coluna($"SELECT sum(qtdtentativatransmissao) FROM integracaofusion_entrega WHERE grupo = {Grupo}")[0].Equals(1L)
                && Banco.Coluna($"SELECT sum(qtdtentativatransmissao) FROM integracaofusion_carga WHERE grupo = {Grupo}")[0].Equals(1L));

            Assert.Equal(1, Banco.Coluna("SELECT qtdtentativatransmissao FROM integracaofusion_entrega WHERE id = 161602")[0]);
            Assert.Equal(1, Banco.Coluna("SELECT qtdtentativatransmissao FROM integracaofusion_carga WHERE id = 161600199")[0]);
            Assert.Equal(new DateTime(2026, 3, 2, 10, 30, 0), Banco.Coluna($"SELECT dthrocorrencia FROM ocorrencia_integracaoplataforma WHERE grupo = {Grupo} AND numero = 161601 AND idtipo = 1")[0]);
            Assert.NotEqual("0", Banco.Coluna("SELECT valorparametro FROM manutencao.gerenciamentoservico_parametro WHERE codigoservico = 14 AND nomeparametro = 'UltimoIDImportadoObtemEventos'")[0]);
        }

        [Fact]
        public void MercadoLivreImportaAUnidadeEVinculaAsNFeAColeta()
        {
            // Builds an NF-e access key for today and the given issuer CNPJ. The key links the
            // XML, the stored document and the collection row.
            string nfe = DocumentoFiscal.Chave(DateTime.Today, DocumentoFiscal.Cnpj("161600010001"), 55, 1, 161601);
            // Deletes run from detail tables up to integracaomercadolivre before the rows are
            // inserted again.
            Banco.Executar($@"DELETE FROM cadastrointegracao WHERE id = 161601; DELETE FROM url WHERE idcadastrointegracao = 161601;
                DELETE FROM integracaomercadolivre_detalhedocumento WHERE idintegmerclivre = 161601; DELETE FROM integracaomercadolivre_detalhe WHERE idintegmerclivre = 161601;
                DELETE FROM integracaomercadolivre WHERE id = 161601; DELETE FROM xmldocumentoeletronico WHERE chaveacesso = '{nfe}'; DELETE FROM gerarcoletaautomatico WHERE chaveacesso = '{nfe}';
                INSERT INTO cadastrointegracao (id, tipointegracao, ambiente, usuario, senha) VALUES (161601, 44, 1, '161601', 'segredo-ml');
                INSERT INTO url (idcadastrointegracao, tipo, ambiente, urlws) VALUES (161601, 1, 1, '{Substitutos}MercadoLivre');
                INSERT INTO integracaomercadolivre (id, grupo, empresa, filial, idcadastrointegracao, situacao, tipooperacao, handlingunit, situacaovinculodocumento)
                VALUES (161601, {Grupo}, 1, 1, 161601, 1, 2, 161601, 1);");
            using (var cliente = new WebClient())
            {
                // Posts handling unit 161601 with one shipment whose XML is an NF-e under the key
                // above.
                cliente.UploadString(Substitutos + "MercadoLivre/handling_units", new JavaScriptSerializer().Serialize(new { id = "161601", channel = "FF", facility_id = "BRSP01",
                    details = new[] { new { shipment_id = 1616011, tracking_number = "BR1616011", weight = 2.5, status = "shipped", xml = DocumentoFiscal.NFe(nfe, DateTime.Today, DocumentoFiscal.Cnpj("161600020001")) } } }));
            }

            // Two passes are needed. The first imports the unit (situacao 1 to 2), and the second
            // links its documents (situacaovinculodocumento 1 to 2).
            Turno("ExecutarProcedimentoIntegracaoMercadoLivre", () => (int)Banco.Coluna("SELECT situacao FROM integracaomercadolivre WHERE id = 161601")[0] == 2);
            Turno("ExecutarProcedimentoIntegracaoMercadoLivre", () => (int)Banco.Coluna("SELECT situacaovinculodocumento FROM integracaomercadolivre WHERE id = 161601")[0] == 2);

            // unnest returns grupo, empresa and situacao as three rows in array order, which are
            // compared with 1616, 1 and 1.
            Assert.Equal(new object[] { Grupo, 1, 1 }, Banco.Coluna($"SELECT unnest(ARRAY[grupo, empresa, situacao]) FROM gerarcoletaautomatico WHERE chaveacesso = '{nfe}'").ToArray());
        }

        [Fact]
        public void AverbacaoPendenteAverbadaComProtocolo()
        {
            // Adds a pending averbação with no earlier return XML.
            Averbacao(161601, 1, null);

            Averbar(() => Log("AverbarDocumento", 161601) != null);

            // The message ends with a 22-digit protocol.
            Assert.Matches(@"^Documento averbado, averbação seguro grupo: 1616, empresa: 1, sequencia: 161601, Mensagem de retorno: .*protocolo \d{22}\.$", Log("AverbarDocumento", 161601));
        }

        [Fact]
        public void AverbacaoComErroRepetidaSoQuandoOCodigoPedeNovaTentativa()
        {
            // Error code A1616 is listed with servicoreprocessarerro 1. ON CONFLICT keeps a
            // leftover row from failing the insert, and Dispose removes the row.
            Banco.Executar("INSERT INTO averbacaoseguro_listaerro (codigoerroadministradora, servicoreprocessarerro) VALUES ('A1616', 1) ON CONFLICT DO NOTHING");
            restaurar.Add("DELETE FROM averbacaoseguro_listaerro WHERE codigoerroadministradora = 'A1616'");
            // 161602's previous return carries the listed code A1616. 161603 carries B1616, which
            // is not listed.
            Averbacao(161602, 3, "<ERRO><CODIGO>A1616</CODIGO><DESCRICAO>Seguradora fora do ar</DESCRICAO></ERRO>");
            Averbacao(161603, 3, "<ERRO><CODIGO>B1616</CODIGO><DESCRICAO>Apólice vencida</DESCRICAO></ERRO>");

            // Waits until 161602 is averbado and 161603 shows one attempt.
            Averbar(() => Log("AverbarDocumento", 161602) != null
                && (int)Banco.Coluna("SELECT qtdtentativatransmissao FROM averbacaoseguro WHERE sequencia = 161603")[0] == 1);

            Assert.StartsWith("Documento averbado, averbação seguro grupo: 1616, empresa: 1, sequencia: 161602", Log("AverbarDocumento", 161602));
            Assert.Null(Log("AverbarDocumento", 161603));
            Assert.Equal(1, Banco.Coluna("SELECT qtdtentativatransmissao FROM averbacaoseguro WHERE sequencia = 161603")[0]);
        }

        private void Parametro(string pNome, string pValor)
        {
            // Reads the current value before overwriting it. Insert(0) makes restores run newest
            // first. For example, EDIWS_RaizUrl is set in the constructor and again in the
            // conciliação test; Dispose writes back the constructor's value first, then the
            // original.
            var original = Banco.Coluna($"SELECT valorparametro FROM manutencao.gerenciamentoservico_parametro WHERE codigoservico = 14 AND nomeparametro = '{pNome}'")[0];
            restaurar.Insert(0, $"UPDATE manutencao.gerenciamentoservico_parametro SET valorparametro = '{original}' WHERE codigoservico = 14 AND nomeparametro = '{pNome}'");
            Banco.Parametro(14, pNome, pValor);
        }

        /// <summary>
        /// Roda um turno da rotina da thread (o parâmetro que a repete está desligado) e espera a condição (até 10 segundos)
        /// enquanto as threads que ela iniciou terminam.
        /// </summary>
        private static void Turno(string pRotina, Func<bool> pConcluido)
        {
            // Looks the routine up by name among public and non-public instance methods. An
            // unknown name gives null and fails at Invoke.
            var rotina = typeof(ProcessamentoDocumentoEletronico).GetMethod(pRotina, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // Passes null for every parameter the routine declares.
            rotina.Invoke(Processamento(), rotina.GetParameters().Select(x => (object)null).ToArray());
            Aguardar(pConcluido);
        }

        /// <summary>
        /// Averbação de CT-e ligada: a rotina roda numa thread (entre os turnos ela espera o intervalo) até a condição valer.
        /// </summary>
        private static void Averbar(Func<bool> pConcluido)
        {
            var processamento = Processamento();
            // Averbação runs only with this flag set on the service's parameters.
            processamento.ParametroSistema.processarAverbacaoCTe = true;
            // A background thread does not keep the test process alive after the run.
            new Thread(processamento.ExecutarProcedimentoAverbacao) { IsBackground = true }.Start();
            Aguardar(pConcluido);
            // bNonStop is cleared only after the condition holds, so the routine keeps cycling
            // while the test polls.
            processamento.bNonStop = false;
        }

        /// <summary>
        /// Mensagem mais recente do log do serviço da rotina (fim do nome) para o registro do grupo.
        /// </summary>
        private static string Log(string pRotina, long pSequencia)
        {
            // Returns the newest message by sequencia. FirstOrDefault gives null when nothing was
            // logged, which tests check with Assert.Null or != null.
            return (string)Banco.Coluna($@"SELECT mensagem FROM manutencao.logservico WHERE grupo = {Grupo} AND numerosequencia = {pSequencia}
                AND rotina LIKE '%.{pRotina}' ORDER BY sequencia DESC LIMIT 1").FirstOrDefault();
        }

        private static List<gerenciamentorisco> GerenciamentosRisco()
        {
            // ToList runs the query inside the using blocks, before the context and transaction
            // are disposed.
            using (var tr = new Transacao())
            using (var repositorio = new Repositorio.DAL.Repositorios.gerenciamentoriscoRepositorio(tr.getContext()))
            {
                return repositorio.Get(x => x.grupodocumentoorigem == Grupo).ToList();
            }
        }

        private static List<pagamentoeletronicofrete> Contratos()
        {
            using (var tr = new Transacao())
            using (var repositorio = new Repositorio.DAL.Repositorios.pagamentoeletronicofreteRepositorio(tr.getContext()))
            {
                return repositorio.Get(x => x.grupo == Grupo).ToList();
            }
        }

        private static List<gerardocumentoautomatico_valepedagio> FilaValePedagio()
        {
            using (var tr = new Transacao())
            using (var repositorio = new Repositorio.DAL.Repositorios.gerardocumentoautomatico_valepedagioRepositorio(tr.getContext()))
            {
                return repositorio.Get(x => x.grupo == Grupo).ToList();
            }
        }

        /// <summary>
        /// Vale-pedágio da filial 1 na situação interna informada, pendente na fila de transmissão.
        /// </summary>
        private static void ValePedagio(int pSequencia, int pSituacaoInterno)
        {
            // Clears both tables for the group first. Each call thus leaves exactly one queue row,
            // with situacao 1 and sequencia equal to the voucher's sequence.
            Banco.Executar($@"DELETE FROM gerardocumentoautomatico_valepedagio WHERE grupo = {Grupo}; DELETE FROM valepedagio WHERE grupo = {Grupo};
                INSERT INTO valepedagio (grupo, empresa, filial, unidade, diferenciadorsequencia, sequencia, usuarioemissor, situacaointerno)
                VALUES ({Grupo}, 1, 1, 1, 0, {pSequencia}, 7, {pSituacaoInterno});
                INSERT INTO gerardocumentoautomatico_valepedagio (sequencia, grupo, empresa, filial, unidade, diferenciadorsequencia, sequenciadocumento, situacao, dtinc)
                VALUES ({pSequencia}, {Grupo}, 1, 1, 1, 0, {pSequencia}, 1, now());");
        }

        /// <summary>
        /// Averbação de CT-e da filial 1 na situação informada, com o XML do retorno anterior.
        /// </summary>
        private static void Averbacao(long pSequencia, int pSituacao, string pXmlRetorno)
        {
            // A null XML is written as SQL NULL; any other value becomes a quoted literal.
            Banco.Executar($@"INSERT INTO averbacaoseguro (sequencia, tipodocumento, dtemissaodocumento, dtinc, situacao, xmlretorno, grupo, empresa, filialdocumento, unidadedocumento,
                    diferenciadornumerodocumento, seriedocumento, numerodocumento, usuarioemissor)
                VALUES ({pSequencia}, 6, now(), now(), {pSituacao}, {(pXmlRetorno == null ? "NULL" : "'" + pXmlRetorno + "'")}, {Grupo}, 1, 1, 1, 0, 1, {pSequencia}, 7);");
        }
    }
}
