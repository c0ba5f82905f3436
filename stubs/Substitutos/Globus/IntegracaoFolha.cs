// Substituto do web service de integração da folha do Globus (BGM Rodotec, globus5/IntegracaoFolha.asmx), operação
// IntegrarDocumentos: confere o cabeçalho AutenticacaoWebService (token, código curto e o nome do método), a empresa e
// o CPF (dígitos verificadores) do funcionário e o cadastra, devolvendo o código interno do funcionário: o mesmo CPF na
// mesma empresa recebe sempre o mesmo código; cada CPF novo, o seguinte.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml.Linq;

namespace Substitutos.Globus
{
    /// <summary>
    /// Parses the whole request body as a SOAP envelope and takes the first Body child as the
    /// operation and that element's first child as the documents. It checks, in order, the
    /// operation, the authentication header, the method name, the company and the CPF, and the
    /// first failure becomes a soap:Client Fault with status 500. The employee table is static, so
    /// codes are shared by every instance for the life of the process. Each key is "company|CPF",
    /// and a new key gets the table's count plus one.
    /// </summary>
    public class IntegracaoFolha : IServico
    {
        private static readonly XNamespace Envelope = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Globus = "http://bgmrodotec.com.br/globus5/IntegracaoFolha";
        private static readonly Dictionary<string, int> funcionarios = new Dictionary<string, int>();

        public string[] Caminhos => new[] { "/globus5/IntegracaoFolha.asmx" };

        public void Responder(HttpListenerContext pContexto)
        {
            XElement envelope;
            using (var leitor = new StreamReader(pContexto.Request.InputStream))
            {
                envelope = XDocument.Parse(leitor.ReadToEnd()).Root;
            }
            var operacao = envelope.Element(Envelope + "Body").Elements().First();
            var autenticacao = envelope.Element(Envelope + "Header")?.Element(Globus + "AutenticacaoWebService");
            var documentos = operacao.Elements().FirstOrDefault();

            string erro = null;
            if (operacao.Name.LocalName != "IntegrarDocumentos" || documentos == null)
            {
                erro = "Operação desconhecida: " + operacao.Name.LocalName;
            }
            else if (autenticacao == null || string.IsNullOrEmpty((string)autenticacao.Element(Globus + "Token")) || ((int?)autenticacao.Element(Globus + "ShortCode") ?? 0) <= 0)
            {
                erro = "Autenticação recusada: token e código curto são obrigatórios.";
            }
            else if ((string)autenticacao.Element(Globus + "NomeMetodo") != operacao.Name.LocalName)
            {
                erro = "Autenticação recusada: o token foi pedido para o método " + (string)autenticacao.Element(Globus + "NomeMetodo") + ".";
            }
            else if (((int?)documentos.Element(Globus + "Empresa") ?? 0) <= 0)
            {
                erro = "Empresa não informada.";
            }
            else if (!Conferir.Cpf((string)documentos.Element(Globus + "NumeroCPF")))
            {
                erro = "CPF inválido: " + (string)documentos.Element(Globus + "NumeroCPF");
            }
            if (erro != null)
            {
                Escrever(pContexto, 500, new XElement(Envelope + "Fault", new XElement("faultcode", "soap:Client"), new XElement("faultstring", erro)));
                return;
            }

            int codigo;
            lock (funcionarios)
            {
                string chave = (string)documentos.Element(Globus + "Empresa") + "|" + (string)documentos.Element(Globus + "NumeroCPF");
                if (!funcionarios.TryGetValue(chave, out codigo))
                {
                    codigo = funcionarios[chave] = funcionarios.Count + 1;
                }
            }
            Escrever(pContexto, 200, new XElement(Globus + "IntegrarDocumentosResponse", new XElement(Globus + "IntegrarDocumentosResult",
                new XElement(Globus + "Empresa", (string)documentos.Element(Globus + "Empresa")),
                new XElement(Globus + "Filial", (string)documentos.Element(Globus + "Filial")),
                new XElement(Globus + "Matricula", (string)documentos.Element(Globus + "Matricula")),
                new XElement(Globus + "CodigoInternoFuncionario", codigo),
                new XElement(Globus + "Data", DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss")),
                new XElement(Globus + "CNPJ", (string)documentos.Element(Globus + "CNPJ")))));
        }

        private static void Escrever(HttpListenerContext pContexto, int pStatus, XElement pCorpo)
        {
            var resposta = new XDocument(new XElement(Envelope + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Envelope), new XElement(Envelope + "Body", pCorpo)));
            Program.Escrever(pContexto, pStatus, "text/xml", resposta.Declaration + resposta.ToString(SaveOptions.DisableFormatting));
        }
    }
}
