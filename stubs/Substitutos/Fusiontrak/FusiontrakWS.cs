// Substituto do FusiontrakWSService do Fusion DMS (obtemEventos), de onde o ZaldeTor importa as ocorrências das entregas
// (pedido ERP, tipo e data/hora do evento). Os eventos nascem do lado do Fusion: aqui são publicados por POST
// /Fusiontrak/eventos (JSON com usuario, senha, t32_seq_pedido_erp, t15_tipo numérico e t15_dataHora) e recebem o id
// seguinte da conta. obtemEventos devolve, em JSON, os eventos da conta (usuário e senha da publicação) com id maior que o
// último importado; conta desconhecida ou senha errada recebem um soap:Fault.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace Substitutos.Fusiontrak
{
    public class FusiontrakWS : IServico
    {
        private readonly Dictionary<string, string> senhas = new Dictionary<string, string>();
        private readonly List<Dictionary<string, object>> eventos = new List<Dictionary<string, object>>();

        public string[] Caminhos => new[] { "/Fusiontrak/FusiontrakWSService", "/Fusiontrak/eventos" };

        public void Responder(HttpListenerContext pContexto)
        {
            lock (eventos)
            {
                if (pContexto.Request.Url.AbsolutePath.EndsWith("/eventos"))
                {
                    var evento = Rest.Ler(pContexto.Request);
                    string usuario = evento.Texto("usuario"), senha;
                    DateTime dataHora;
                    int tipo;
                    string erro = string.IsNullOrEmpty(usuario) || string.IsNullOrEmpty(evento.Texto("senha")) ? "Informe usuário e senha da conta."
                        : senhas.TryGetValue(usuario, out senha) && senha != evento.Texto("senha") ? "Senha inválida para " + usuario + "."
                        : string.IsNullOrEmpty(evento.Texto("t32_seq_pedido_erp")) ? "Pedido ERP obrigatório."
                        : !int.TryParse(evento.Texto("t15_tipo"), out tipo) ? "Tipo de evento inválido: " + evento.Texto("t15_tipo")
                        : !DateTime.TryParse(evento.Texto("t15_dataHora"), out dataHora) ? "Data/hora inválida: " + evento.Texto("t15_dataHora") : null;
                    if (erro != null)
                    {
                        Rest.Responder(pContexto, 400, new { mensagem = erro });
                        return;
                    }
                    senhas[usuario] = evento.Texto("senha");
                    evento["t15_id"] = eventos.Count(x => x.Texto("usuario") == usuario) + 1L;
                    eventos.Add(evento);
                    Rest.Responder(pContexto, 200, new { t15_id = evento["t15_id"], mensagem = "Evento publicado." });
                    return;
                }

                var soap = Soap.Ler(pContexto.Request);
                var p = soap.Parametros;
                string conta = p["pUsuariowebservice"], senhaConta;
                long ultimo;
                if (soap.Operacao != "obtemEventos" || !senhas.TryGetValue(conta, out senhaConta) || senhaConta != p["pSenhawebservice"] || !long.TryParse(p["pUltimoId"], out ultimo))
                {
                    soap.Falhar(pContexto, soap.Operacao != "obtemEventos" ? "Operação desconhecida: " + soap.Operacao : "Usuário ou senha inválidos, ou último id mal formado.");
                    return;
                }
                var novos = eventos.Where(x => x.Texto("usuario") == conta && (long)x["t15_id"] > ultimo)
                    .Select(x => new { t15_id = x["t15_id"], t32_seq_pedido_erp = x.Texto("t32_seq_pedido_erp"), t15_tipo = x.Texto("t15_tipo"), t15_dataHora = x.Texto("t15_dataHora") });
                soap.ResponderConteudo(pContexto, Rest.Json.Serialize(novos));
            }
        }
    }
}
