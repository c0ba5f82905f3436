/*
 * Drives the fleet-advance service through its send, pay, pay-marked and status calls, then checks
 * the service's replies and the rows it leaves in the electronic-freight tables. Each test seeds
 * one contract under group 1101 with its own sequence, so tests never share rows. Parcel numbers
 * are that sequence followed by the parcel digit: contract 110101 and parcel 1 give 1101011.
 * Inside a test the calls run in a fixed order: send first, then pay or status.
 */
using Xunit;
using static Tests.Banco;

namespace Tests
{
    /// <summary>
    /// IntegracaoAdiantamentoFrota.svc: o adiantamento de frota própria vai à administradora que o contrato indica
    /// (GPS/Pamcard, Target ou Extratta; os substitutos, neste processo).
    /// </summary>
    public class IntegracaoAdiantamentoFrotaTestes : TestesPEF
    {
        /// <summary>
        /// xUnit builds a new class instance for each fact, so each test gets its own service
        /// object.
        /// </summary>
        private readonly SolreZo.IntegracaoAdiantamentoFrota servico = new SolreZo.IntegracaoAdiantamentoFrota();

        [Fact]
        public void AdiantamentoPelaPamcardIncluiAViagemEPagaAParcela()
        {
            // Contract 110101 is the one the pay and status calls below address through parcel
            // 1101011.
            CriarContrato(110101, 0);

            var envio = servico.EnviarAdiantamentoFrotaPropria("1101", "1", "110101");
            var pagamento = servico.PagarAdiantamentoFrotaPropria("1101", "1", "1101", "1", "1101011");
            var situacao = servico.ConsultarSituacaoAdiantamentoFrotaPropria("1101", "1", "1101", "1", "1101011");

            Assert.True(envio.sucesso, envio.mensagem);
            Assert.StartsWith("7", (string)Valor("SELECT idviagemadministradora FROM pagamentoeletronicofrete WHERE grupo = 1101 AND sequencia = 110101"));
            // The parcel key in the earliest stored outgoing file is 1101011 left-padded with
            // zeros to nine digits, 001101011. ORDER BY sequenciaarquivo LIMIT 1 picks that first
            // file.
            Assert.Contains("<key>viagem.parcela1.numero.cliente</key><value>001101011</value>", (string)Valor("SELECT arquivoenvio FROM pagamentoeletronicofrete_arquivo WHERE grupo = 1101 AND sequencia = 110101 ORDER BY sequenciaarquivo LIMIT 1"));
            Assert.True(pagamento.sucesso, pagamento.mensagem);
            Assert.True(situacao.sucesso, situacao.mensagem);
            Assert.Equal("3", situacao.codigoSituacaoAdministradora);
        }

        [Fact]
        public void AdiantamentoPelaTargetFicaAguardandoAteOPagamentoManual()
        {
            // This contract also passes pTipoEfetivacao 2. With it, the status reads "1" right
            // after sending and turns "3" only once PagarAdiantamentoFrotaPropria has run.
            CriarContrato(110102, 173, pTipoEfetivacao: 2);

            var envio = servico.EnviarAdiantamentoFrotaPropria("1101", "1", "110102");
            var aguardando = servico.ConsultarSituacaoAdiantamentoFrotaPropria("1101", "1", "1101", "1", "1101021");
            var pagamento = servico.PagarAdiantamentoFrotaPropria("1101", "1", "1101", "1", "1101021");
            var paga = servico.ConsultarSituacaoAdiantamentoFrotaPropria("1101", "1", "1101", "1", "1101021");

            Assert.True(envio.sucesso, envio.mensagem);
            Assert.Equal("1", aguardando.codigoSituacaoAdministradora);
            Assert.True(pagamento.sucesso, pagamento.mensagem);
            Assert.Equal("3", paga.codigoSituacaoAdministradora);
        }

