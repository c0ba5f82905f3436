// Substituto dos web services SOAP da Belnenor (embarcadora cliente da transportadora): SI_ProcessaPreFaturaSync_OB
// devolve as pré-faturas que a Belnenor emitiu para o código da transportadora no período, e SI_ProcessaFatura_Sync
// recebe a fatura com os CT-e e as notas fiscais de cada um. A pré-fatura nasce do lado da Belnenor: aqui ela é
// publicada por POST /Belnenor/prefatura (JSON, como a embarcadora faria no seu sistema) e fica em memória.
// A Belnenor confere as chaves de acesso, recusa período invertido, fatura sem itens e fatura já recebida.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Xml.Linq;

namespace Substitutos.Integracoes
{
    /// <summary>
    /// Every request runs under a lock on faturas. Posts to /prefatura are checked and appended to
    /// preFaturas. Any other request is read as SOAP from its first dados element.
    /// SI_ProcessaFatura_Sync goes to ConferirFatura, which records "code/number" only when nothing
    /// fails, and the reply carries 100 or 400. Every other operation is treated as the pre-invoice
    /// query, with an inclusive dataDe to dataAte filter on the transporter code, answering either
    /// one mensagem element or one rebuilt DT_RecebePreFaturaDados per match. Key checks keep the
    /// first non-null text that Conferir.Chave returns, CT-e keys before NF-e keys.
    /// </summary>
    public class Belnenor : IServico
    {
        /// <summary>
        /// Pré-faturas publicadas: código da transportadora, data e o XML dos itens.
        /// </summary>
        private readonly List<Tuple<string, DateTime, Dictionary<string, object>>> preFaturas = new List<Tuple<string, DateTime, Dictionary<string, object>>>();
        private readonly HashSet<string> faturas = new HashSet<string>();

        public string[] Caminhos => new[] { "/Belnenor/SI_ProcessaPreFaturaSync_OB", "/Belnenor/SI_ProcessaFatura_Sync", "/Belnenor/prefatura" };

        public void Responder(HttpListenerContext pContexto)
        {
            lock (faturas)
            {
                if (pContexto.Request.Url.AbsolutePath.EndsWith("/prefatura"))
                {
                    Publicar(pContexto, Rest.Ler(pContexto.Request));
                    return;
                }
                var soap = Soap.Ler(pContexto.Request);
                XNamespace ns = soap.Namespace;
                var dados = soap.Corpo.Descendants(ns + "dados").First();
                if (soap.Operacao == "SI_ProcessaFatura_Sync")
                {
                    string erro = ConferirFatura(dados, ns);
                    soap.ResponderConteudo(pContexto, soap.Elemento("DT_ProcessaFaturaResponseDados", Tuple.Create("number", (object)(erro == null ? "100" : "400")),
                        Tuple.Create("message", (object)(erro ?? "Documento enviado com sucesso!"))));
                    return;
                }
                string transportadora = (string)dados.Element(ns + "codTranspMatriz");
                DateTime de = (DateTime)dados.Element(ns + "dataDe"), ate = (DateTime)dados.Element(ns + "dataAte");
                var doPeriodo = preFaturas.Where(x => x.Item1 == transportadora && x.Item2 >= de && x.Item2 <= ate).ToList();
                string mensagem = de > ate ? "Período inválido: data inicial depois da final."
                    : string.IsNullOrEmpty(transportadora) ? "Código da transportadora não informado."
                    : doPeriodo.Count == 0 ? "Nenhuma pré-fatura da transportadora " + transportadora + " no período." : null;
                if (mensagem != null)
                {
                    soap.ResponderConteudo(pContexto, soap.Elemento("DT_RecebePreFaturaDados", Tuple.Create("mensagem", (object)mensagem)));
                    return;
                }
                soap.ResponderConteudo(pContexto, doPeriodo.Select(x => PreFatura(soap, x)).ToList());
            }
        }

