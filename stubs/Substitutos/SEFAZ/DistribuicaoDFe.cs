// Substituto dos web services de distribuição de DF-e da SEFAZ (Ambiente Nacional): NFeDistribuicaoDFe
// (NFeDistribuicaoDFe/NFeDistribuicaoDFe.asmx, nfeDistDFeInteresse) e CTeDistribuicaoDFe
// (CTeDistribuicaoDFe/CTeDistribuicaoDFe.asmx, cteDistDFeInteresse).
// Os documentos a distribuir são entregues por POST do XML em <serviço>/documento (nfeProc, resNFe, procEventoNFe;
// cteProc, procEventoCTe): cada CNPJ citado no documento (num evento, também os do documento a que ele se refere)
// recebe-o com o seu próximo NSU. O pedido distDFeInt/distNSU devolve os documentos do CNPJ depois do último NSU
// informado, 50 por vez, compactados (gzip), como a SEFAZ.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;

namespace Substitutos.SEFAZ
{
    public abstract class DistribuicaoDFe : IServico
    {
        private static readonly int[] UFs = { 11, 12, 13, 14, 15, 16, 17, 21, 22, 23, 24, 25, 26, 27, 28, 29, 31, 32, 33, 35, 41, 42, 43, 50, 51, 52, 53, 91 };

        private readonly string cModelo;
        private readonly XNamespace nsFiscal;
        private readonly XNamespace nsWsdl;
        private readonly Dictionary<string, string> lstSchemas;
        private readonly Dictionary<string, List<Documento>> lstPorCnpj = new Dictionary<string, List<Documento>>();
        private readonly Dictionary<string, HashSet<string>> lstCnpjsPorChave = new Dictionary<string, HashSet<string>>();
        private readonly Dictionary<string, DateTime> lstSemDocumento = new Dictionary<string, DateTime>();

        private class Documento
        {
            public long NSU;
            public string Schema;
            public byte[] Xml;
        }

        /// <param name="pModelo">NFe ou CTe.</param>
        /// <param name="pSchemas">Schema de cada documento aceito, pelo elemento raiz.</param>
        protected DistribuicaoDFe(string pModelo, Dictionary<string, string> pSchemas)
        {
            cModelo = pModelo;
            nsFiscal = "http://www.portalfiscal.inf.br/" + pModelo.ToLower();
            nsWsdl = "http://www.portalfiscal.inf.br/" + pModelo.ToLower() + "/wsdl/" + pModelo + "DistribuicaoDFe";
            lstSchemas = pSchemas;
        }

        public string[] Caminhos
        {
            get { return new[] { "/" + cModelo + "DistribuicaoDFe/" + cModelo + "DistribuicaoDFe.asmx", "/" + cModelo + "DistribuicaoDFe/documento" }; }
        }

        public void Responder(HttpListenerContext pContexto)
        {
            XDocument requisicao;
            using (var leitor = new StreamReader(pContexto.Request.InputStream))
            {
                requisicao = XDocument.Parse(leitor.ReadToEnd());
            }
            lock (lstPorCnpj)
            {
                if (pContexto.Request.Url.AbsolutePath.EndsWith("/documento"))
                {
                    Receber(pContexto, requisicao);
                }
                else
                {
                    Distribuir(pContexto, requisicao);
                }
            }
        }

