/*
 * Tests the bank collection of the financial API against the bank endpoint at Url. A static
 * constructor seeds group 13 once: the company, branch 1301, a client, an integration whose
 * homologation URL and token URL point at Url, and a cedente account with the agreement number.
 * Each test that needs a fatura inserts its own sequence through Fatura. Transmitir then loads
 * that fatura and the account inside a Transacao and runs one Transmissao call. Assertions read
 * the JSON inside the returned mensagem and the rows left in fatura_historico. Two tests instead
 * go through the licensed entry points, Cobranca1 and a self-hosted ApiFinanceiro service, and
 * expect refusal.
 */
using System;
using System.Net;
using System.ServiceModel.Web;
using System.Threading.Tasks;
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.Repositorios;
using Repositorio.Entidades.SolreZo.ApiFinanceiro;
using Repositorio.Services.SolreZo.ApiFinanceiro.Cobranca.BancoBrasil;
using Xunit;

namespace Tests
{
    /// <summary>
    /// ApiFinanceiro (Financeiro.svc): a cobrança no Banco do Brasil (o substituto de stubs/Substitutos, neste processo).
    /// A licença recusa a API; o envio ao banco (Transmissao/ComunicacaoBanco) é testado atrás dela.
    /// </summary>
    public class ApiFinanceiroTestes : TestesSubstitutos
    {
        /// <summary>
        /// Agreement number. A valid nosso número is "000", these seven digits and a ten-digit
        /// sequence; for example, sequence 1301 gives 00031285570000001301, the number asserted
        /// after registering.
        /// </summary>
        private const string Convenio = "3128557";

