// Substituto do web service WebRPT do fabricante (dratevio/ediws/WebRPT.asmx, operação GerarPDF), que imprime relatórios
// Crystal Reports. Aqui o relatório é o arquivo de texto do substituto do Crystal Reports (titulo=, sql=, parametro=; veja
// stubs/CrystalDecisions/ReportDocument.cs): para cada item de impressão o comando SQL é executado no banco da conexão
// enviada, com os valores dos parâmetros, e o arquivo gerado traz as linhas lidas: um PDF com o título e uma linha por
// registro quando o nome termina em .pdf, ou texto (EDI) com as colunas separadas por ";" nos demais casos.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Npgsql;

namespace Substitutos.WebRPT
{
    public class WebRPT : IServico
    {
        private static readonly XNamespace DrateVio = "DrateVio";

        public string[] Caminhos => new[] { "/dratevio/ediws/WebRPT.asmx" };

        public void Responder(HttpListenerContext pContexto)
        {
            var soap = Soap.Ler(pContexto.Request);
            if (soap.Operacao != "GerarPDF")
            {
                soap.Falhar(pContexto, "Operação desconhecida: " + soap.Operacao);
                return;
            }

            var itens = new List<XElement>();
            string erro = null;
            foreach (var rpt in soap.Corpo.Elements().First().Element(DrateVio + "RPT").Elements(DrateVio + "Rpt"))
            {
                try
                {
                    itens.AddRange(Imprimir(rpt));
                }
                catch (Exception ex) when (ex is NpgsqlException || ex is FormatException || ex is ArgumentException)
                {
                    erro = "Relatório " + (string)rpt.Element(DrateVio + "nome") + ": " + ex.Message;
                    break;
                }
            }

            soap.ResponderConteudo(pContexto, new[] { new XElement(DrateVio + "situacaoProcessamento", erro == null ? "Sucesso" : "Erro"),
                new XElement(DrateVio + "mensagemRespota", erro ?? ""), new XElement(DrateVio + "retImpList", erro == null ? itens : null) });
        }

        /// <summary>
        /// Um RetImpItem por item de impressão do relatório.
        /// </summary>
        private static IEnumerable<XElement> Imprimir(XElement pRpt)
        {
            var definicao = Encoding.UTF8.GetString(Convert.FromBase64String((string)pRpt.Element(DrateVio + "arquivoRPT") ?? ""))
                .Split('\n').Select(x => x.Trim()).Where(x => x.Contains("=") && !x.StartsWith("#"))
                .Select(x => new { Chave = x.Substring(0, x.IndexOf('=')), Valor = x.Substring(x.IndexOf('=') + 1) }).ToList();
            string titulo = definicao.Where(x => x.Chave == "titulo").Select(x => x.Valor).FirstOrDefault() ?? (string)pRpt.Element(DrateVio + "nome");
            string sql = definicao.Where(x => x.Chave == "sql").Select(x => x.Valor).FirstOrDefault();
            if (string.IsNullOrEmpty(sql))
            {
                throw new ArgumentException("o arquivo do relatório não tem o comando SQL (sql=).");
            }
            var numericos = definicao.Where(x => x.Chave == "parametro" && x.Valor.Split('|').ElementAtOrDefault(1) == "NumberParameter")
                .Select(x => x.Valor.Split('|')[0]).ToList();

            var banco = pRpt.Element(DrateVio + "conexaoBD");
            var conexao = new NpgsqlConnectionStringBuilder
            {
                Host = (string)banco.Element(DrateVio + "servidor"),
                Port = int.Parse((string)banco.Element(DrateVio + "porta")),
                Database = (string)banco.Element(DrateVio + "banco"),
                Username = (string)banco.Element(DrateVio + "usuario"),
                Password = (string)banco.Element(DrateVio + "senha")
            }.ConnectionString;

            foreach (var item in pRpt.Element(DrateVio + "impList").Elements(DrateVio + "ImpItem"))
            {
                var valores = (item.Element(DrateVio + "paramList")?.Elements(DrateVio + "Param") ?? Enumerable.Empty<XElement>())
                    .ToDictionary(x => (string)x.Element(DrateVio + "nome"), x => (string)x.Element(DrateVio + "value"));
                string comando = Regex.Replace(sql, @"\{\?(\w+)\}", m =>
                {
                    string valor;
                    if (!valores.TryGetValue(m.Groups[1].Value, out valor))
                    {
                        throw new ArgumentException("o parâmetro " + m.Groups[1].Value + " não foi informado.");
                    }
                    return numericos.Contains(m.Groups[1].Value) ? decimal.Parse(valor, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture) : "'" + valor.Replace("'", "''") + "'";
                });

                var linhas = new List<string>();
                using (var db = new NpgsqlConnection(conexao))
                using (var consulta = new NpgsqlCommand(comando, db))
                {
                    db.Open();
                    using (var leitor = consulta.ExecuteReader())
                    {
                        while (leitor.Read())
                        {
                            linhas.Add(string.Join(";", Enumerable.Range(0, leitor.FieldCount).Select(i => Convert.ToString(leitor.GetValue(i), CultureInfo.InvariantCulture))));
                        }
                    }
                }

                string nome = (string)item.Element(DrateVio + "nomePDF") ?? "";
                byte[] arquivo = nome.EndsWith(".pdf", StringComparison.OrdinalIgnoreCase)
                    ? CrystalDecisions.CrystalReports.Engine.ReportDocument.Pdf(new[] { titulo }.Concat(linhas).ToList())
                    : Encoding.UTF8.GetBytes(string.Concat(linhas.Select(x => x + "\r\n")));
                yield return new XElement(DrateVio + "RetImpItem",
                    new XElement(DrateVio + "arquivoGerado", Convert.ToBase64String(arquivo)),
                    new XElement(DrateVio + "quantidadeRegistro", linhas.Count));
            }
        }
    }
}
