// Substituto da API da VBLOG (controleembarque.com.br, envDocSub) para os CT-e de subcontratação: a conta é o CNPJ e o
// token de Autentic (CNPJ com dígitos válidos e token informado, senão Cod 401). A conta tem dois CT-e publicados pelo
// contratante (NSU 1 e 2, o segundo depois cancelado): Autorizado devolve os de NSU maior que o pedido, Cancelado o
// cancelamento de NSU maior que o pedido, NFe o xml da NF-e de uma chave válida, e Upload/CTe recebe os CT-e da
// transportadora e confere que cada um tem como documento anterior um CT-e da conta (041 se já recebido antes).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml.Linq;
using Substitutos.Fiscal;

namespace Substitutos.VBLOG
{
    public class VBLOG : IServico
    {
        private static readonly XNamespace Cte = "http://www.portalfiscal.inf.br/cte";
        private readonly HashSet<string> recebidos = new HashSet<string>();

        public string[] Caminhos => new[] { "/Centauro/SubContratado/envDocSub/Autorizado", "/Centauro/SubContratado/envDocSub/Cancelado",
            "/Centauro/Subcontratado/envDocSub/NFe", "/Centauro/Subcontratado/envDocSub/Upload/CTe" };

        public void Responder(HttpListenerContext pContexto)
        {
            XElement envio;
            using (var leitor = new StreamReader(pContexto.Request.InputStream))
            {
                envio = XElement.Parse(leitor.ReadToEnd());
            }
            string conta = (string)envio.Element("Autentic")?.Element("xCNPJ");
            string caminho = pContexto.Request.Url.AbsolutePath;
            if (!Conferir.Cnpj(conta) || string.IsNullOrEmpty((string)envio.Element("Autentic")?.Element("xToken")))
            {
                Escrever(pContexto, Retorno(caminho, "401", "Autenticação inválida."));
                return;
            }

            long nsu;
            long.TryParse((string)envio.Element("Control")?.Element("NSU"), out nsu);
            var publicados = Publicados(conta);
            if (caminho.EndsWith("Autorizado"))
            {
                var novos = publicados.Where((x, i) => i + 1 > nsu).Select((x, i) => new XElement("grupoDoc", new XElement("NSU", nsu + i + 1),
                    new XElement("ProtAver", "AVB" + x.Item1.Substring(25, 9)), new XElement("xXMLCTe", XElement.Parse(x.Item2)))).ToList();
                Escrever(pContexto, novos.Count == 0 ? Retorno(caminho, "002", "Nenhum documento após o NSU " + nsu + ".")
                    : Retorno(caminho, "001", novos.Count + " documento(s).", new XElement("gZip", new XElement("Seg", new XElement("xSeg", "SEGURADORA DA CONTA"),
                        new XElement("CNPJSeg", DocumentoFiscal.CnpjDe("seguradora " + conta)), new XElement("nApol", conta.Substring(0, 8)), novos))));
            }
            else if (caminho.EndsWith("Cancelado"))
            {
                Escrever(pContexto, nsu >= 1 ? Retorno(caminho, "002", "Nenhum cancelamento após o NSU " + nsu + ".")
                    : Retorno(caminho, "001", "1 cancelamento.", new XElement("gZip", new XElement("grupoDoc", new XElement("CHV_CTE", publicados[1].Item1),
                        new XElement("DT_CANC", DateTime.Today.ToString("yyyy-MM-dd'T'08:00:00")), new XElement("nProt_CANC", "2" + publicados[1].Item1.Substring(25, 9)), new XElement("NSU", 1)))));
            }
            else if (caminho.EndsWith("NFe"))
            {
                string chave = (string)envio.Element("Control")?.Element("chaveNFe");
                Escrever(pContexto, Conferir.Chave(chave) != null ? Retorno(caminho, "404", "Chave de NF-e inválida: " + chave)
                    : Retorno(caminho, "001", "NF-e encontrada.", new XElement("grupoDoc", new XElement("xXMLNFe", XElement.Parse(DocumentoFiscal.NFe(chave, DateTime.Today, conta))))));
            }
            else
            {
                var retornos = envio.Element("Control").Elements("grupoDoc").Select(x => Recepcao(conta, publicados, x)).ToList();
                Escrever(pContexto, new XElement("retrecepDocSub", new XElement("grupoDoc", retornos)));
            }
        }

        /// <summary>
        /// Os dois CT-e (chave e xml) que o contratante publicou para a conta.
        /// </summary>
        private static List<Tuple<string, string>> Publicados(string pConta)
        {
            string contratante = DocumentoFiscal.CnpjDe("contratante " + pConta);
            return Enumerable.Range(1, 2).Select(x =>
            {
                string chave = DocumentoFiscal.Chave(DateTime.Today, contratante, 57, 3, x);
                return Tuple.Create(chave, DocumentoFiscal.CTe(chave, DateTime.Today, contratante, pConta, DocumentoFiscal.Chave(DateTime.Today, pConta, 55, 1, x)));
            }).ToList();
        }

        /// <summary>
        /// Retorno de um CT-e de subcontratação recebido: o CT-e da conta que ele tem como documento anterior.
        /// </summary>
        private XElement Recepcao(string pConta, List<Tuple<string, string>> pPublicados, XElement pGrupoDoc)
        {
            string anterior = pGrupoDoc.Descendants(Cte + "chCTe").Select(x => x.Value).FirstOrDefault(x => pPublicados.Any(y => y.Item1 == x));
            if (anterior == null)
            {
                return new XElement("RetDoc", new XElement("Cod", "404"), new XElement("chDoc", ""), new XElement("Desc", "CT-e sem documento anterior desta conta."));
            }
            bool novo;
            lock (recebidos)
            {
                novo = recebidos.Add(pConta + anterior);
            }
            return new XElement("RetDoc", new XElement("Cod", novo ? "001" : "041"), new XElement("chDoc", anterior), new XElement("Desc", novo ? "CT-e recebido." : "CT-e já recebido."));
        }

        private static XElement Retorno(string pCaminho, string pCod, string pDescricao, params XElement[] pConteudo)
        {
            string raiz = pCaminho.EndsWith("Cancelado") ? "retDocSubCanc" : pCaminho.EndsWith("NFe") ? "retDocSubNFe" : pCaminho.EndsWith("CTe") ? "retrecepDocSub" : "retDocSub";
            return new XElement(raiz, new XElement("Control", new XElement("Cod", pCod), new XElement("xDesc", pDescricao)), pConteudo);
        }

        private static void Escrever(HttpListenerContext pContexto, XElement pRetorno)
        {
            Program.Escrever(pContexto, 200, "application/xml", pRetorno.ToString(SaveOptions.DisableFormatting));
        }
    }
}