        /// <summary>
        /// Runs once, before the class is first used. Deleting the group 13 rows first lets a rerun
        /// insert the same keys without duplicate-key errors. The agreement and Url are
        /// interpolated into the SQL, with the token URL taken without its trailing slash.
        /// </summary>
        static ApiFinanceiroTestes()
        {
            Banco.Executar($@"DELETE FROM filial WHERE grupo = 13; DELETE FROM empresa WHERE grupo = 13; DELETE FROM cadastro WHERE codigo = '44555666000181';
                DELETE FROM tipointegracao WHERE id = 1301; DELETE FROM cadastrointegracao WHERE id = 1301; DELETE FROM banco_conta_cedente WHERE grupo = 13;
                INSERT INTO empresa (grupo, codigo, nome, cnpj) VALUES (13, 13, 'Transportes Treze', '11222333');
                INSERT INTO filial (grupo, empresa, codigo, cnpj) VALUES (13, 13, 1301, '11222333000181');
                INSERT INTO cadastro (codigo, tipo, razaosocial, endereco, numero, cep, cidade, bairro, uf, fone)
                VALUES ('44555666000181', 2, 'Cliente Treze Ltda', 'Rua 13', 1301, 74000000, 'Goiânia', 'Centro', 'GO', '(62) 3313-1313');
                INSERT INTO tipointegracao (id, urlwebserviceproducao, urlwebservicehomologacao) VALUES (1301, 'https://api.bb.com.br/cobrancas/v2', '{Url}cobrancas/v2');
                INSERT INTO cadastrointegracao (id, ambiente, tipointegracao, wsoauth2accesstokenurl, wsoauth2clientid, wsoauth2clientsecret, applicationkey)
                VALUES (1301, 2, 1301, '{Url.TrimEnd('/')}', 'cliente13', 'segredo13', 'chave13');
                INSERT INTO banco_conta_cedente (grupo, empresa, banco, agencia, conta, codigocedente, modalidadecobranca, codigoconvenio, idcadastrointegracao,
                    codigooperacao, codigocarteira, instrucaoprotesto, tipodocumento, gerarnuerodocumentocomposto, codigodesconto, codigojurosmora)
                VALUES (13, 13, 1, '1234', '56789', '56789', '17', '{Convenio}', 1301, '35', '1', '3', '2', 1, '0', '3')");
        }

        /// <summary>
        /// Fatura pSequencia da filial 1301, a receber pelo Banco do Brasil com o nosso número informado.
        /// </summary>
        private static void Fatura(int pSequencia, string pNossoNumero)
        {
            // Deletes the fatura and its history before inserting, so the history assertions see
            // only rows written by the current test. The fatura is issued today, due in 30 days,
            // for 150.75, on the same bank, agency, account and modality as the seeded cedente
            // account.
            Banco.Executar($@"DELETE FROM fatura WHERE grupo = 13 AND sequencia = {pSequencia}; DELETE FROM fatura_historico WHERE grupo = 13 AND sequencia = {pSequencia};
                INSERT INTO fatura (grupo, empresa, filial, unidade, sequencia, cliente, banco, agencia, conta, codigocedente, modalidadecobranca, posicaocnab,
                    nossonumero, numero, dtemissao, dtvencimento, valorimpressao, valordescontosconcedidos, valordiarioatraso, percentualmulta)
                VALUES (13, 13, 1301, 1, {pSequencia}, '44555666000181', 1, '1234', '56789', '56789', '17', 1,
                    '{pNossoNumero}', {pSequencia}, current_date, current_date + 30, 150.75, 0, 0.05, 2)");
        }

        /// <summary>
        /// Loads the fatura and the cedente account through the repositories with the same keys the
        /// SQL seeded, and hands them to the operation together with a new Transmissao and the open
        /// Transacao.
        /// </summary>
        private static retornoWsFinanceiro Transmitir(int pSequencia, Func<Transmissao, Transacao, fatura, banco_conta_cedente, Task<retornoWsFinanceiro>> pOperacao)
        {
            using (var transacao = new Transacao())
            {
                var fatura = new faturaRepositorio(transacao.getContext()).BuscarFaturaByPK(13, 13, 1301, 1, pSequencia);
                var conta = new banco_conta_cedenteRepositorio(transacao.getContext()).BuscarContaCedente(13, 13, 1, "1234", "56789", "56789", "17");
                // Waiting on Result inside the using keeps the transaction open until the call
                // ends. A faulted task surfaces here as an AggregateException rather than as a
                // refusal in retornoWsFinanceiro.
                return pOperacao(new Transmissao(), transacao, fatura, conta).Result;
            }
        }

        /// <summary>
        /// Shared setup: inserts the fatura with a nosso número built from the agreement and
        /// registers it, so later calls on the same sequence act on a registered boleto. Its result
        /// is asserted only by the registration test.
        /// </summary>
        private static retornoWsFinanceiro Registrar(int pSequencia)
        {
            Fatura(pSequencia, "000" + Convenio + pSequencia.ToString("0000000000"));
            return Transmitir(pSequencia, (t, c, f, conta) => t.EnviaBoleto(c, f, conta));
        }

        [Fact]
        public void LicencaRecusaARegistroDaFatura()
        {
            // The nosso número is valid, so only the licence check can stop the registration.
            Fatura(1300, "000" + Convenio + "0000001300");

            var retorno = new Repositorio.Services.SolreZo.ApiFinanceiro.Cobranca1(new Repositorio.Services.Maintenance.SolreZo("SolreZo", "Testes"), "SolreZo", "Testes")
                .RegistraFaturaNoBanco(13, 13, 1301, 1, 1300).Result;

            Assert.Equal("Processo Abortado Validando Licença! Cliente não encontrado.", retorno.mensagem);
            // No history row means the refusal came before anything was sent to the bank, since
            // the other tests show bank replies and refusals logged with the RegistrarBoleto
            // prefix.
            Assert.Empty(Banco.Coluna("SELECT historico FROM fatura_historico WHERE grupo = 13 AND sequencia = 1300"));
        }

        [Fact]
        public void ServicoDesligadoRespondeOSeuStatusEOHostSegueNoAr()
        {
            const string API = "http://127.0.0.1:8094/SolreZo/ApiFinanceiro.svc";
            new Repositorio.Services.Maintenance.SolreZo("SolreZo", "Testes");
            // Both switches start off, so the first request is refused by the ApiFinanceiro
            // switch.
            Banco.Parametro(33, "ApiCobranca", "false");
            Banco.Parametro(33, "ApiFinanceiro", "false");
            var host = new WebServiceHost(typeof(SolreZo.ApiFinanceiro), new Uri(API));
            host.Description.Behaviors.Add(new SolreZo.Host.OperacaoAssincrona());
            host.Open();
            try
            {
                using (var web = new WebClient())
                {
                    // ApiFinanceiro desligado: o construtor recusa; só a cobrança desligada: a operação (Task) recusa
                    var erro = Assert.Throws<WebException>(() => web.DownloadString(API + "/RegistraFaturaNoBanco/13/13/1301/1/1300"));
                    Assert.Equal(HttpStatusCode.Unauthorized, ((HttpWebResponse)erro.Response).StatusCode);
                    // Only ApiFinanceiro is turned on while ApiCobranca stays off, so the same
                    // request must still yield 401, this time from the collection check.
                    Banco.Parametro(33, "ApiFinanceiro", "true");
                    erro = Assert.Throws<WebException>(() => web.DownloadString(API + "/RegistraFaturaNoBanco/13/13/1301/1/1300"));
                    Assert.Equal(HttpStatusCode.Unauthorized, ((HttpWebResponse)erro.Response).StatusCode);
                }
            }
            finally
            {
                // Turns ApiFinanceiro off again and closes the host even when an assertion fails,
                // so port 8094 is free and the switch is off on the next run.
                Banco.Parametro(33, "ApiFinanceiro", "false");
                host.Close();
            }
        }

        [Fact]
        public void RegistraFaturaNoBancoDevolveLinhaDigitavelEPix()
        {
            var retorno = Registrar(1301);

            Assert.False(retorno.erro, retorno.mensagem);
            Assert.Contains("\"numero\":\"00031285570000001301\"", retorno.mensagem);
            // 0019 plus 43 more digits gives the 47 digits of a boleto typed line.
            Assert.Matches("\"linhaDigitavel\":\"0019[0-9]{43}\"", retorno.mensagem);
            // 000201 is the payload format field that an EMV QR code payload opens with.
            Assert.Contains("\"emv\":\"000201", retorno.mensagem);
            // The first history row holds the bank's JSON reply after the RegistrarBoleto prefix.
            Assert.StartsWith("RegistrarBoleto: {", (string)Banco.Coluna("SELECT historico FROM fatura_historico WHERE grupo = 13 AND sequencia = 1301")[0]);
        }

        [Fact]
        public void BancoRecusaBoletoComNossoNumeroForaDoConvenio()
        {
            // The middle seven digits, 9999999, differ from the agreement 3128557, so the bank
            // refuses the number. The expected text is the bank's reason behind the caller's
            // prefix.
            Fatura(1302, "0009999999" + "0000001302");

            var retorno = Transmitir(1302, (t, c, f, conta) => t.EnviaBoleto(c, f, conta));

            Assert.True(retorno.erro);
            Assert.Equal("Processo Abortado! O banco recusou: Número do título do cliente (nosso número) inválido: deve ter 000, o convênio e 10 dígitos.", retorno.mensagem);
            // The same message, with the RegistrarBoleto prefix, is stored as the fatura's
            // history.
            Assert.Equal("RegistrarBoleto: " + retorno.mensagem, Banco.Coluna("SELECT historico FROM fatura_historico WHERE grupo = 13 AND sequencia = 1302")[0]);
        }

        [Fact]
        public void ListaBoletosTrazOsBoletosEmSer()
        {
            Registrar(1303);

            // Listing on today's date finds the boleto registered just before, identified by its
            // nosso número.
            var retorno = Transmitir(1303, (t, c, f, conta) => t.ListaBoletos(c, conta, "A", DateTime.Today));

            Assert.False(retorno.erro, retorno.mensagem);
            Assert.Contains("\"numeroBoletoBB\":\"00031285570000001303\"", retorno.mensagem);
        }

        [Fact]
        public void BaixarBoletoUmaVezSo()
        {
            Registrar(1304);

            var baixa = Transmitir(1304, (t, c, f, conta) => t.Baixar(c, f, conta));
            // The second baixa of the same boleto must fail, and its message ends with the date of
            // the first baixa; both dates are in dd.MM.yyyy.
            var segunda = Transmitir(1304, (t, c, f, conta) => t.Baixar(c, f, conta));

            Assert.False(baixa.erro, baixa.mensagem);
            Assert.Contains("\"dataBaixa\":\"" + DateTime.Today.ToString("dd.MM.yyyy") + "\"", baixa.mensagem);
            Assert.True(segunda.erro);
            Assert.EndsWith("baixado em " + DateTime.Today.ToString("dd.MM.yyyy") + ".", segunda.mensagem);
        }

        [Fact]
        public void CancelarPixDoBoleto()
        {
            Registrar(1305);

            var retorno = Transmitir(1305, (t, c, f, conta) => t.CancelarPix(c, f, conta));

            Assert.False(retorno.erro, retorno.mensagem);
            Assert.Contains("dataCancelamentoPix", retorno.mensagem);
        }

        [Fact]
        public void GerarPixDepoisDeCancelado()
        {
            Registrar(1306);
            // Cancelling first means GerarPix acts on a boleto whose Pix was cancelled. The new
            // txId is BOLETO followed by the nosso número.
            Transmitir(1306, (t, c, f, conta) => t.CancelarPix(c, f, conta));

            var retorno = Transmitir(1306, (t, c, f, conta) => t.GerarPix(c, f, conta));

            Assert.False(retorno.erro, retorno.mensagem);
            Assert.Contains("\"qrCode.txId\":\"BOLETO00031285570000001306", retorno.mensagem);
        }

        [Fact]
        public void ConsultarPixDoBoletoRegistrado()
        {
            Registrar(1307);

            var retorno = Transmitir(1307, (t, c, f, conta) => t.ConsultarPix(c, f, conta));

            Assert.False(retorno.erro, retorno.mensagem);
            Assert.Contains("\"qrCode.emv\":\"000201", retorno.mensagem);
        }
    }
}
