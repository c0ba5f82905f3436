/*
 * Tests the routine that sends pending CT-e insurance registrations, using one averbacaoseguro row
 * of group 2103. The constructor sets the logDebug parameter of service 14 and seeds that row, and
 * each test sets the company web-service key. Averbar then runs the routine and returns the newest
 * log message for that row.
 */
using Repositorio.Services.Maintenance;
using Xunit;
using static Tests.Banco;

namespace Tests
{
    /// <summary>
    /// AverbacaoService (Averbacao.VerificarAverbacaoPendente): averbações de CT-e pendentes enviadas ao EDIWS Averbacao
    /// (substituto neste processo). O resultado fica no log do ZaldeTor (serviço 14), como a rotina o grava.
    /// </summary>
    public class AverbacaoTestes : TestesServicosWindows
    {
        /// <summary>
        /// The base constructor receives a delegate that instantiates AverbacaoService and
        /// ZaldeTor, together with the numbers 3 and 14.
        /// </summary>
        public AverbacaoTestes()
            : base(() => { new AverbacaoService("AverbacaoService", "ServicoAverbacao"); new ZaldeTor("ZaldeTor", "ServicoProcessarDocumentoEletronico"); }, 3, 14)
        {
            Parametro(14, "logDebug", "true");
            // The seeded row is a type 6 document with situacao 1, emitted a day ago and included
            // 30 minutes ago. Earlier rows, configuration and logs of group 2103 are removed
            // first, so the log query sees only this run.
            Banco.Executar(@"
                DELETE FROM averbacaoseguro WHERE grupo = 2103; DELETE FROM manifesto_composicao WHERE grupo = 2103;
                DELETE FROM empresa_configuracao WHERE grupo = 2103; DELETE FROM manutencao.logservico WHERE grupo = 2103;
                INSERT INTO averbacaoseguro (sequencia, tipodocumento, dtemissaodocumento, dtinc, situacao, grupo, empresa, filialdocumento, unidadedocumento,
                    diferenciadornumerodocumento, seriedocumento, numerodocumento)
                VALUES (2103001, 6, now() - interval '1 day', now() - interval '30 minutes', 1, 2103, 1, 1, 1, 0, 1, 701);");
        }

        private static string Averbar()
        {
            // A fresh AverbacaoService supplies the URL, the inclusion minutes and the days back.
            // The days value is negated before it is passed to Averbacao.
            var parametros = new AverbacaoService("AverbacaoService", "ServicoAverbacao");
            new Repositorio.Services.Averbacao.Averbacao(parametros.UrlAverbacao, parametros.MinutosInclusao, -parametros.DiasAnterior).VerificarAverbacaoPendente();
            // Takes the newest entry by log sequence; the cast yields null when no entry exists
            // for 2103001.
            return (string)Valor("SELECT mensagem FROM manutencao.logservico WHERE grupo = 2103 AND numerosequencia = 2103001 ORDER BY sequencia DESC LIMIT 1");
        }

        [Fact]
        public void AverbacaoPendenteEnviadaAoEDIWSVoltaComOProtocolo()
        {
            Banco.Executar("INSERT INTO empresa_configuracao (grupo, empresa, chaveacessowebservicedocumentoeletronico) VALUES (2103, 1, 'CHAVE-WS-2103')");

            var mensagem = Averbar();

            Assert.StartsWith("Documento averbado, averbação seguro grupo: 2103, empresa: 1, sequencia: 2103001", mensagem);
            Assert.Matches(@"Averbação da sequência 2103001 \(grupo 2103, empresa 1\) realizada, protocolo \d{22}\.", mensagem);
        }

        [Fact]
        public void AverbacaoSemChaveDoWebServiceERecusada()
        {
            // Here the configuration row exists but its key is an empty string, and that is the
            // case the refusal message below is expected for.
            Banco.Executar("INSERT INTO empresa_configuracao (grupo, empresa, chaveacessowebservicedocumentoeletronico) VALUES (2103, 1, '')");

            var mensagem = Averbar();

            Assert.StartsWith("Erro processamento, averbação seguro grupo: 2103, empresa: 1, sequencia: 2103001", mensagem);
            Assert.EndsWith("Chave de acesso ao web service não informada.", mensagem);
        }
    }
}
