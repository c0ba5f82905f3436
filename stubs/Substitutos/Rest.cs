// Substitutos dos servidores de fora: leitura de uma chamada REST com corpo JSON e escrita da resposta em JSON.
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Web.Script.Serialization;

namespace Substitutos
{
    public static class Rest
    {
        public static readonly JavaScriptSerializer Json = new JavaScriptSerializer { MaxJsonLength = int.MaxValue };

        /// <summary>
        /// O corpo JSON da requisição (objetos como Dictionary&lt;string, object&gt;, listas como ArrayList); vazio quando não há corpo.
        /// </summary>
        public static Dictionary<string, object> Ler(HttpListenerRequest pRequisicao)
        {
            using (var leitor = new StreamReader(pRequisicao.InputStream))
            {
                string corpo = leitor.ReadToEnd();
                return corpo.Trim().Length == 0 ? new Dictionary<string, object>() : Json.Deserialize<Dictionary<string, object>>(corpo);
            }
        }

        public static void Responder(HttpListenerContext pContexto, int pStatus, object pCorpo)
        {
            Program.Escrever(pContexto, pStatus, "application/json", Json.Serialize(pCorpo));
        }

        /// <summary>
        /// Texto de um campo do objeto JSON (nulo quando ausente).
        /// </summary>
        public static string Texto(this Dictionary<string, object> pObjeto, string pCampo)
        {
            object valor;
            return pObjeto != null && pObjeto.TryGetValue(pCampo, out valor) && valor != null ? valor.ToString() : null;
        }

        /// <summary>
        /// Os objetos de uma lista do objeto JSON (vazia quando ausente).
        /// </summary>
        public static List<Dictionary<string, object>> Lista(this Dictionary<string, object> pObjeto, string pCampo)
        {
            var lista = new List<Dictionary<string, object>>();
            object valor;
            if (pObjeto != null && pObjeto.TryGetValue(pCampo, out valor) && valor is System.Collections.IEnumerable)
            {
                foreach (var item in (System.Collections.IEnumerable)valor)
                {
                    lista.Add(item as Dictionary<string, object>);
                }
            }
            return lista;
        }

        public static Dictionary<string, object> Objeto(this Dictionary<string, object> pObjeto, string pCampo)
        {
            object valor;
            return pObjeto != null && pObjeto.TryGetValue(pCampo, out valor) ? valor as Dictionary<string, object> : null;
        }
    }
}
