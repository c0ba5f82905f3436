// Substituto dos serviços CTe e MDFe do MultiCTe (BuscarCTesPorPeriodo e BuscarMDFesPorPeriodo, SOAP com o token no
// cabeçalho). O token identifica a conta (32 caracteres hexadecimais; outro token é recusado com um soap:Fault) e dele
// sai o CNPJ emitente; cada dia do período (dd/mm/aaaa) tem o CT-e e o MDF-e autorizados daquela conta, numerados pela
// data, devolvidos em páginas de início e limite com o total de registros.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Substitutos.Fiscal;

namespace Substitutos.MultiCTe
{
    public class MultiCTe : IServico
    {
        private static readonly XNamespace Envelope = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Tempuri = "http://tempuri.org/";

        public string[] Caminhos => new[] { "/MultiCTe/CTe.svc", "/MultiCTe/MDFe.svc" };

        public void Responder(HttpListenerContext pContexto)
        {
            XDocument requisicao;
            using (var leitor = new StreamReader(pContexto.Request.InputStream))
            {
                requisicao = XDocument.Parse(leitor.ReadToEnd());
            }
            var operacao = requisicao.Root.Element(Envelope + "Body").Elements().First();
            string token = (string)requisicao.Root.Element(Envelope + "Header")?.Elements().FirstOrDefault(x => x.Name.LocalName == "Token");
            bool mdfe = operacao.Name.LocalName == "BuscarMDFesPorPeriodo";
            DateTime inicial, final;
            int inicio, limite;
            if (token == null || !Regex.IsMatch(token, "^[0-9a-fA-F]{32}$"))
            {
                Falhar(pContexto, "Token inválido.");
                return;
            }
            if (!DateTime.TryParseExact((string)operacao.Element(Tempuri + "dataInicial"), "dd/MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out inicial)
                || !DateTime.TryParseExact((string)operacao.Element(Tempuri + "dataFinal"), "dd/MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out final)
                || final < inicial || !int.TryParse((string)operacao.Element(Tempuri + "inicio"), out inicio) || !int.TryParse((string)operacao.Element(Tempuri + "limite"), out limite))
            {
                Falhar(pContexto, "Período ou paginação inválidos.");
                return;
            }

            string emitente = DocumentoFiscal.CnpjDe(token.ToLower());
            var itens = new List<XElement>();
            for (var dia = inicial; dia <= final; dia = dia.AddDays(1))
            {
                int numero = int.Parse(dia.ToString("yyMMdd"));
                string chaveCTe = DocumentoFiscal.Chave(dia, emitente, 57, 2, numero);
                string cte = DocumentoFiscal.CTe(chaveCTe, dia.AddHours(9), DocumentoFiscal.CnpjDe("remetente " + token), DocumentoFiscal.CnpjDe("destinatario " + token),
                    DocumentoFiscal.Chave(dia, DocumentoFiscal.CnpjDe("remetente " + token), 55, 1, numero));
                if (mdfe)
                {
                    string chave = DocumentoFiscal.Chave(dia, emitente, 58, 2, numero);
                    string xml = DocumentoFiscal.MDFe(chave, dia.AddHours(11), chaveCTe);
                    itens.Add(new XElement(Tempuri + "MDFe", new XElement(Tempuri + "Chave", chave), new XElement(Tempuri + "XMLAutorizacao", xml), new XElement(Tempuri + "XML", xml)));
                }
                else
                {
                    itens.Add(new XElement(Tempuri + "CTe", new XElement(Tempuri + "Chave", chaveCTe), new XElement(Tempuri + "SituacaoCTeSefaz", "Autorizada"), new XElement(Tempuri + "XML", cte)));
                }
            }

            string nome = operacao.Name.LocalName;
            var resposta = new XElement(Tempuri + (nome + "Response"), new XElement(Tempuri + (nome + "Result"),
                new XElement(Tempuri + "Status", "true"), new XElement(Tempuri + "Mensagem", itens.Count + " documento(s) no período."),
                new XElement(Tempuri + "Objeto", new XElement(Tempuri + "Itens", itens.Skip(inicio).Take(limite)), new XElement(Tempuri + "NumeroTotalDeRegistro", itens.Count))));
            Escrever(pContexto, 200, resposta);
        }

        private static void Falhar(HttpListenerContext pContexto, string pMensagem)
        {
            Escrever(pContexto, 500, new XElement(Envelope + "Fault", new XElement("faultcode", "s:Client"), new XElement("faultstring", pMensagem)));
        }

        private static void Escrever(HttpListenerContext pContexto, int pStatus, XElement pCorpo)
        {
            var envelope = new XElement(Envelope + "Envelope", new XAttribute(XNamespace.Xmlns + "s", Envelope), new XElement(Envelope + "Body", pCorpo));
            Program.Escrever(pContexto, pStatus, "text/xml", envelope.ToString(SaveOptions.DisableFormatting));
        }
    }
}
