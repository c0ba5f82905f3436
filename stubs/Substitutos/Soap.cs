// Substitutos dos servidores de fora: leitura de uma chamada SOAP 1.1 (document/literal) e escrita da resposta.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml.Linq;

namespace Substitutos
{
    /// <summary>
    /// Uma chamada SOAP: a operação e seus parâmetros, pelo nome.
    /// </summary>
    public class Soap
    {
        private static readonly XNamespace Envelope = "http://schemas.xmlsoap.org/soap/envelope/";

        public string Operacao { get; private set; }
        public XNamespace Namespace { get; private set; }
        public Dictionary<string, string> Parametros { get; private set; }

        /// <summary>
        /// O elemento da operação, para parâmetros com estrutura.
        /// </summary>
        public XElement Corpo { get; private set; }

        public static Soap Ler(HttpListenerRequest pRequisicao)
        {
            using (var leitor = new StreamReader(pRequisicao.InputStream))
            {
                var operacao = XDocument.Parse(leitor.ReadToEnd()).Root.Element(Envelope + "Body").Elements().First();
                return new Soap
                {
                    Operacao = operacao.Name.LocalName,
                    Namespace = operacao.Name.Namespace,
                    Corpo = operacao,
                    Parametros = operacao.Elements().ToDictionary(x => x.Name.LocalName, x => x.Value)
                };
            }
        }

        /// <summary>
        /// Responde &lt;OperacaoResponse&gt;&lt;OperacaoResult&gt; com os campos do retorno.
        /// </summary>
        public void Responder(HttpListenerContext pContexto, params Tuple<string, object>[] pCampos)
        {
            ResponderConteudo(pContexto, Campos(pCampos));
        }

        /// <summary>
        /// Responde &lt;OperacaoResponse&gt;&lt;OperacaoResult&gt; com o conteúdo: um texto, bytes (em base64) ou
        /// elementos (os itens de uma lista, feitos por Elemento).
        /// </summary>
        public void ResponderConteudo(HttpListenerContext pContexto, object pConteudo)
        {
            var resultado = new XElement(Namespace + (Operacao + "Result"), pConteudo is byte[] ? Convert.ToBase64String((byte[])pConteudo) : pConteudo);
            Escrever(pContexto, 200, new XElement(Namespace + (Operacao + "Response"), resultado));
        }

        /// <summary>
        /// Um item de lista do retorno: &lt;pNome&gt; com os campos.
        /// </summary>
        public XElement Elemento(string pNome, params Tuple<string, object>[] pCampos)
        {
            return new XElement(Namespace + pNome, Campos(pCampos));
        }

        /// <summary>
        /// Recusa a chamada com um soap:Fault (o cliente recebe uma SoapException com a mensagem).
        /// </summary>
        public void Falhar(HttpListenerContext pContexto, string pMensagem)
        {
            Escrever(pContexto, 500, new XElement(Envelope + "Fault", new XElement("faultcode", "soap:Server"), new XElement("faultstring", pMensagem)));
        }

        private IEnumerable<XElement> Campos(Tuple<string, object>[] pCampos)
        {
            return pCampos.Select(x => new XElement(Namespace + x.Item1, x.Item2 is bool ? ((bool)x.Item2 ? "true" : "false") : x.Item2));
        }

        private static void Escrever(HttpListenerContext pContexto, int pStatus, XElement pCorpo)
        {
            var resposta = new XDocument(new XElement(Envelope + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Envelope),
                new XElement(Envelope + "Body", pCorpo)));
            Program.Escrever(pContexto, pStatus, "text/xml", resposta.Declaration + resposta.ToString(SaveOptions.DisableFormatting));
        }

        /// <summary>
        /// Responde &lt;OperacaoResponse&gt; com os elementos direto nele, sem &lt;OperacaoResult&gt; (serviços JAX-WS: vários &lt;return&gt;).
        /// </summary>
        public void ResponderElementos(HttpListenerContext pContexto, params XElement[] pElementos)
        {
            Escrever(pContexto, 200, new XElement(Namespace + (Operacao + "Response"), pElementos));
        }
    }
}
