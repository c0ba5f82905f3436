// Substituto da API da Comprovei (plataforma de gerenciamento de risco e comprovação de entregas) nos ambientes prod/ e
// dev/: autenticacao-grs dá o token ao solicitante, solicitacao_inclusao_carga recebe a viagem (condutor, placa e os
// documentos de cada ponto de parada) e obter_evento_carga devolve os eventos das cargas recebidas. Aqui a plataforma
// guarda em memória os tokens dados e as viagens de cada cliente: recusa token desconhecido, CPF, placa ou chave de
// documento inválidos e viagem repetida, e os eventos são os das viagens que o cliente enviou (um "em trânsito" por
// documento, na hora em que a viagem chegou).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace Substitutos.Integracoes
{
    public class Comprovei : IServico
    {
        private const int EventoEmTransito = 1;

        /// <summary>
        /// Solicitante de cada token dado.
        /// </summary>
        private readonly Dictionary<string, string> tokens = new Dictionary<string, string>();

        /// <summary>
        /// Viagens recebidas por cliente: número da viagem, hora e os pedidos (documentos) que leva.
        /// </summary>
        private readonly Dictionary<string, List<Tuple<string, DateTime, List<string>>>> viagens = new Dictionary<string, List<Tuple<string, DateTime, List<string>>>>();

        public string[] Caminhos => new[] { "prod", "dev" }
            .SelectMany(x => new[] { "/Comprovei/" + x + "/autenticacao-grs", "/Comprovei/" + x + "/solicitacao_inclusao_carga", "/Comprovei/" + x + "/obter_evento_carga" }).ToArray();

        public void Responder(HttpListenerContext pContexto)
        {
            var corpo = Rest.Ler(pContexto.Request);
            string metodo = pContexto.Request.Url.AbsolutePath.Substring(pContexto.Request.Url.AbsolutePath.LastIndexOf('/') + 1);
            lock (tokens)
            {
                if (metodo == "autenticacao-grs")
                {
                    Autenticar(pContexto, corpo);
                    return;
                }
                string solicitante;
                string erro = !tokens.TryGetValue(corpo.Texto("solicitante_token") ?? "", out solicitante) || solicitante != corpo.Texto("solicitante_id") ? "Token do solicitante inválido."
                    : string.IsNullOrEmpty(corpo.Texto("usuario")) || string.IsNullOrEmpty(corpo.Texto("senha")) ? "Usuário e senha do cliente não informados."
                    : string.IsNullOrEmpty(corpo.Texto("cliente_documento")) ? "Documento do cliente não informado." : null;
                if (erro != null)
                {
                    Rest.Responder(pContexto, 200, new { body = new { erro } });
                    return;
                }
                if (metodo == "solicitacao_inclusao_carga")
                {
                    IncluirCarga(pContexto, corpo);
                }
                else
                {
                    ObterEventos(pContexto, corpo.Texto("cliente_documento"));
                }
            }
        }

        private void Autenticar(HttpListenerContext pContexto, Dictionary<string, object> pCorpo)
        {
            long solicitante;
            if (!long.TryParse(pCorpo.Texto("solicitante_id"), out solicitante) || solicitante <= 0 || string.IsNullOrEmpty(pCorpo.Texto("solicitante_senha")))
            {
                Rest.Responder(pContexto, 200, new { verify = "false", msg = "Falha na autenticação: ", token_detail = "solicitante ou senha não informados." });
                return;
            }
            string token = "GRS" + solicitante + "-" + (tokens.Count + 1) + "-" + Math.Abs(pCorpo.Texto("solicitante_senha").GetHashCode());
            tokens[token] = solicitante.ToString();
            Rest.Responder(pContexto, 200, new { verify = "true", msg = "", token_detail = new { access_token = token, expires_in = 3600 } });
        }

        private void IncluirCarga(HttpListenerContext pContexto, Dictionary<string, object> pViagem)
        {
            string cliente = pViagem.Texto("cliente_documento"), numero = pViagem.Texto("numero_viagem");
            var documentos = pViagem.Lista("ponto_parada").SelectMany(x => x.Lista("documento")).ToList();
            List<Tuple<string, DateTime, List<string>>> doCliente;
            if (!viagens.TryGetValue(cliente, out doCliente))
            {
                viagens[cliente] = doCliente = new List<Tuple<string, DateTime, List<string>>>();
            }
            var erros = new List<string>();
            if (string.IsNullOrEmpty(numero) || doCliente.Any(x => x.Item1 == numero))
                erros.Add("Viagem " + numero + " já enviada ou sem número.");
            erros.AddRange(pViagem.Lista("condutor").Where(x => !Conferir.Cpf(x.Texto("documento_identificador"))).Select(x => "CPF do condutor inválido: " + x.Texto("documento_identificador")));
            string placa = pViagem.Objeto("tracionador").Texto("identificador");
            if (!Conferir.Placa(placa))
                erros.Add("Placa do tracionador inválida: " + placa);
            if (documentos.Count == 0)
                erros.Add("Viagem sem documentos nos pontos de parada.");
            erros.AddRange(documentos.Select(x => Conferir.Chave(x.Texto("chave_documento"))).Where(x => x != null));
            erros.AddRange(documentos.Where(x => string.IsNullOrEmpty(x.Texto("pedido_interno"))).Select(x => "Documento sem pedido interno: " + x.Texto("chave_documento")));
            if (erros.Count > 0)
            {
                Rest.Responder(pContexto, 200, new { body = new { erros } });
                return;
            }
            doCliente.Add(Tuple.Create(numero, DateTime.UtcNow, documentos.Select(x => x.Texto("pedido_interno")).ToList()));
            string protocolo = cliente + "-" + numero + "-" + doCliente.Count;
            Rest.Responder(pContexto, 200, new { body = new { Body = new { uploadrouteresponse = new { protocolo, status = "Carga " + numero + " incluída com " + documentos.Count + " documento(s)." } } } });
        }

        private void ObterEventos(HttpListenerContext pContexto, string pCliente)
        {
            List<Tuple<string, DateTime, List<string>>> doCliente;
            if (!viagens.TryGetValue(pCliente, out doCliente) || doCliente.Count == 0)
            {
                Rest.Responder(pContexto, 200, new { body = new { erro = "Nenhuma carga do cliente " + pCliente + "." } });
                return;
            }
            var eventos = doCliente.SelectMany(v => v.Item3.Select(p => new { pedido_interno = p, id_tipo = EventoEmTransito, dthr_gmt = v.Item2.ToString("yyyy-MM-ddTHH:mm:ssZ") })).ToList();
            Rest.Responder(pContexto, 200, new { body = new { ocorrencia_evento = eventos } });
        }
    }
}
