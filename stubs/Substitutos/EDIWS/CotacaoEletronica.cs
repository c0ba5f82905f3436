// Substituto do serviço CotacaoEletronica do EDIWS do fabricante (DrateVio/EDIWS/CotacaoEletronica.asmx), que publica
// as cotações eletrônicas no portal de compras, aprova e fecha as cotações (gerando o pedido), cadastra os usuários
// compradores do portal e marca os pedidos entregues. Aqui o portal é a memória do processo: cada cotação segue
// enviada -> aprovada -> fechada (pedido grupo-empresa-id) e cada passo fora de ordem é recusado.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace Substitutos.EDIWS
{
    public class CotacaoEletronica : IServico
    {
        private const string Enviada = "enviada", Aprovada = "aprovada", Fechada = "fechada";

        /// <summary>
        /// Situação de cada cotação (grupo-empresa-id, que também é o código do pedido quando fechada).
        /// </summary>
        private readonly Dictionary<string, string> cotacoes = new Dictionary<string, string>();
        private readonly HashSet<string> usuarios = new HashSet<string>();
        private readonly HashSet<string> entregues = new HashSet<string>();

        public string[] Caminhos => new[] { "/DrateVio/EDIWS/CotacaoEletronica.asmx" };

        public void Responder(HttpListenerContext pContexto)
        {
            var soap = Soap.Ler(pContexto.Request);
            var p = soap.Parametros;
            string erro = null, mensagem = null;

            lock (cotacoes)
            {
                switch (soap.Operacao)
                {
                    case "EnviarCotacaoEletronica":
                    case "ConsultarCotacaoEletronica":
                        string cotacao = string.Join("-", p["pGrupo"], p["pEmpresa"], p["pIDCotacaoEletronica"]);
                        string descricao = "Cotação eletrônica " + p["pIDCotacaoEletronica"] + " (grupo " + p["pGrupo"] + ", empresa " + p["pEmpresa"] + ")";
                        if (p.Values.Any(x => long.Parse(x) <= 0))
                        {
                            erro = descricao + ": grupo, empresa e id devem ser positivos.";
                        }
                        else if (soap.Operacao == "EnviarCotacaoEletronica")
                        {
                            erro = cotacoes.ContainsKey(cotacao) ? descricao + " já foi enviada ao portal (" + cotacoes[cotacao] + ")." : null;
                            cotacoes[cotacao] = erro == null ? Enviada : cotacoes[cotacao];
                            mensagem = descricao + " publicada no portal.";
                        }
                        else
                        {
                            erro = cotacoes.ContainsKey(cotacao) ? null : descricao + " não foi enviada ao portal.";
                            mensagem = erro != null ? null : descricao + " " + cotacoes[cotacao] + (cotacoes[cotacao] == Fechada ? ", pedido " + cotacao + (entregues.Contains(cotacao) ? " entregue" : "") : "") + ".";
                        }
                        break;
                    case "AprovarCotacaoEletronica":
                    case "FecharCotacaoEletronica":
                        string usuario = p.Values.Single();
                        bool aprovar = soap.Operacao == "AprovarCotacaoEletronica";
                        var passo = int.Parse(usuario) <= 0 ? new List<string>() : cotacoes.Where(x => x.Value == (aprovar ? Enviada : Aprovada)).Select(x => x.Key).ToList();
                        passo.ForEach(x => cotacoes[x] = aprovar ? Aprovada : Fechada);
                        erro = int.Parse(usuario) <= 0 ? "Usuário inválido: " + usuario
                            : passo.Count == 0 ? "Nenhuma cotação " + (aprovar ? Enviada : Aprovada) + " para " + (aprovar ? "aprovar." : "fechar.") : null;
                        mensagem = aprovar ? "Cotações aprovadas pelo usuário " + usuario + ": " + string.Join(", ", passo) + "."
                            : "Cotações fechadas pelo usuário " + usuario + ", pedidos gerados: " + string.Join(", ", passo) + ".";
                        break;
                    case "CadastrarAtualizarUsuarioPortal":
                        string comprador = string.Join("-", p["pGrupo"], p["pEmpresa"], p["pIDUsuarioCompradorPortal"]);
                        erro = p.Values.Any(x => long.Parse(x) <= 0) ? "Usuário comprador inválido: " + comprador : null;
                        mensagem = "Usuário comprador " + p["pIDUsuarioCompradorPortal"] + " (grupo " + p["pGrupo"] + ", empresa " + p["pEmpresa"] + ") "
                            + (erro == null && usuarios.Add(comprador) ? "cadastrado" : "atualizado") + " no portal.";
                        break;
                    case "AtualizarPedidoParaEntregue":
                        string pedido = p["pCodigoPedido"];
                        erro = !cotacoes.ContainsKey(pedido) || cotacoes[pedido] != Fechada ? "Pedido " + pedido + " não existe no portal."
                            : !entregues.Add(pedido) ? "Pedido " + pedido + " já estava entregue." : null;
                        mensagem = "Pedido " + pedido + " atualizado para entregue.";
                        break;
                    default:
                        soap.Falhar(pContexto, "Operação desconhecida: " + soap.Operacao);
                        return;
                }
            }

            soap.Responder(pContexto, Tuple.Create("SituacaoEnvio", (object)(erro == null ? "0" : "2")), Tuple.Create("Mensagem", (object)(erro ?? mensagem)));
        }
    }
}
