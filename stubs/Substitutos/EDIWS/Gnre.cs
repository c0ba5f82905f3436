// Substituto do serviço Gnre do EDIWS do fabricante (DrateVio/EDIWS/Gnre.asmx), que transmite os lotes de guias (GNRE) ao
// portal da GNRE. Aqui a resposta vem da requisição: confere a chave do web service, a UF e o lote, guarda os lotes recebidos
// (com a sessão de cada um) e recusa o reenvio.
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net;

namespace Substitutos.EDIWS
{
    public class Gnre : IServico
    {
        private static readonly ConcurrentDictionary<string, string> Lotes = new ConcurrentDictionary<string, string>();

        public string[] Caminhos => new[] { "/DrateVio/EDIWS/Gnre.asmx" };

        public void Responder(HttpListenerContext pContexto)
        {
            var soap = Soap.Ler(pContexto.Request);
            if (soap.Operacao != "ProcessarLoteGNRE")
            {
                soap.Falhar(pContexto, "Operação desconhecida: " + soap.Operacao);
                return;
            }
            var p = soap.Parametros;
            string lote = string.Join("|", p["pGrupo"], p["pEmpresa"], p["pUF"], p["pNumeroLote"]);
            string sessao = Guid.NewGuid().ToString("N");
            string erro = string.IsNullOrWhiteSpace(p["pChaveAcessoWS"]) ? "Chave de acesso ao web service não informada."
                : !Conferir.UFs.Contains(p["pUF"]) ? "UF favorecida inválida: " + p["pUF"]
                : long.Parse(p["pNumeroLote"]) <= 0 ? "Número do lote inválido."
                : Lotes.TryAdd(lote, sessao) ? null : "Lote " + p["pNumeroLote"] + " já recebido na sessão " + Lotes[lote] + ".";
            soap.Responder(pContexto, Tuple.Create("sucesso", (object)(erro == null)),
                Tuple.Create("mensagem", (object)(erro ?? "Lote " + p["pNumeroLote"] + " de GNRE para " + p["pUF"] + " recebido pelo portal.")),
                Tuple.Create("idsessao", (object)(erro == null ? sessao : null)));
        }
    }
}
