/*
 * Tests the EDIWS service end to end for group 910 with an MS branch. It covers CT-e lots signed
 * with a local test certificate and sent to the SEFAZ substitute, cancellation events, EFD-Reinf,
 * GNRE, insurance, risk management, NF-e lookup by key, and the service hosted over HTTP. The
 * static constructor seeds company, branch, configuration, three registry entries and the MS CT-e
 * addresses once per test class. CriarCTe then builds one CT-e and its pending lot per test, each
 * test with its own number. CertificadoDeTeste reuses or creates the certificate whose serial
 * number goes into the configuration.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel.Web;
using Repositorio.Services.WS.Drateviovirtual2;
using Substitutos.Fiscal;
using Xunit;

namespace Tests
{
    /// <summary>
    /// EDIWS.svc: o CT-e 4.00 transmitido direto à SEFAZ (substituto SEFAZ/CTe) e os serviços do EDIWS. Grupo 910, filial em MS.
    /// </summary>
    public class EDIWSTestes : TestesEDIWS
    {
        private const string ChaveWS = "CHAVEWS910";
        private const string CnpjEmitente = "11222333000181";
        /// <summary>
        /// Address where the last test hosts the service itself, on port 8093, apart from the 8092
        /// SEFAZ addresses seeded below.
        /// </summary>
        private const string API = "http://127.0.0.1:8093/SolreZo/EDIWS.svc";
        /// <summary>
        /// Static field initializers run before the static constructor body, so the serial number
        /// is set before it is written into empresa_configuracao. A null serial would be
        /// interpolated as an empty string.
        /// </summary>
        private static readonly string NumeroSerie = CertificadoDeTeste();

        static EDIWSTestes()
        {
            Banco.Executar($@"
                DELETE FROM empresa WHERE grupo = 910; DELETE FROM filial WHERE grupo = 910; DELETE FROM empresa_configuracao WHERE grupo = 910;
                DELETE FROM cadastro WHERE codigo IN ('{CnpjEmitente}', '33000167000101', '45997418000153');
                DELETE FROM estado_parametrodocumentoeletronico WHERE sigla = 'MS';
                INSERT INTO empresa (grupo, codigo, nome) VALUES (910, 1, 'TRANSPORTES TESTE LTDA');
                INSERT INTO filial (grupo, empresa, codigo, cnpj, ativoinativo, pais, uf, matriz) VALUES (910, 1, 1, '{CnpjEmitente}', 1, 'BRA', 'MS', 1);
                INSERT INTO empresa_configuracao (grupo, empresa, chaveacessowebservicedocumentoeletronico, numeroserialcertificadodigital, versaolayoutcte, ambienteemissao)
                    VALUES (910, 1, '{ChaveWS}', '{NumeroSerie}', '4.00', 2);
                INSERT INTO cadastro (numero, codigo, inscricaoestadual, uf, razaosocial, endereco, numeroendereco, bairro, cidade, codigoibgecidade, cep, numerorntrc) VALUES
                    (1, '{CnpjEmitente}', '283456789', 'MS', 'TRANSPORTES TESTE LTDA', 'RUA DAS FLORES', '100', 'CENTRO', 'CAMPO GRANDE', 5002704, '79002000', '12345678'),
                    (2, '33000167000101', '284567890', 'MS', 'REMETENTE TESTE SA', 'AV AFONSO PENA', '200', 'CENTRO', 'CAMPO GRANDE', 5002704, '79002001', NULL),
                    (3, '45997418000153', '110042490114', 'SP', 'DESTINATARIO TESTE LTDA', 'RUA AUGUSTA', '300', 'CONSOLACAO', 'SAO PAULO', 3550308, '01305000', NULL);
                INSERT INTO estado_parametrodocumentoeletronico (pais, sigla, tipodocumento, servicodocumentoeletronico, versaolayout, urlwebservicedocumentoeletronicoproducao, urlwebservicedocumentoeletronicohomologacao)
                SELECT 'BRA', 'MS', 6, s, '4.00', NULL, 'http://127.0.0.1:8092/ws/' || w || '.asmx'
                  FROM (VALUES (1, 'CTeRecepcaoSincV4'), (2, 'CTeStatusServicoV4'), (3, 'CTeConsultaV4'), (4, 'CTeRecepcaoEventoV4')) v (s, w);");
        }

        [Fact]
        public void LoteDeCTeEnviadoTemAAutorizacaoGravada()
        {
            // Created with a valid check digit, so the SEFAZ substitute authorizes it.
            string chave = CriarCTe(101, true);

            var retorno = new SolreZo.EDIWS().EnviarLoteDocumentoEletronicoLote(ChaveWS, "910", "1", "MS", "6", "101");

            Assert.Equal(SituacaoProcessamento.Item1, retorno.SituacaoProcessamento);
            Assert.Contains("100 - Autorizado o uso do CT-e", retorno.Mensagem);
            // Authorization leaves the document in situacao 3, with a protocol number stored next
            // to it.
            Assert.Equal(3, Banco.Coluna($"SELECT situacao FROM documentoeletronicolote_documento WHERE chaveacesso = '{chave}'")[0]);
            Assert.NotEqual(DBNull.Value, Banco.Coluna($"SELECT numeroprotocolo FROM documentoeletronicolote_documento WHERE chaveacesso = '{chave}'")[0]);
            Assert.Contains("<Signature", (string)Banco.Coluna("SELECT xmlenvio FROM xmldocumentoeletronicolote WHERE grupo = 910 AND numerolote = 101")[0]);
            Assert.Equal(1, Banco.Coluna($"SELECT emissaoeletronica FROM conhecimento WHERE chaveacessocte = '{chave}'")[0]);
        }

        [Fact]
        public void RejeicaoDaSefazFicaGravadaNoDocumento()
        {
            // Created with a wrong check digit, which the substitute rejects with code 253.
            string chave = CriarCTe(102, false);

            var retorno = new SolreZo.EDIWS().EnviarLoteDocumentoEletronicoLote(ChaveWS, "910", "1", "MS", "6", "102");

            Assert.Contains("253 - Rejeição: Digito Verificador", retorno.Mensagem);
            // The rejection leaves situacao 4 and no protocol.
            Assert.Equal(4, Banco.Coluna($"SELECT situacao FROM documentoeletronicolote_documento WHERE chaveacesso = '{chave}'")[0]);
            Assert.Equal(DBNull.Value, Banco.Coluna($"SELECT numeroprotocolo FROM documentoeletronicolote_documento WHERE chaveacesso = '{chave}'")[0]);
        }

        [Fact]
        public void CancelamentoDoCTeAutorizadoRegistraOEventoNaSefaz()
        {
            string chave = CriarCTe(103, true);
            // The lot is sent first so that the CT-e is authorized before it is cancelled.
            new SolreZo.EDIWS().EnviarLoteDocumentoEletronicoLote(ChaveWS, "910", "1", "MS", "6", "103");

            var retorno = new SolreZo.EDIWS().CancelamentoDocumentoEletronico(ChaveWS, "6", "910", "1", "1", "1", CnpjEmitente, "0", "1", "103", "7", "Frete contratado em duplicidade");

            Assert.True(retorno.CodigoRetorno, retorno.DescricaoRetorno);
            Assert.NotEqual(DBNull.Value, Banco.Coluna($"SELECT dtcancelamento FROM conhecimento WHERE chaveacessocte = '{chave}'")[0]);
            Assert.Equal(3, Banco.Coluna("SELECT situacao FROM documentoeletronicoeventoregistrado WHERE grupodocumento = 910 AND numerosequenciadocumento = 103 AND documentoeletronicoevento = 110111")[0]);
            Assert.Contains("<cStat>135</cStat>", (string)Banco.Coluna($"SELECT xmlretorno FROM xmldocumentoeletronicocancelamento WHERE chaveacesso = '{chave}'")[0]);
        }

        [Fact]
        public void CancelamentoDeCTeNaoAutorizadoEhRecusado()
        {
            // Created but never sent, so the CT-e has no authorization and its cancellation is
            // aborted.
            CriarCTe(104, true);

            var retorno = new SolreZo.EDIWS().CancelamentoDocumentoEletronico(ChaveWS, "6", "910", "1", "1", "1", CnpjEmitente, "0", "1", "104", "7", "Frete contratado em duplicidade");

            Assert.False(retorno.CodigoRetorno);
            Assert.Equal("Processo Abortado! CT-e 104 não está autorizado.", retorno.DescricaoRetorno);
        }

        [Fact]
        public void LoteReinfVaiAoEDIWS()
        {
            // This test and the next three check only the returned object, with no rows prepared
            // beforehand.
            var retorno = new SolreZo.EDIWS().ProcessaLoteReinf(ChaveWS, "910", "1", "MS", "1", "9101", "7");

            Assert.True(retorno.sucesso, retorno.mensagem);
            Assert.Contains("Lote 9101 (tipo 1) da empresa 910/1 enviado à EFD-Reinf", retorno.mensagem);
        }

        [Fact]
        public void LoteGNREVaiAoEDIWS()
        {
            var retorno = new SolreZo.EDIWS().ProcessaLoteGNRE(ChaveWS, "910", "1", "MG", "9102");

            Assert.True(retorno.sucesso, retorno.mensagem);
            Assert.NotNull(retorno.idsessao);
        }

        [Fact]
        public void AverbacaoVaiAoEDIWS()
        {
            var retorno = new SolreZo.EDIWS().Averbar(ChaveWS, "910", "1", "9103");

            Assert.Equal(Repositorio.Services.WS.Averbacao.SituacaoEnvio.Item3, retorno.SituacaoEnvio);
            Assert.Contains("Averbação da sequência 9103 (grupo 910, empresa 1) realizada", retorno.MensagemCompleta);
        }

        [Fact]
        public void SolicitacaoDeGerenciamentoDeRiscoVaiAoEDIWS()
        {
            var retorno = new SolreZo.EDIWS().EnviarGerenciamentoRisco("9104");

            Assert.Equal(Services.WS.SolriRa.SituacaoEnvio.Item1, retorno.SituacaoEnvio);
            Assert.Contains("Solicitação de monitoramento 9104 enviada", retorno.Mensagem);
        }

        [Fact]
        public void EDIWSForaDoArRetornaErroComAUrl()
        {
            // Points the EDIWS at port 1 on loopback; the failure comes back as Item2 with the
            // SolriRa.asmx URL built from that address.
            ApontarEDIWS("http://127.0.0.1:1");

            var retorno = new SolreZo.EDIWS().EnviarGerenciamentoRisco("9105");

            Assert.Equal(Services.WS.SolriRa.SituacaoEnvio.Item2, retorno.SituacaoEnvio);
            Assert.Contains("http://127.0.0.1:1/DrateVio/EDIWS/SolriRa.asmx", retorno.Mensagem);
        }

        [Fact]
        public void ConsultaDeNFePelaChaveVaiAoEDIWS()
        {
            // The key comes from DocumentoFiscal.Chave with today, the emitter CNPJ and 55, 1,
            // 106. The same number and key go into notafiscalsaida, so the lookup has a document
            // to find.
            string chave = DocumentoFiscal.Chave(DateTime.Today, CnpjEmitente, 55, 1, 106);
            Banco.Executar($@"DELETE FROM notafiscalsaida WHERE grupo = 910 AND numero = 106;
                INSERT INTO notafiscalsaida (grupo, empresa, filial, unidade, cnpjcpfcodigoemissor, diferenciadornumero, serie, numero, chaveacessonfe, dtemissao)
                VALUES (910, 1, 1, 1, '{CnpjEmitente}', 0, 1, 106, '{chave}', now());");

            var retorno = new SolreZo.EDIWS().ConsultarDocumentoEletronico(ChaveWS, chave);

            // The reply XML is expected to carry the key with model 55 and cStat 100.
            Assert.Contains($"<chave>{chave}</chave><modelo>55</modelo>", retorno.OuterXml);
            Assert.Contains("<cStat>100</cStat>", retorno.OuterXml);
        }

        [Fact]
        public void ChaveSemDocumentoTemRespostaVaziaEOHostSegueNoAr()
        {
            // Hosts the service on API, with the OperacaoAssincrona behavior added, so it can be
            // called by plain HTTP GET. Close in the finally block frees the port.
            var host = new WebServiceHost(typeof(SolreZo.EDIWS), new Uri(API));
            host.Description.Behaviors.Add(new SolreZo.Host.OperacaoAssincrona());
            host.Open();
            try
            {
                using (var web = new WebClient())
                {
                    // Same operation as the lookup above, but for a model 57 key, number 107, that
                    // has no document; the body comes back empty.
                    Assert.Equal("", web.DownloadString($"{API}/ConsultarDocumentoEletronico/{ChaveWS}/{DocumentoFiscal.Chave(DateTime.Today, CnpjEmitente, 57, 1, 107)}"));
                    // A second request afterwards still answers true, which shows the host kept
                    // serving.
                    Assert.Contains("true", web.DownloadString(API + "/TesteWebService"));
                }
            }
            finally
            {
                host.Close();
            }
        }

        /// <summary>
        /// Cria o CT-e pNumero (série 1) e o seu lote (de mesmo número, pendente); a chave com o dígito verificador certo ou errado.
        /// </summary>
        private static string CriarCTe(int pNumero, bool pChaveValida)
        {
            // The key parts, in order, are 50, yyMM, the 14-digit CNPJ, 57, 001, the number as 9
            // digits, 1, and the number as 8 digits. That gives 2 + 4 + 14 + 2 + 3 + 9 + 1 + 8 =
            // 43 characters before the check digit. For pNumero 101 the two number parts are
            // 000000101 and 00000101.
            string chave = "50" + DateTime.Now.ToString("yyMM") + CnpjEmitente + "57" + "001" + pNumero.ToString("000000000") + "1" + pNumero.ToString("00000000");
            int digito = TestesIntegracoes.DigitoChave(chave);
            // An invalid key gets (digito + 1) % 10, which always differs from the correct digit;
            // for example, 9 becomes 0.
            chave += pChaveValida ? digito : (digito + 1) % 10;
            // Rows for this number are deleted first. The inserts then leave one CT-e, one linked
            // NF-e, and one lot in situacao 1 whose only document is in situacao 0 with the
            // generated key.
            Banco.Executar($@"
                DELETE FROM conhecimento WHERE grupo = 910 AND numero = {pNumero};
                DELETE FROM conhecimento_notafiscal WHERE grupo = 910 AND numero = {pNumero};
                DELETE FROM documentoeletronicolote WHERE grupo = 910 AND numerolote = {pNumero};
                DELETE FROM documentoeletronicolote_documento WHERE grupo = 910 AND numerolote = {pNumero};
                DELETE FROM xmldocumentoeletronicolote WHERE grupo = 910 AND numerolote = {pNumero};
                DELETE FROM documentoeletronicoeventoregistrado WHERE grupodocumento = 910 AND numerosequenciadocumento = {pNumero};
                INSERT INTO conhecimento (grupo, empresa, filial, unidade, diferenciadornumero, serie, numero, remetente, destinatario, chaveacessocte,
                    dtemissao, naturezaoperacao, tomadorservico, valortotalprestacao, valorbasecalculoicms, percaliquotaicms, valoricms,
                    valortotalmercadoria, naturezamercadoria, peso)
                VALUES (910, 1, 1, 1, 0, 1, {pNumero}, '33000167000101', '45997418000153', '{chave}', now(), 6353, 0, 1500.00, 1500.00, 12, 180.00,
                    48000.00, 'PECAS AUTOMOTIVAS', 1250.5);
                INSERT INTO conhecimento_notafiscal (grupo, empresa, filial, unidade, diferenciadornumero, serie, numero, chaveacessonfe, modelo, numeronotafiscal)
                VALUES (910, 1, 1, 1, 0, 1, {pNumero}, '50240533000167000101550010000045671000045672', '55', 4567);
                INSERT INTO documentoeletronicolote (grupo, empresa, uf, tipodocumento, numerolote, filial, unidade, versaolayout, situacao)
                VALUES (910, 1, 'MS', 6, {pNumero}, 1, 1, '4.00', 1);
                INSERT INTO documentoeletronicolote_documento (grupo, empresa, uf, tipodocumento, numerolote, sequencia, filialdocumento, unidadedocumento,
                    cnpjcpfcodigoemissordocumento, diferenciadornumerodocumento, seriedocumento, dtemissaodocumento, numerosequenciadocumento, chaveacesso, situacao)
                VALUES (910, 1, 'MS', 6, {pNumero}, 1, 1, 1, '{CnpjEmitente}', 0, 1, now(), {pNumero}, '{chave}', 0);");
            return chave;
        }

        /// <summary>
        /// Certificado digital da empresa de teste no repositório pessoal do Mono, com a chave privada: criado uma vez com
        /// openssl e importado com certmgr.
        /// </summary>
        internal static string CertificadoDeTeste()
        {
            // A certificate with this subject and a private key is reused if found, so openssl and
            // certmgr run only when none exists.
            string numeroSerie = ProcurarCertificado();
            if (numeroSerie != null)
            {
                return numeroSerie;
            }
            string pasta = Path.Combine(Path.GetTempPath(), "solrezo-cte-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(pasta);
            // Creates a self-signed RSA 2048 certificate, valid for 3650 days, with an unencrypted
            // key (-nodes), in a unique temp folder.
            Rodar(pasta, "openssl", "req -x509 -newkey rsa:2048 -nodes -keyout chave.pem -out certificado.pem -days 3650 -subj \"/CN=SolreZo Testes CT-e\"");
            Rodar(pasta, "openssl", "x509 -in certificado.pem -outform der -out certificado.cer");
            // Builds a PKCS#12 bundle protected by the same password later passed to certmgr
            // -importKey, using SHA1 and 3DES algorithms.
            Rodar(pasta, "openssl", "pkcs12 -export -inkey chave.pem -in certificado.pem -out certificado.pfx -passout pass:solrezo -certpbe PBE-SHA1-3DES -keypbe PBE-SHA1-3DES -macalg sha1");
            // Adds the DER certificate to the current user's My store; the next step attaches the
            // key from the PKCS#12 file.
            Rodar(pasta, "certmgr", "-add -c My certificado.cer");
            Rodar(pasta, "certmgr", "-importKey -c -p solrezo My certificado.pfx");
            Directory.Delete(pasta, true);
            // Searches again after the import; the result is null if the commands produced no
            // matching certificate with its key.
            return ProcurarCertificado();
        }

        private static string ProcurarCertificado()
        {
            // Uses the CurrentUser My store, opened read-only and closed in the finally block.
            var repositorio = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            repositorio.Open(OpenFlags.ReadOnly);
            try
            {
                // Returns the serial of the first certificate whose subject is exactly CN=SolreZo
                // Testes CT-e and that has a private key, or null when there is none.
                return repositorio.Certificates.Cast<X509Certificate2>().FirstOrDefault(x => x.Subject == "CN=SolreZo Testes CT-e" && x.HasPrivateKey)?.SerialNumber;
            }
            finally
            {
                repositorio.Close();
            }
        }

        private static void Rodar(string pPasta, string pPrograma, string pArgumentos)
        {
            var inicio = new ProcessStartInfo(pPrograma, pArgumentos) { WorkingDirectory = pPasta, UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            using (var processo = Process.Start(inicio))
            {
                // Both redirected streams are read to the end before WaitForExit; whether the
                // commands worked shows only through the later ProcurarCertificado lookup.
                processo.StandardOutput.ReadToEnd();
                processo.StandardError.ReadToEnd();
                processo.WaitForExit();
            }
        }
    }
}
