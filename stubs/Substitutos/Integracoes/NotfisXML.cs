// Substitutos das plataformas de EDI que entregam NOTFIS (aviso de notas fiscais a transportar) em XML à transportadora:
// a NeoGrid (GET notfis?cnpj=, autenticação Basic) e a NDD Frete (POST notfis/consultar com usuário, senha e CNPJ).
// O NOTFIS nasce do lado do embarcador: aqui ele é publicado por POST /NeoGrid/notfis ou /NDDFrete/notfis (JSON com cnpj
// da transportadora, id e xml), que confere o XML e as chaves das notas; a consulta entrega os NOTFIS ainda não
// entregues àquele CNPJ e os marca como entregues. Credencial ausente é recusada (401).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;

namespace Substitutos.Integracoes
{
    public abstract class PlataformaNotfis : IServico
    {
        /// <summary>
        /// NOTFIS publicados: CNPJ da transportadora, id, xml e se já foi entregue.
        /// </summary>
        private readonly List<Dictionary<string, object>> notfis = new List<Dictionary<string, object>>();

        protected abstract string Raiz { get; }

        public string[] Caminhos => new[] { Raiz + "/notfis", Raiz + "/notfis/consultar" };

        /// <summary>
        /// O CNPJ consultado, ou nulo quando a credencial não vale.
        /// </summary>
        protected abstract string Consulta(HttpListenerRequest pRequisicao, Dictionary<string, object> pCorpo);

        public void Responder(HttpListenerContext pContexto)
        {
            var corpo = Rest.Ler(pContexto.Request);
            lock (notfis)
            {
                if (pContexto.Request.HttpMethod == "POST" && pContexto.Request.Url.AbsolutePath == Raiz + "/notfis")
                {
                    string erro = Conferir(corpo.Texto("xml"));
                    if (erro == null)
                        notfis.Add(corpo);
                    Rest.Responder(pContexto, erro == null ? 200 : 400, new { mensagem = erro ?? "NOTFIS " + corpo.Texto("id") + " publicado." });
                    return;
                }
                string cnpj = Consulta(pContexto.Request, corpo);
                if (cnpj == null)
                {
                    Rest.Responder(pContexto, 401, new { mensagem = "Credencial inválida." });
                    return;
                }
                var pendentes = notfis.Where(x => x.Texto("cnpj") == cnpj && !x.ContainsKey("entregue")).ToList();
                pendentes.ForEach(x => x["entregue"] = true);
                Rest.Responder(pContexto, 200, new { documentos = pendentes.Select(x => new { id = x.Texto("id"), xml = x.Texto("xml") }) });
            }
        }

        private static string Conferir(string pXml)
        {
            try
            {
                var notas = XDocument.Parse(pXml).Root.Elements("nota").ToList();
                return notas.Count == 0 ? "NOTFIS sem notas." : notas.Select(x => Substitutos.Conferir.Chave((string)x.Attribute("chave"))).FirstOrDefault(x => x != null);
            }
            catch (Exception ex)
            {
                return "XML do NOTFIS inválido: " + ex.Message;
            }
        }
    }

    public class NeoGrid : PlataformaNotfis
    {
        protected override string Raiz => "/NeoGrid";

        protected override string Consulta(HttpListenerRequest pRequisicao, Dictionary<string, object> pCorpo)
        {
            string autorizacao = pRequisicao.Headers["Authorization"] ?? "";
            string credencial = autorizacao.StartsWith("Basic ") ? Encoding.UTF8.GetString(Convert.FromBase64String(autorizacao.Substring(6))) : "";
            return credencial.Split(':').All(x => x.Length > 0) && credencial.Contains(':') ? pRequisicao.QueryString["cnpj"] : null;
        }
    }

    public class NDDFrete : PlataformaNotfis
    {
        protected override string Raiz => "/NDDFrete";

        protected override string Consulta(HttpListenerRequest pRequisicao, Dictionary<string, object> pCorpo)
        {
            return string.IsNullOrEmpty(pCorpo.Texto("usuario")) || string.IsNullOrEmpty(pCorpo.Texto("senha")) ? null : pCorpo.Texto("cnpj");
        }
    }
}
