// Substituto do FreteTMSService da Target (ws-tms-frete v2, TMSFrete/v2/FreteTMSService.svc, SOAP basicHttpBinding):
// pagamento avulso em cartão (RealizarPagamentoAvulsoCartao), o processamento manual de um pagamento que ficou
// aguardando (RealizarPagamentoAvulsoCartaoManualmente) e a consulta (BuscarPagamentoAvulsoCartao). Aqui as transações
// ficam guardadas enquanto o substituto estiver no ar: usuário e senha, cartão, valor e placa são conferidos, o mesmo
// integrador não paga duas vezes e a transação já processada é recusada.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Xml.Linq;

namespace Substitutos.Target
{
    public class FreteTMSService : IServico
    {
        private static readonly XNamespace Namespace = "http://tmsfrete.v2.targetmp.com.br";

        /// <summary>
        /// Situação da transação: 1 aguardando processamento, 2 processada.
        /// </summary>
        private const string Aguardando = "1", Processada = "2";

        private class Transacao
        {
            public string Integrador;
            public string Cartao;
            public decimal Valor;
            public string Placa;
            public string Comentario;
            public DateTime Data;
            public string Situacao;
        }

        private readonly Dictionary<int, Transacao> lstTransacoes = new Dictionary<int, Transacao>();

        public string[] Caminhos => new[] { "/TMSFrete/v2/FreteTMSService.svc" };

        public void Responder(HttpListenerContext pContexto)
        {
            var soap = Soap.Ler(pContexto.Request);
            var auth = soap.Corpo.Element(Namespace + "auth");
            var requisicao = soap.Corpo.Element(Namespace + "request");
            var resultado = new List<XElement>();
            string erro;
            lock (this)
            {
                if (string.IsNullOrEmpty(Valor(auth, "Usuario")) || string.IsNullOrEmpty(Valor(auth, "Senha")))
                {
                    erro = "Usuário ou senha não informados.";
                }
                else
                {
                    switch (soap.Operacao)
                    {
                        case "RealizarPagamentoAvulsoCartao":
                            erro = Pagar(requisicao, resultado);
                            break;
                        case "RealizarPagamentoAvulsoCartaoManualmente":
                            erro = ProcessarManualmente(requisicao, resultado);
                            break;
                        case "BuscarPagamentoAvulsoCartao":
                            erro = Buscar(requisicao, resultado);
                            break;
                        default:
                            soap.Falhar(pContexto, "Operação desconhecida: " + soap.Operacao);
                            return;
                    }
                }
            }
            if (erro != null)
            {
                resultado.Insert(0, new XElement(Namespace + "Erro", new XElement(Namespace + "MensagemErro", erro)));
            }
            soap.ResponderConteudo(pContexto, resultado);
        }

        private string Pagar(XElement pRequisicao, List<XElement> pResultado)
        {
            var transacao = new Transacao
            {
                Integrador = Valor(pRequisicao, "IdIntegrador"),
                Cartao = Valor(pRequisicao, "NumeroCartao"),
                Placa = Valor(pRequisicao, "Placa"),
                Comentario = Valor(pRequisicao, "Comentario"),
                Data = DateTime.Now,
                Situacao = Valor(pRequisicao, "ProcessarManualmente") == "true" ? Aguardando : Processada
            };
            if (!Conferir.Cartao(transacao.Cartao))
            {
                return "Número de cartão inválido: " + transacao.Cartao;
            }
            if (!decimal.TryParse(Valor(pRequisicao, "Valor"), NumberStyles.Number, CultureInfo.InvariantCulture, out transacao.Valor) || transacao.Valor <= 0)
            {
                return "Valor do pagamento inválido: " + Valor(pRequisicao, "Valor");
            }
            if (!Conferir.Placa(transacao.Placa))
            {
                return "Placa inválida: " + transacao.Placa;
            }
            var existente = lstTransacoes.FirstOrDefault(x => !string.IsNullOrEmpty(transacao.Integrador) && x.Value.Integrador == transacao.Integrador);
            if (existente.Value != null)
            {
                return string.Format("Pagamento do integrador {0} já realizado: transação {1}.", transacao.Integrador, existente.Key);
            }
            int id = 5000000 + lstTransacoes.Count + 1;
            lstTransacoes[id] = transacao;
            pResultado.Add(new XElement(Namespace + "IdTransacaoCartao", id));
            pResultado.Add(new XElement(Namespace + "DataHoraProcessamento", transacao.Data));
            pResultado.Add(new XElement(Namespace + "ProcessamentoOffline", transacao.Situacao == Aguardando));
            return null;
        }

        private string ProcessarManualmente(XElement pRequisicao, List<XElement> pResultado)
        {
            int id = int.Parse(Valor(pRequisicao, "IdTransacaoCartao") ?? "0");
            Transacao transacao;
            if (!lstTransacoes.TryGetValue(id, out transacao))
            {
                return "Transação " + id + " não encontrada.";
            }
            if (transacao.Situacao == Processada)
            {
                return string.Format("Transação {0} já processada: pagamento de {1:0.00} no cartão {2} já realizado.", id, transacao.Valor, transacao.Cartao);
            }
            transacao.Situacao = Processada;
            pResultado.Add(new XElement(Namespace + "IdTransacaoCartao", id));
            pResultado.Add(new XElement(Namespace + "MensagemRetorno", string.Format("Transação {0} processada: {1:0.00} creditados no cartão {2}.", id, transacao.Valor, transacao.Cartao)));
            return null;
        }

        private string Buscar(XElement pRequisicao, List<XElement> pResultado)
        {
            int id = int.Parse(Valor(pRequisicao, "IdTransacao") ?? "0");
            Transacao transacao;
            if (!lstTransacoes.TryGetValue(id, out transacao))
            {
                return "Transação " + id + " não encontrada.";
            }
            pResultado.Add(new XElement(Namespace + "Itens", new XElement(Namespace + "BuscaPagamentoAvulsoCartaoResponse",
                new XElement(Namespace + "DataCompra", transacao.Data), new XElement(Namespace + "NumeroCartao", transacao.Cartao),
                new XElement(Namespace + "Valor", transacao.Valor), new XElement(Namespace + "Comentario", transacao.Comentario),
                new XElement(Namespace + "SituacaoTransacao", transacao.Situacao), new XElement(Namespace + "Placa", transacao.Placa))));
            pResultado.Add(new XElement(Namespace + "NumeroPagina", 1));
            pResultado.Add(new XElement(Namespace + "QuantidadeItensPorPagina", 1));
            pResultado.Add(new XElement(Namespace + "QuantidadeTotalItens", 1));
            pResultado.Add(new XElement(Namespace + "QuantidadeTotalPaginas", 1));
            return null;
        }

        private static string Valor(XElement pElemento, string pNome)
        {
            return pElemento?.Elements().FirstOrDefault(x => x.Name.LocalName == pNome)?.Value;
        }
    }
}
