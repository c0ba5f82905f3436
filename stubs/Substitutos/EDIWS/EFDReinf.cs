// Substituto do serviço EFDReinf do EDIWS do fabricante (DrateVio/EDIWS/EFDReinf.asmx), que envia à Receita os lotes e as
// declarações (fechamento) da EFD-Reinf e processa os lotes pendentes de cada empresa (versão 2). Aqui a resposta vem da
// requisição: confere a chave do web service, a UF, o lote e a declaração; guarda os lotes e as declarações enviados, recusa
// o reenvio, só dá o retorno do fechamento de uma declaração já enviada e processa uma vez cada lote recebido da empresa.
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net;

namespace Substitutos.EDIWS
{
    public class EFDReinf : IServico
    {
        private const string Processado = "processado";
        private static readonly ConcurrentDictionary<string, string> Enviados = new ConcurrentDictionary<string, string>();

        public string[] Caminhos => new[] { "/DrateVio/EDIWS/EFDReinf.asmx" };

        public void Responder(HttpListenerContext pContexto)
        {
            var soap = Soap.Ler(pContexto.Request);
            var p = soap.Parametros;
            string erro = string.IsNullOrWhiteSpace(p["pChaveAcessoWS"]) ? "Chave de acesso ao web service não informada." : null;
            string mensagem = null;
            string empresa = p["pGrupo"] + "/" + p["pEmpresa"];
            switch (soap.Operacao)
            {
                case "ProcessaLoteReinf":
                    string lote = string.Join("|", empresa, p["pUf"], p["pTipoDocumento"], p["pNumeroLote"]);
                    erro = erro ?? (p["pUf"].Length == 2 ? null : "UF inválida: " + p["pUf"]) ?? (long.Parse(p["pNumeroLote"]) > 0 ? null : "Número do lote inválido.")
                        ?? (Enviados.TryAdd(lote, p["pCodigoUsuario"]) ? null : "Lote " + p["pNumeroLote"] + " já enviado.");
                    mensagem = "Lote " + p["pNumeroLote"] + " (tipo " + p["pTipoDocumento"] + ") da empresa " + empresa + " enviado à EFD-Reinf, protocolo " + Protocolo(lote) + ".";
                    break;
                case "ProcessaDeclaracaoReinf":
                    string declaracao = empresa + "|declaracao|" + p["pIdDeclaracao"];
                    erro = erro ?? (long.Parse(p["pIdDeclaracao"]) > 0 ? null : "Declaração inválida.")
                        ?? (Enviados.TryAdd(declaracao, p["pCodigoUsuario"]) ? null : "Declaração " + p["pIdDeclaracao"] + " já enviada.");
                    mensagem = "Declaração " + p["pIdDeclaracao"] + " da empresa " + empresa + " enviada, protocolo " + Protocolo(declaracao) + ".";
                    break;
                case "ConsultaRetornoFechamento":
                    string enviada = empresa + "|declaracao|" + p["pIdDeclaracao"];
                    erro = erro ?? (Enviados.ContainsKey(enviada) ? null : "Declaração " + p["pIdDeclaracao"] + " não enviada.");
                    mensagem = "Fechamento da declaração " + p["pIdDeclaracao"] + " aceito, recibo " + Protocolo(enviada + "|recibo") + ".";
                    break;
                case "ProcessaLotesPendentes":
                    var pendentes = Enviados.Where(x => x.Key.StartsWith(empresa + "|") && !x.Key.Contains("|declaracao|") && x.Value != Processado).Select(x => x.Key).ToList();
                    if (erro == null)
                    {
                        pendentes.ForEach(x => Enviados[x] = Processado);
                    }
                    mensagem = pendentes.Count == 0 ? "Nenhum lote pendente da empresa " + empresa + "."
                        : pendentes.Count + " lote(s) pendente(s) da empresa " + empresa + " processado(s): " + string.Join(", ", pendentes.Select(x => x.Split('|').Last())) + ".";
                    break;
                default:
                    soap.Falhar(pContexto, "Operação desconhecida: " + soap.Operacao);
                    return;
            }
            soap.Responder(pContexto, Tuple.Create("sucesso", (object)(erro == null)), Tuple.Create("mensagem", (object)(erro ?? mensagem)));
        }

        private static string Protocolo(string pChave)
        {
            return "1." + (pChave.GetHashCode() & 0x7FFFFFFF).ToString("0000000000");
        }
    }
}