        private void Publicar(HttpListenerContext pContexto, Dictionary<string, object> pPreFatura)
        {
            DateTime data = DateTime.MinValue;
            var itens = pPreFatura.Lista("itens");
            string erro = string.IsNullOrEmpty(pPreFatura.Texto("codTranspMatriz")) ? "Código da transportadora não informado."
                : !DateTime.TryParse(pPreFatura.Texto("dataPreFatura"), CultureInfo.InvariantCulture, DateTimeStyles.None, out data) ? "Data da pré-fatura inválida."
                : itens.Count == 0 ? "Pré-fatura sem itens."
                : itens.Select(x => Conferir.Chave(x.Texto("chaveCTe")))
                    .Concat(itens.SelectMany(x => x.Lista("docFiscalRef")).Select(x => Conferir.Chave(x.Texto("chaveNFeCTe")))).FirstOrDefault(x => x != null);
            if (erro != null)
            {
                Rest.Responder(pContexto, 400, new { erro });
                return;
            }
            preFaturas.Add(Tuple.Create(pPreFatura.Texto("codTranspMatriz"), data, pPreFatura));
            Rest.Responder(pContexto, 200, new { mensagem = "Pré-fatura " + preFaturas.Count + " publicada com " + itens.Count + " item(ns)." });
        }

        private static XElement PreFatura(Soap pSoap, Tuple<string, DateTime, Dictionary<string, object>> pPreFatura)
        {
            XNamespace ns = pSoap.Namespace;
            return new XElement(ns + "DT_RecebePreFaturaDados",
                new XElement(ns + "dataPreFatura", pPreFatura.Item2.ToString("yyyy-MM-ddTHH:mm:ss")),
                new XElement(ns + "itens", pPreFatura.Item3.Lista("itens").Select(i => new XElement(ns + "DT_RecebePreFaturaDadosItens",
                    new XElement(ns + "serieDocFiscal", i.Texto("serieDocFiscal")),
                    new XElement(ns + "numeroDocFiscal", i.Texto("numeroDocFiscal")),
                    new XElement(ns + "dataDocFiscal", i.Texto("dataDocFiscal")),
                    new XElement(ns + "chaveCTe", i.Texto("chaveCTe")),
                    new XElement(ns + "transporte", new XElement(ns + "valorFrete", Convert.ToDecimal(i["valorFrete"]).ToString(CultureInfo.InvariantCulture))),
                    new XElement(ns + "docFiscalRef", i.Lista("docFiscalRef").Select(n => new XElement(ns + "DT_RecebePreFaturaDadosItensDocFiscalRef",
                        new XElement(ns + "serie", n.Texto("serie")),
                        new XElement(ns + "numero", n.Texto("numero")),
                        new XElement(ns + "dataEmissao", n.Texto("dataEmissao")),
                        new XElement(ns + "chaveNFeCTe", n.Texto("chaveNFeCTe")))))))));
        }

        private string ConferirFatura(XElement pDados, XNamespace ns)
        {
            var itens = pDados.Descendants(ns + "DT_ProcessaFaturaDadosItens").ToList();
            string fatura = (string)pDados.Element(ns + "codTranspMatriz") + "/" + (string)pDados.Element(ns + "numeroFatura");
            string erro = string.IsNullOrEmpty((string)pDados.Element(ns + "codTranspMatriz")) ? "Código da transportadora não informado."
                : (long?)pDados.Element(ns + "numeroFatura") <= 0 ? "Número da fatura não informado."
                : itens.Count == 0 ? "Fatura sem itens."
                : faturas.Contains(fatura) ? "Fatura " + fatura + " já recebida."
                : itens.Select(x => Conferir.Chave((string)x.Element(ns + "chaveCTe")))
                    .Concat(itens.SelectMany(x => x.Descendants(ns + "chaveNFeCTe")).Select(x => Conferir.Chave(x.Value))).FirstOrDefault(x => x != null);
            if (erro == null)
            {
                faturas.Add(fatura);
            }
            return erro;
        }
    }
}
