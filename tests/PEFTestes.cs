using System;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Base dos testes do PEF e do adiantamento de frota própria: sobe os substitutos (stubs/Substitutos) neste processo,
    /// aponta para eles o URLEDIWS do SolreZo e os web services das administradoras (administradorapef_urlwebservice),
    /// instala o certificado de teste da Pamcard e, ao fim de cada teste, devolve os endereços que estavam no banco.
    /// </summary>
    public abstract class TestesPEF : IDisposable
    {
        protected const int Grupo = 1101, Empresa = 1, Filial = 1101, Unidade = 1;
        protected const string CartaoValido = "6062821100000018";
        private const string Substitutos = "http://127.0.0.1:8112/";

        private readonly string urlEDIWS = (string)Banco.Coluna("SELECT valorparametro FROM manutencao.gerenciamentoservico_parametro WHERE codigoservico = 33 AND nomeparametro = 'URLEDIWS'")[0];
        private readonly string urlAdministradoras = (string)Banco.Coluna("SELECT string_agg(format('(%s, %s, %L, %L)', codigo, operacao, urlwebserviceproducao, urlwebservicehomologacao), ',') FROM administradorapef_urlwebservice")[0];

        static TestesPEF()
        {
            global::Substitutos.Program.Iniciar(Substitutos);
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
        /// Um contrato de frete da filial matriz com uma parcela de adiantamento de frota própria (conta a pagar
        /// pSequencia * 10 + 1, tipo de documento 51) pela administradora pAdministradora, e os cadastros que ele usa.
        /// </summary>
        protected static void CriarContrato(long pSequencia, int pAdministradora, string pCartao = CartaoValido, int pTipoEfetivacao = 1)
        {
            long parcela = pSequencia * 10 + 1;
            Banco.Executar($@"
                DELETE FROM pagamentoeletronicofrete WHERE grupo = {Grupo} AND sequencia = {pSequencia};
                DELETE FROM pagamentoeletronicofrete_documento WHERE grupo = {Grupo} AND sequencia = {pSequencia};
                DELETE FROM pagamentoeletronicofrete_parcela WHERE grupo = {Grupo} AND sequencia = {pSequencia};
                DELETE FROM pagamentoeletronicofrete_retorno WHERE grupo = {Grupo} AND sequencia = {pSequencia};
                DELETE FROM pagamentoeletronicofrete_arquivo WHERE grupo = {Grupo} AND sequencia = {pSequencia};
                DELETE FROM contaapagar WHERE grupo = {Grupo} AND sequenciapef = {pSequencia};
                INSERT INTO administradorapef_configuracao (grupo, empresa, codigo, ambienteemissaopef, usuariowebservice, senhawebservice, numeroserialcertificadodigitalvalepedagio)
                     VALUES ({Grupo}, {Empresa}, {pAdministradora}, 1, 'integracao', 'token-{pAdministradora}', '50414D43415244') ON CONFLICT DO NOTHING;
                INSERT INTO filial (codigo, cnpj, ativoinativo, pais, uf, matriz) VALUES ({Filial}, '11011011000193', 1, 'BR', 'SP', 1) ON CONFLICT DO NOTHING;
                INSERT INTO pais (codigo, codigobancocentral, nome) VALUES ('BR', 1058, 'BRASIL') ON CONFLICT DO NOTHING;
                INSERT INTO estado (pais, sigla, codigoibge) VALUES ('BR', 'SP', 35) ON CONFLICT DO NOTHING;
                INSERT INTO cidade_parametro (pais, uf, nome, codigoibge) VALUES ('BR', 'SP', 'SAO PAULO', 3550308), ('BR', 'SP', 'CAMPINAS', 3509502) ON CONFLICT DO NOTHING;
                INSERT INTO cadastro (codigo, tipo, razaosocial, nomefantasia, endereco, numero, bairro, cep, cidade, uf, pais, email, dtnascimento, dddcelular, celularsemddd, identidade)
                     VALUES ('11011011000193', 2, 'TRANSPORTES PEF TESTE LTDA', 'PEF TESTE', 'RUA DAS CARGAS', 100, 'CENTRO', 1001000, 'SAO PAULO', 'SP', 'BR', 'pef@teste.com.br', NULL, NULL, NULL, NULL),
                            ('11011011050', 1, 'MOTORISTA PEF TESTE', NULL, 'RUA DO MOTORISTA', 10, 'VILA', 13010000, 'CAMPINAS', 'SP', 'BR', 'motorista@teste.com.br', '1980-05-10', '19', '999990000', '123456789'),
                            ('22022022009', 1, 'PROPRIETARIO PEF TESTE', NULL, 'RUA DO DONO', 20, 'JARDIM', 13010000, 'CAMPINAS', 'SP', 'BR', 'dono@teste.com.br', '1975-01-20', '19', '988880000', '987654321')
                     ON CONFLICT DO NOTHING;
                INSERT INTO veiculo (placa, proprietario, tipofrota, ativoinativo, tipoveiculo, anofabricacao, anomodelo, codigorenavam, numerochassi)
                     VALUES ('PEF1A01', '22022022009', 1, 1, 0, '2020', '2021', '00123456789', '9BWZZZ377VT004251') ON CONFLICT DO NOTHING;
                INSERT INTO cadastro_cartao (numero, cnpjcpfcodigo, administradora, padrao, ativoinativo, utilizacao)
                     VALUES ({pCartao}, '22022022009', {pAdministradora}, 1, 1, 1) ON CONFLICT (numero) DO UPDATE SET administradora = EXCLUDED.administradora;
                INSERT INTO pagamentoeletronicofrete (grupo, empresa, sequencia, administradorapef, filial, unidade, veiculo, categoriaveiculo, cnpjcpfcodigomotorista,
                            cnpjcpfcodigofavorecidoadiantamento, numerocartaoadiantamento, documentoviagem, observacao, dtprevisaosaida, dtprevisaochegada,
                            paisorigem, uforigem, cidadeorigem, paisdestino, ufdestino, cidadedestino, valortotalfrete, pesototalcarga, tipoefetivacao, dtinc)
                     VALUES ({Grupo}, {Empresa}, {pSequencia}, {pAdministradora}, {Filial}, {Unidade}, 'PEF1A01', '7', '11011011050', '11011011050', '{pCartao}',
                            'CTE-{pSequencia}', 'Adiantamento de teste', now() + interval '1 day', now() + interval '3 days',
                            'BR', 'SP', 'SAO PAULO', 'BR', 'SP', 'CAMPINAS', 1500, 12000, {pTipoEfetivacao}, now());
                INSERT INTO pagamentoeletronicofrete_documento (grupo, empresa, sequencia, sequenciadocumento, tipodocumento, serie, numero, peso, valormercadoria, quantidade, codigonaturezamercadoria)
                     VALUES ({Grupo}, {Empresa}, {pSequencia}, 1, 0, 1, '{pSequencia}', 12000, 45000, 10, 1);
                INSERT INTO contaapagar (grupo, empresa, filial, unidade, sequencia, sequenciapef, idparcelapef, tipodocumentoorigem, valor, dtvencimento, usuariomark)
                     VALUES ({Grupo}, {Empresa}, {Filial}, {Unidade}, {parcela}, {pSequencia}, {parcela}, 51, 1500, now() + interval '1 day', {pSequencia});
                INSERT INTO pagamentoeletronicofrete_parcela (grupo, empresa, sequencia, numerodocumentoorigem, tipocalculo, tipoefetivacao, situacao)
                     VALUES ({Grupo}, {Empresa}, {pSequencia}, {parcela}, 0, {pTipoEfetivacao}, 1);");
        }

        protected static object Valor(string pSql)
        {
            return Banco.Coluna(pSql).FirstOrDefault();
        }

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
            var retorno = new SolreZo.PEF().EnviarPagamentoAvulso(Grupo.ToString(), Empresa.ToString(), "110002");

            Assert.True(retorno.Sucesso, retorno.MensagemCompleta);
            Assert.StartsWith("Pagamento avulso 1101/1/110002 enviado", retorno.MensagemCompleta);
            Assert.Null(retorno.NumeroCIOT);
        }

        [Fact]
        public void ParcelaDeAdiantamentoJaPagaERecusadaNoPagamentoMultiplo()
        {
            CriarContrato(110003, 0);
            Assert.True(new SolreZo.IntegracaoAdiantamentoFrota().EnviarAdiantamentoFrotaPropria(Grupo.ToString(), Empresa.ToString(), "110003").sucesso);
            var parcelas = new Repositorio.Entidades.SolreZo.PEF.envPagarMultiplasParcelas
            {
                parcelas = new System.Collections.Generic.List<Repositorio.Entidades.SolreZo.PEF.envParcela>
                {
                    new Repositorio.Entidades.SolreZo.PEF.envParcela { grupo = Grupo, empresa = Empresa, filial = Filial, unidade = Unidade, sequencia = 1100031 }
                }
            };

            var primeiro = new SolreZo.PEF().PagarMultiplasParcelas(parcelas).parcelas[0];
            var segundo = new SolreZo.PEF().PagarMultiplasParcelas(parcelas).parcelas[0];

            Assert.False(primeiro.erro, primeiro.mensagem);
            Assert.True(segundo.erro);
            Assert.Contains("Parcela 001100031 já paga em", segundo.mensagem);
        }
    }
}
