/*
 * TestesPEF gets the database ready for the PEF tests, and PEFTestes calls SolreZo's PEF and
 * frota-adiantamento clients on top of it. The static constructor runs once per process and does
 * two things: it starts the Substitutos host on port 8112 and adds the test certificate to the
 * current user's personal store. Each test instance then goes through three steps. Field
 * initializers save the original URLEDIWS parameter and every administradora URL. The constructor
 * repoints them to the host. Dispose writes the saved values back. Tests that need a freight
 * contract build it from dados/contrato_pef.sql through CriarContrato.
 */
using System;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using Xunit;
using static Tests.Banco;

namespace Tests
{
    /// <summary>
    /// Base dos testes do PEF e do adiantamento de frota própria: sobe os substitutos (stubs/Substitutos) neste processo,
    /// aponta para eles o URLEDIWS do SolreZo e os web services das administradoras (administradorapef_urlwebservice),
    /// instala o certificado de teste da Pamcard e, ao fim de cada teste, devolve os endereços que estavam no banco.
    /// </summary>
    public abstract class TestesPEF : IDisposable
    {
        /// <summary>
        /// Group, company, branch and unit sent to the services and used in the parcel key of the
        /// multiple-payment test.
        /// </summary>
        protected const int Grupo = 1101, Empresa = 1, Filial = 1101, Unidade = 1;
        protected const string CartaoValido = "6062821100000018";
        /// <summary>
        /// Address the Substitutos host listens on. The constructor writes it into the database so
        /// the services under test call it.
        /// </summary>
        private const string Substitutos = "http://127.0.0.1:8112/";

        /// <summary>
        /// C# runs field initializers before the constructor body, so this reads the real URLEDIWS
        /// before the constructor overwrites it. Dispose restores this value.
        /// </summary>
        private readonly string urlEDIWS = (string)Banco.Coluna("SELECT valorparametro FROM manutencao.gerenciamentoservico_parametro WHERE codigoservico = 33 AND nomeparametro = 'URLEDIWS'")[0];
        /// <summary>
        /// string_agg turns every row into one text of tuples such as (codigo, operacao,
        /// 'prod-url', 'homolog-url'), joined by commas. %L quotes each URL as an SQL literal, so
        /// Dispose can paste the text straight into a VALUES list.
        /// </summary>
        private readonly string urlAdministradoras = (string)Banco.Coluna("SELECT string_agg(format('(%s, %s, %L, %L)', codigo, operacao, urlwebserviceproducao, urlwebservicehomologacao), ',') FROM administradorapef_urlwebservice")[0];

        /// <summary>
        /// Runs once for the type, before the first test instance. The host is therefore started
        /// only once, and the certificate is added only once per process.
        /// </summary>
        static TestesPEF()
        {
            global::Substitutos.Program.Iniciar(Substitutos);
            // The certificate is added to CurrentUser\My and is not removed afterwards.
            var repositorio = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            repositorio.Open(OpenFlags.ReadWrite);
            repositorio.Add(new X509Certificate2(AppDomain.CurrentDomain.BaseDirectory + "dados/pamcard.cer"));
            repositorio.Close();
        }

