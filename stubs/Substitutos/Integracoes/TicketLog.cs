// Substituto da API REST da TicketLog (administradora de cartões de combustível): transacaoVeiculo/search devolve, para o
// cliente e o dia pedidos, os abastecimentos feitos com os cartões dos seus veículos. Aqui os cartões são cadastrados por
// POST /ticketlog-servicos/ebs/cartaoVeiculo (cliente, placa, matrícula do motorista, posto e hodômetro inicial), como a
// transportadora faria no portal, e cada cartão abastece uma vez por dia, às 8h, 40 litros a 5,89: o código da transação,
// o hodômetro e os valores saem do cartão e do dia. Recusa (401) credencial Basic que não seja "usuário:senha" e (400)
// cliente ou período inválidos.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;

namespace Substitutos.Integracoes
{
    public class TicketLog : IServico
    {
        private readonly List<Dictionary<string, object>> cartoes = new List<Dictionary<string, object>>();

        public string[] Caminhos => new[] { "/ticketlog-servicos/ebs/transacaoVeiculo/search", "/ticketlog-servicos/ebs/cartaoVeiculo" };

        public void Responder(HttpListenerContext pContexto)
        {
            var corpo = Rest.Ler(pContexto.Request);
            lock (cartoes)
            {
                if (pContexto.Request.Url.AbsolutePath.EndsWith("/cartaoVeiculo"))
                {
                    cartoes.Add(corpo);
                    Rest.Responder(pContexto, 200, new { sucesso = true, mensagem = "Cartão " + cartoes.Count + " cadastrado para a placa " + corpo.Texto("placa") + "." });
                    return;
                }
                if (!Autorizado(pContexto.Request.Headers["Authorization"]))
                {
                    Rest.Responder(pContexto, 401, new { sucesso = false, mensagem = "Credencial inválida." });
                    return;
                }
                DateTime inicial, final;
                string cliente = corpo.Texto("codigoCliente");
                if (cliente == null || cliente == "0" || !DateTime.TryParse(corpo.Texto("dataTransacaoInicial"), CultureInfo.InvariantCulture, DateTimeStyles.None, out inicial)
                    || !DateTime.TryParse(corpo.Texto("dataTransacaoFinal"), CultureInfo.InvariantCulture, DateTimeStyles.None, out final) || final < inicial)
                {
                    Rest.Responder(pContexto, 400, new { sucesso = false, mensagem = "Cliente ou período inválido." });
                    return;
                }
                var transacoes = new List<object>();
                for (int i = 0; i < cartoes.Count; i++)
                for (DateTime abastecimento = inicial.Date.AddHours(8); abastecimento <= final; abastecimento = abastecimento.AddDays(1))
                {
                    var cartao = cartoes[i];
                    if (cartao.Texto("codigoCliente") != cliente || abastecimento < inicial)
                        continue;
                    int dia = abastecimento.DayOfYear;
                    transacoes.Add(new
                    {
                        codigoTransacao = long.Parse(cliente) * 10000000L + abastecimento.Year % 100 * 100000 + dia * 100 + i,
                        cnpjEstabelecimento = cartao.Texto("cnpjEstabelecimento"),
                        dataTransacao = abastecimento.ToString("yyyy-MM-ddTHH:mm:ss"),
                        placa = cartao.Texto("placa"),
                        numeroMatricula = cartao.Texto("numeroMatricula"),
                        quilometragem = long.Parse(cartao.Texto("quilometragem")) + dia * 350,
                        valorLitro = 5.89m,
                        litros = 40m,
                        valorTransacao = 235.60m,
                        tipoCombustivel = "DIESEL S10",
                        codigoTipoCombustivel = 1
                    });
                }
                Rest.Responder(pContexto, 200, new { sucesso = true, transacoes });
            }
        }

        private static bool Autorizado(string pAutorizacao)
        {
            try
            {
                string credencial = Encoding.UTF8.GetString(Convert.FromBase64String(pAutorizacao.Substring("Basic ".Length)));
                return credencial.IndexOf(':') > 0 && credencial.IndexOf(':') < credencial.Length - 1;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