        /// <summary>
        /// Guarda um documento para os CNPJs que ele cita e responde o NSU que cada um recebeu.
        /// </summary>
        private void Receber(HttpListenerContext pContexto, XDocument pDocumento)
        {
            string schema;
            if (!lstSchemas.TryGetValue(pDocumento.Root.Name.LocalName, out schema) || pDocumento.Root.Name.Namespace != nsFiscal)
            {
                Program.Escrever(pContexto, 400, "text/plain", "Documento não distribuído pelo " + cModelo + "DistribuicaoDFe: " + pDocumento.Root.Name);
                return;
            }
            var chave = Chave(pDocumento);
            if (Conferir.Chave(chave) != null)
            {
                Program.Escrever(pContexto, 400, "text/plain", "Chave de acesso inválida: " + chave);
                return;
            }
            HashSet<string> cnpjs;
            if (!lstCnpjsPorChave.TryGetValue(chave, out cnpjs))
            {
                lstCnpjsPorChave[chave] = cnpjs = new HashSet<string>();
            }
            cnpjs.UnionWith(pDocumento.Descendants().Where(x => x.Name.LocalName == "CNPJ" && Conferir.Cnpj(x.Value)).Select(x => x.Value));

            var xml = Encoding.UTF8.GetBytes(pDocumento.Root.ToString(SaveOptions.DisableFormatting));
            var nsus = new List<string>();
            foreach (var cnpj in cnpjs)
            {
                List<Documento> documentos;
                if (!lstPorCnpj.TryGetValue(cnpj, out documentos))
                {
                    lstPorCnpj[cnpj] = documentos = new List<Documento>();
                }
                documentos.Add(new Documento { NSU = documentos.Count + 1, Schema = schema, Xml = xml });
                nsus.Add("CNPJ " + cnpj + ": NSU " + documentos.Count.ToString("D15"));
            }
            Program.Escrever(pContexto, 200, "text/plain", schema + " da chave " + chave + " distribuído; " + string.Join("; ", nsus));
        }

        /// <summary>
        /// Responde o pedido distDFeInt com os documentos do CNPJ depois do último NSU informado.
        /// </summary>
        private void Distribuir(HttpListenerContext pContexto, XDocument pEnvelope)
        {
            XNamespace soap = pEnvelope.Root.Name.Namespace;
            var operacao = pEnvelope.Root.Element(soap + "Body").Elements().First();
            var pedido = operacao.Descendants(nsFiscal + "distDFeInt").FirstOrDefault();
            if (pedido == null)
            {
                Program.Escrever(pContexto, 500, "text/xml", new XElement(soap + "Envelope", new XElement(soap + "Body", new XElement(soap + "Fault",
                    new XElement("faultcode", "soap:Client"), new XElement("faultstring", "Mensagem sem distDFeInt em " + operacao.Name.LocalName)))).ToString());
                return;
            }

            string versao = (string)pedido.Attribute("versao");
            string tpAmb = (string)pedido.Element(nsFiscal + "tpAmb");
            // Only CNPJ is read as the interested party. The real distDFeInt also accepts CPF in
            // its place, and this stub never looks that up.
            string cnpj = (string)pedido.Element(nsFiscal + "CNPJ");
            // Only the distNSU form of the query is read. A request using consNSU or consChNFe,
            // which the real distDFeInt also allows, leaves ultNSU null here and is rejected with
            // 215 below instead of being answered.
            string ultNSU = (string)pedido.Element(nsFiscal + "distNSU")?.Element(nsFiscal + "ultNSU");
            int uf;
            var documentos = cnpj != null && lstPorCnpj.ContainsKey(cnpj) ? lstPorCnpj[cnpj] : new List<Documento>();
            long maxNSU = documentos.Count;

            string cStat, xMotivo;
            var lote = new List<Documento>();
            if (versao != "1.00" && versao != "1.01")
            {
                cStat = "239";
                xMotivo = "Rejeição: Versão do arquivo XML não suportada";
            }
            else if ((tpAmb != "1" && tpAmb != "2") || !int.TryParse((string)pedido.Element(nsFiscal + "cUFAutor"), out uf) || !UFs.Contains(uf)
                || ultNSU == null || ultNSU.Length != 15 || !ultNSU.All(char.IsDigit))
            {
                cStat = "215";
                xMotivo = "Rejeição: Falha no schema XML";
            }
            else if (!Conferir.Cnpj(cnpj))
            {
                cStat = "489";
                xMotivo = "Rejeição: CNPJ informado inválido (DV ou zeros)";
            }
            else
            {
                long ultimo = long.Parse(ultNSU);
                lote = documentos.Where(x => x.NSU > ultimo).Take(50).ToList();
                string consulta = cnpj + "|" + ultimo;
                if (lote.Count > 0)
                {
                    cStat = "138";
                    xMotivo = "Documento localizado";
                    ultNSU = lote.Last().NSU.ToString("D15");
                }
                else if (lstSemDocumento.ContainsKey(consulta) && DateTime.Now - lstSemDocumento[consulta] < TimeSpan.FromHours(1))
                {
                    cStat = "656";
                    xMotivo = "Rejeição: Consumo Indevido (Deve ser aguardado 1 hora para efetuar nova solicitação caso não existam mais documentos a serem pesquisados. Tente após 1 hora)";
                }
                else
                {
                    lstSemDocumento[consulta] = DateTime.Now;
                    cStat = "137";
                    xMotivo = "Nenhum documento localizado";
                }
            }

            var retorno = new XElement(nsFiscal + "retDistDFeInt", new XAttribute("versao", versao ?? "1.00"),
                new XElement(nsFiscal + "tpAmb", tpAmb),
                new XElement(nsFiscal + "verAplic", "Substitutos"),
                new XElement(nsFiscal + "cStat", cStat),
                new XElement(nsFiscal + "xMotivo", xMotivo),
                new XElement(nsFiscal + "dhResp", DateTime.Now.ToString("yyyy-MM-ddTHH:mm:sszzz")),
                new XElement(nsFiscal + "ultNSU", ultNSU),
                new XElement(nsFiscal + "maxNSU", maxNSU.ToString("D15")),
                lote.Count == 0 ? null : new XElement(nsFiscal + "loteDistDFeInt", lote.Select(x => new XElement(nsFiscal + "docZip",
                    new XAttribute("NSU", x.NSU.ToString("D15")), new XAttribute("schema", x.Schema), Convert.ToBase64String(Compactar(x.Xml))))));
            var resposta = new XElement(soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", soap),
                new XElement(soap + "Body", new XElement(nsWsdl + (operacao.Name.LocalName + "Response"),
                    new XElement(nsWsdl + (operacao.Name.LocalName + "Result"), retorno))));
            Program.Escrever(pContexto, 200, "text/xml", resposta.ToString(SaveOptions.DisableFormatting));
        }