        [Fact]
        public void AdiantamentoPelaExtrattaIntegraCadastrosEViagemELiquidaAParcela()
        {
            CriarContrato(110103, 2);

            var envio = servico.EnviarAdiantamentoFrotaPropria("1101", "1", "110103");
            // The marked payment takes the contract sequence 110103, not a parcel number, and
            // returns one result per item. The assertion below needs only one of them to succeed
            // with the liquidation message.
            var marcadas = servico.PagarAdiantamentoFrotaPropriaMarcadas("1101", "1", "1101", "1", "110103");
            var situacao = servico.ConsultarSituacaoAdiantamentoFrotaPropria("1101", "1", "1101", "1", "1101031");

            Assert.True(envio.sucesso, envio.mensagem);
            Assert.NotNull(Valor("SELECT idparcelaadministradora FROM pagamentoeletronicofrete_parcela WHERE grupo = 1101 AND sequencia = 110103"));
            Assert.Contains(marcadas, x => x.sucesso && x.mensagem == "Liquidação de parcela realizada com sucesso!");
            // After liquidation the parcel row carries a payment protocol beginning with "PGT".
            Assert.StartsWith("PGT", (string)Valor("SELECT protocolopagamento FROM pagamentoeletronicofrete_parcela WHERE grupo = 1101 AND sequencia = 110103"));
            Assert.Equal("3", situacao.codigoSituacaoAdministradora);
        }

        [Fact]
        public void AdiantamentoESaldoPelaExtrattaGuardamCadaUmOSeuEvento()
        {
            CriarContrato(110106, 2);
            // Adds parcel 2 of contract 110106 (number 1101062), both as a payable due in five
            // days and as a parcel row, before sending. The send then covers two parcels, and a
            // distinct-id count of 2 shows each got its own administrator id.
            Banco.Executar(@"INSERT INTO contaapagar (grupo, empresa, filial, unidade, sequencia, sequenciapef, idparcelapef, tipodocumentoorigem, valor, dtvencimento, usuariomark)
                VALUES (1101, 1, 1101, 1, 1101062, 110106, 1101062, 51, 500, now() + interval '5 days', 110106);
                INSERT INTO pagamentoeletronicofrete_parcela (grupo, empresa, sequencia, numerodocumentoorigem, tipocalculo, tipoefetivacao, situacao) VALUES (1101, 1, 110106, 1101062, 2, 1, 1)");

            var envio = servico.EnviarAdiantamentoFrotaPropria("1101", "1", "110106");
            // The second parcel is paid by its own number, 1101062, right after the send.
            var saldo = servico.PagarAdiantamentoFrotaPropria("1101", "1", "1101", "1", "1101062");

            Assert.True(envio.sucesso, envio.mensagem);
            Assert.Equal(2L, Valor("SELECT count(DISTINCT idparcelaadministradora) FROM pagamentoeletronicofrete_parcela WHERE grupo = 1101 AND sequencia = 110106"));
            Assert.True(saldo.sucesso, saldo.mensagem);
        }

        [Fact]
        public void AdministradoraQueOContratoNaoConheceNaoEHomologada()
        {
            // This contract carries administrator code 99. The send must refuse it with the
            // not-homologated message rather than fail some other way.
            CriarContrato(110104, 99);

            var retorno = servico.EnviarAdiantamentoFrotaPropria("1101", "1", "110104");

            Assert.False(retorno.sucesso);
            Assert.Equal("Processo Abortado! Método não homologado para administradora.", retorno.mensagem);
        }

        [Fact]
        public void RecusaDaAdministradoraVoltaNaMensagemEFicaRegistrada()
        {
            // The card number given to the contract is echoed in the returned message. The
            // rejection text is also stored in pagamentoeletronicofrete_retorno.
            CriarContrato(110105, 0, "6062821100000019");

            var retorno = servico.EnviarAdiantamentoFrotaPropria("1101", "1", "110105");

            Assert.False(retorno.sucesso);
            Assert.Contains("Número de cartão inválido: 6062821100000019", retorno.mensagem);
            Assert.Contains("Número de cartão inválido", (string)Valor("SELECT mensagemretornoadministradora FROM pagamentoeletronicofrete_retorno WHERE grupo = 1101 AND sequencia = 110105"));
        }
    }
}
