// Substituto da API da UpDocs (backend/api), onde o SolreZo consulta, dia a dia, os documentos fiscais que terceiros
// emitiram para uma filial. A filial se identifica pelo CNPJ (client_id, com dígitos verificadores conferidos) e pelo
// token de acesso (client_secret); cada dia consultado é conferido (data válida, não futura) e guardado, e a resposta
// diz quantas vezes aquele dia já foi consultado pela filial.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;

namespace Substitutos.UpDocs
{
    public class UpDocs : IServico
    {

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
                Rest.Responder(pContexto, 401, new { success = false, message = "Credenciais inválidas: client_id (CNPJ) e client_secret são obrigatórios." });
                return;
            }

            string texto = Rest.Ler(pContexto.Request).Texto("data") ?? "";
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
            Rest.Responder(pContexto, 200, new { success = sucesso, message = mensagem });
        }
    }
}