        /// <summary>
        /// Chave de acesso do documento: o Id do documento (sem o prefixo) ou, num resumo ou evento, a chave que ele cita.
        /// </summary>
        private string Chave(XDocument pDocumento)
        {
            var id = pDocumento.Descendants(nsFiscal + ("inf" + (cModelo == "NFe" ? "NFe" : "Cte"))).Select(x => (string)x.Attribute("Id")).FirstOrDefault();
            return id != null ? id.Substring(3) : (string)pDocumento.Descendants(nsFiscal + ("ch" + cModelo)).FirstOrDefault();
        }

        private static byte[] Compactar(byte[] pConteudo)
        {
            using (var saida = new MemoryStream())
            {
                using (var gzip = new GZipStream(saida, CompressionMode.Compress))
                {
                    gzip.Write(pConteudo, 0, pConteudo.Length);
                }
                return saida.ToArray();
            }
        }
    }

    public class NFeDistribuicaoDFe : DistribuicaoDFe
    {
        public NFeDistribuicaoDFe()
            : base("NFe", new Dictionary<string, string>
            {
                { "nfeProc", "procNFe_v4.00.xsd" },
                { "resNFe", "resNFe_v1.01.xsd" },
                { "procEventoNFe", "procEventoNFe_v1.00.xsd" }
            })
        {
        }
    }

    public class CTeDistribuicaoDFe : DistribuicaoDFe
    {
        public CTeDistribuicaoDFe()
            : base("CTe", new Dictionary<string, string>
            {
                { "cteProc", "procCTe_v4.00.xsd" },
                { "procEventoCTe", "procEventoCTe_v4.00.xsd" }
            })
        {
        }
    }
}