        protected TestesPEF()
        {
            Banco.Executar($@"UPDATE manutencao.gerenciamentoservico_parametro SET valorparametro = '{Substitutos}' WHERE codigoservico = 33 AND nomeparametro = 'URLEDIWS';
                UPDATE administradorapef_urlwebservice SET urlwebserviceproducao = regexp_replace(urlwebserviceproducao, '^http://127\.0\.0\.1:\d+/', '{Substitutos}'),
                    urlwebservicehomologacao = regexp_replace(urlwebservicehomologacao, '^http://127\.0\.0\.1:\d+/', '{Substitutos}')");
        }

        /// <summary>
        /// O contrato de frete de dados/contrato_pef.sql: uma parcela de adiantamento de frota própria (conta a pagar
        /// pSequencia * 10 + 1) pela administradora pAdministradora, e os cadastros que ele usa.
        /// </summary>
        protected static void CriarContrato(long pSequencia, int pAdministradora, string pCartao = CartaoValido, int pTipoEfetivacao = 1)
        {
            // The placeholders are replaced as plain text. A sequence of 110003 therefore makes
            // the payable 1100031, following the pSequencia * 10 + 1 rule in the summary.
            Banco.Executar(System.IO.File.ReadAllText(AppDomain.CurrentDomain.BaseDirectory + "dados/contrato_pef.sql")
                .Replace(":sequencia", pSequencia.ToString()).Replace(":administradora", pAdministradora.ToString())
                .Replace(":cartao", pCartao).Replace(":efetivacao", pTipoEfetivacao.ToString()));
        }

        /// <summary>
        /// Restores both settings captured when the instance was built. Administradora rows are
        /// matched on codigo together with operacao.
        /// </summary>
        public void Dispose()
        {
            Banco.Executar($@"UPDATE manutencao.gerenciamentoservico_parametro SET valorparametro = '{urlEDIWS}' WHERE codigoservico = 33 AND nomeparametro = 'URLEDIWS';
                UPDATE administradorapef_urlwebservice u SET urlwebserviceproducao = v.producao, urlwebservicehomologacao = v.homologacao
                  FROM (VALUES {urlAdministradoras}) AS v(codigo, operacao, producao, homologacao) WHERE u.codigo = v.codigo AND u.operacao = v.operacao");
        }
    }

    /// <summary>
    /// PEF.svc: contratos de frete e parcelas pelo EDIWS (o substituto do PEF.asmx, neste processo).
    /// </summary>
    public class PEFTestes : TestesPEF
    {
        /// <summary>
        /// Contract 110001 is not created by this test. The assertions check three things: the send
        /// succeeded, the returned CIOT has 12 characters, and SequenciaPEF echoes the requested
        /// sequence.
        /// </summary>
        [Fact]
        public void EnviarContratoFreteDevolveOCIOTDaAdministradora()
        {
            var retorno = new SolreZo.PEF().EnviarContratoFrete(Grupo.ToString(), Empresa.ToString(), "110001");

            Assert.True(retorno.Sucesso, retorno.MensagemCompleta);
            Assert.Equal(Services.WS.PEF.SituacaoEnvio.Item0, retorno.SituacaoEnvio);
            Assert.Equal(12, retorno.NumeroCIOT.Length);
            Assert.Equal(110001, retorno.SequenciaPEF);
        }

        [Fact]
        public void EnviarPagamentoAvulsoEnviaOPagamentoAvulso()
        {
            // The message starts with group/company/sequence (1101/1/110002). No CIOT is expected
            // for a standalone payment.
            var retorno = new SolreZo.PEF().EnviarPagamentoAvulso(Grupo.ToString(), Empresa.ToString(), "110002");

            Assert.True(retorno.Sucesso, retorno.MensagemCompleta);
            Assert.StartsWith("Pagamento avulso 1101/1/110002 enviado", retorno.MensagemCompleta);
            Assert.Null(retorno.NumeroCIOT);
        }

        [Fact]
        public void ParcelaDeAdiantamentoJaPagaERecusadaNoPagamentoMultiplo()
        {
            // Creates contract 110003 with administradora 0. Its advance parcel is payable
            // 1100031, which is the sequence used in the request below.
            CriarContrato(110003, 0);
            // The advance has to be sent before the parcel can be paid, so this call must succeed
            // first.
            Assert.True(new SolreZo.IntegracaoAdiantamentoFrota().EnviarAdiantamentoFrotaPropria(Grupo.ToString(), Empresa.ToString(), "110003").sucesso);
            var parcelas = new Repositorio.Entidades.SolreZo.PEF.envPagarMultiplasParcelas
            {
                parcelas = new System.Collections.Generic.List<Repositorio.Entidades.SolreZo.PEF.envParcela>
                {
                    new Repositorio.Entidades.SolreZo.PEF.envParcela { grupo = Grupo, empresa = Empresa, filial = Filial, unidade = Unidade, sequencia = 1100031 }
                }
            };

            // The same request is sent twice, in order. The first call pays the parcel, and the
            // second must be refused. The refusal message prints the sequence padded to nine
            // digits: 001100031.
            var primeiro = new SolreZo.PEF().PagarMultiplasParcelas(parcelas).parcelas[0];
            var segundo = new SolreZo.PEF().PagarMultiplasParcelas(parcelas).parcelas[0];

            Assert.False(primeiro.erro, primeiro.mensagem);
            Assert.True(segundo.erro);
            Assert.Contains("Parcela 001100031 já paga em", segundo.mensagem);
        }
    }
}
