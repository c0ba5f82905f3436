// Substituto da API da Aferineu (gestão de pneus): POST veiculos, marcas e pneus, com o token da conta no corpo JSON.
// Guarda por token o que recebeu: placa fora do padrão, marca sem descrição, pneu sem número de fogo ou de uma marca
// que não foi enviada antes, e veículo ou pneu repetido são recusados (4xx com {"mensagem": ...}).
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net;

namespace Substitutos.Aferineu
{
    public class Aferineu : IServico
    {
        private static readonly ConcurrentDictionary<string, bool> Recebidos = new ConcurrentDictionary<string, bool>();

        public string[] Caminhos => new[] { "/aferineu/veiculos", "/aferineu/marcas", "/aferineu/pneus" };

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
            else if (recurso == "veiculos" && !Conferir.Placa(Campo(envio, "placa")))
            {
                status = 400;
                mensagem = "Placa inválida: " + Campo(envio, "placa");
            }
            else if (recurso == "marcas" && Campo(envio, "descricao") == "")
            {
                status = 400;
                mensagem = "Descrição da marca não informada.";
            }
            else if (recurso == "pneus" && Campo(envio, "numerofogo") == "")
            {
                status = 400;
                mensagem = "Número de fogo não informado.";
            }
            else if (recurso == "pneus" && !Recebidos.ContainsKey(token + "|marcas|" + Campo(envio, "marca").ToUpperInvariant()))
            {
                status = 422;
                mensagem = "Marca " + Campo(envio, "marca") + " não cadastrada.";
            }
            else
            {
                string chave = recurso == "veiculos" ? Campo(envio, "placa") : recurso == "marcas" ? Campo(envio, "descricao") : Campo(envio, "numerofogo");
                if (Recebidos.TryAdd(token + "|" + recurso + "|" + chave.ToUpperInvariant(), true) || recurso == "marcas")
                {
                    mensagem = (recurso == "veiculos" ? "Veículo " + chave + " cadastrado." : recurso == "marcas" ? "Marca " + chave + " cadastrada." : "Pneu " + chave + " cadastrado.");
                }
                else
                {
                    status = 409;
                    mensagem = (recurso == "veiculos" ? "Veículo " : "Pneu ") + chave + " já cadastrado.";
                }
            }
            Rest.Responder(pContexto, status, new { mensagem });
        }

        private static string Campo(Dictionary<string, object> pEnvio, string pNome)
        {
            return pEnvio.ContainsKey(pNome) && pEnvio[pNome] != null ? pEnvio[pNome].ToString() : "";
        }
    }
}
