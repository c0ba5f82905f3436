// Substituto da API da UpDocs (backend/api), onde o SolreZo consulta, dia a dia, os documentos fiscais que terceiros
// emitiram para uma filial. A filial se identifica pelo CNPJ (client_id, com dígitos verificadores conferidos) e pelo
// token de acesso (client_secret); cada dia consultado é conferido (data válida, não futura) e guardado, e a resposta
// diz quantas vezes aquele dia já foi consultado pela filial.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Web.Script.Serialization;

namespace Substitutos.UpDocs
{
    public class UpDocs : IServico
    {
        private static readonly JavaScriptSerializer Json = new JavaScriptSerializer();

        /// <summary>
        /// Consultas já feitas, por filial e dia.
        /// </summary>
        private readonly Dictionary<string, int> consultas = new Dictionary<string, int>();

        public string[] Caminhos => new[] { "/backend/api/consultaDocumentosPorData" };

        public void Responder(HttpListenerContext pContexto)
        {
            string cnpj = pContexto.Request.Headers["client_id"] ?? "";
            string token = pContexto.Request.Headers["client_secret"] ?? "";
            if (!Conferir.Cnpj(cnpj) || token.Length == 0)
            {
                Program.Escrever(pContexto, 401, "application/json", Json.Serialize(new { success = false, message = "Credenciais inválidas: client_id (CNPJ) e client_secret são obrigatórios." }));
                return;
            }

            var corpo = Json.Deserialize<Dictionary<string, object>>(new StreamReader(pContexto.Request.InputStream).ReadToEnd());
            string texto = corpo != null && corpo.ContainsKey("data") ? Convert.ToString(corpo["data"]) : "";
            DateTime dia;
            string mensagem;
            bool sucesso = false;
            if (!DateTime.TryParseExact(texto, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out dia))
            {
                mensagem = "Data inválida: " + texto + " (formato aaaammdd).";
            }
            else if (dia > DateTime.Today)
            {
                mensagem = "Data " + dia.ToString("dd/MM/yyyy") + " ainda não ocorreu.";
            }
            else
            {
                int vezes;
                lock (consultas)
                {
                    consultas.TryGetValue(cnpj + texto, out vezes);
                    consultas[cnpj + texto] = ++vezes;
                }
                sucesso = true;
                mensagem = "Documentos de " + dia.ToString("dd/MM/yyyy") + " da filial " + cnpj + " consultados (" + vezes + "ª consulta do dia).";
            }
            Program.Escrever(pContexto, 200, "application/json", Json.Serialize(new { success = sucesso, message = mensagem }));
        }

    }
}
