// Substituto da API da Aferineu (gestão de pneus): POST veiculos, marcas, modelos e pneus, com o token da conta no corpo JSON.
// Guarda por token o que recebeu: placa fora do padrão, marca ou modelo sem descrição, pneu sem número de fogo, modelo ou pneu de
// uma marca que não foi enviada antes, e veículo ou pneu repetido são recusados (4xx com {"mensagem": ...}).
// Consultas, também por POST e respondidas do que a conta enviou: dadosauxiliares (marcas e modelos), afericoes (cada pneu é
// aferido quando cadastrado: os cadastrados entre datainicial e datafinal, yyyy-MM-dd) e veiculos/pneus (os pneus da placa).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;

namespace Substitutos.Aferineu
{
    public class Aferineu : IServico
    {
        private static readonly ConcurrentDictionary<string, Dictionary<string, object>> Recebidos = new ConcurrentDictionary<string, Dictionary<string, object>>();

        public string[] Caminhos => new[] { "/aferineu/veiculos", "/aferineu/marcas", "/aferineu/modelos", "/aferineu/pneus", "/aferineu/dadosauxiliares", "/aferineu/afericoes", "/aferineu/veiculos/pneus" };

        public void Responder(HttpListenerContext pContexto)
        {
            var envio = Rest.Ler(pContexto.Request);
            string recurso = pContexto.Request.Url.AbsolutePath.Substring("/aferineu/".Length).ToLowerInvariant();
            string token = Campo(envio, "token");

            int status = 201;
            string mensagem;
            if (token == "")
            {
                status = 401;
                mensagem = "Token não informado.";
            }
            else if ((recurso == "veiculos" || recurso == "veiculos/pneus") && !Conferir.Placa(Campo(envio, "placa")))
            {
                status = 400;
                mensagem = "Placa inválida: " + Campo(envio, "placa");
            }
            else if (recurso == "afericoes" && !(Data(envio, "datainicial") <= Data(envio, "datafinal")))
            {
                status = 400;
                mensagem = "Período inválido: " + Campo(envio, "datainicial") + " a " + Campo(envio, "datafinal");
            }
            else if (recurso == "dadosauxiliares" || recurso == "afericoes" || recurso == "veiculos/pneus")
            {
                status = 200;
                mensagem = Consultar(recurso, token, envio);
            }
            else if ((recurso == "marcas" || recurso == "modelos") && Campo(envio, "descricao") == "")
            {
                status = 400;
                mensagem = "Descrição " + (recurso == "marcas" ? "da marca" : "do modelo") + " não informada.";
            }
            else if (recurso == "pneus" && Campo(envio, "numerofogo") == "")
            {
                status = 400;
                mensagem = "Número de fogo não informado.";
            }
            else if ((recurso == "pneus" || recurso == "modelos") && !Recebidos.ContainsKey(token + "|marcas|" + Campo(envio, "marca").ToUpperInvariant()))
            {
                status = 422;
                mensagem = "Marca " + Campo(envio, "marca") + " não cadastrada.";
            }
            else
            {
                string chave = recurso == "veiculos" ? Campo(envio, "placa") : recurso == "pneus" ? Campo(envio, "numerofogo") : Campo(envio, "descricao");
                envio["recebido"] = DateTime.Now;
                if (Recebidos.TryAdd(token + "|" + recurso + "|" + chave.ToUpperInvariant(), envio) || recurso == "marcas" || recurso == "modelos")
                {
                    mensagem = (recurso == "veiculos" ? "Veículo " + chave + " cadastrado." : recurso == "marcas" ? "Marca " + chave + " cadastrada." : recurso == "modelos" ? "Modelo " + chave + " cadastrado." : "Pneu " + chave + " cadastrado.");
                }
                else
                {
                    status = 409;
                    mensagem = (recurso == "veiculos" ? "Veículo " : "Pneu ") + chave + " já cadastrado.";
                }
            }
            Rest.Responder(pContexto, status, new { mensagem });
        }

        /// <summary>
        /// Marcas e modelos (dadosauxiliares), pneus aferidos no período (afericoes) ou pneus da placa (veiculos/pneus) da conta.
        /// </summary>
        private static string Consultar(string pRecurso, string pToken, Dictionary<string, object> pEnvio)
        {
            Func<string, List<Dictionary<string, object>>> recebidos = x => Recebidos.Where(r => r.Key.StartsWith(pToken + "|" + x + "|")).OrderBy(r => r.Key).Select(r => r.Value).ToList();
            if (pRecurso == "dadosauxiliares")
            {
                return "Marcas: " + string.Join(", ", recebidos("marcas").Select(x => Campo(x, "descricao"))) + ". Modelos: " + string.Join(", ", recebidos("modelos").Select(x => Campo(x, "descricao") + " (" + Campo(x, "marca") + ")")) + ".";
            }
            if (pRecurso == "afericoes")
            {
                var afericoes = recebidos("pneus").Where(x => ((DateTime)x["recebido"]).Date >= Data(pEnvio, "datainicial") && ((DateTime)x["recebido"]).Date <= Data(pEnvio, "datafinal")).ToList();
                return "Aferições de " + Campo(pEnvio, "datainicial") + " a " + Campo(pEnvio, "datafinal") + ": "
                    + (afericoes.Any() ? string.Join(", ", afericoes.Select(x => Campo(x, "numerofogo") + " em " + ((DateTime)x["recebido"]).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture))) : "nenhuma") + ".";
            }
            var pneus = recebidos("pneus").Where(x => Campo(x, "placa").ToUpperInvariant() == Campo(pEnvio, "placa")).ToList();
            return "Pneus do veículo " + Campo(pEnvio, "placa") + ": " + (pneus.Any() ? string.Join(", ", pneus.Select(x => Campo(x, "numerofogo") + " (" + Campo(x, "marca") + ")")) : "nenhum") + ".";
        }

        private static string Campo(Dictionary<string, object> pEnvio, string pNome)
        {
            return pEnvio.ContainsKey(pNome) && pEnvio[pNome] != null ? pEnvio[pNome].ToString() : "";
        }

        private static DateTime? Data(Dictionary<string, object> pEnvio, string pNome)
        {
            return DateTime.TryParseExact(Campo(pEnvio, pNome), "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime data) ? data : (DateTime?)null;
        }
    }
}
