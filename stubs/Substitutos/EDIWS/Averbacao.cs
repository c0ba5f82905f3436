// Substituto do serviço Averbacao do EDIWS do fabricante (DrateVio/EDIWS/Averbacao.asmx), que averba na seguradora o seguro
// da carga de um documento (pela sequência da averbação). Aqui a resposta vem da requisição: confere a chave do web service e
// a sequência, guarda as averbações feitas (com o protocolo) e recusa a averbação repetida.
using System;
using System.Collections.Concurrent;
using System.Net;

namespace Substitutos.EDIWS
{
    public class Averbacao : IServico
    {
        private static readonly ConcurrentDictionary<string, string> Averbados = new ConcurrentDictionary<string, string>();

        public string[] Caminhos => new[] { "/DrateVio/EDIWS/Averbacao.asmx" };

        public void Responder(HttpListenerContext pContexto)
        {
            var soap = Soap.Ler(pContexto.Request);
            if (soap.Operacao != "Averbar")
            {
                soap.Falhar(pContexto, "Operação desconhecida: " + soap.Operacao);
                return;
            }
            var p = soap.Parametros;
            string averbacao = string.Join("|", p["pGrupo"], p["pEmpresa"], p["pSequencia"]);
            string protocolo = DateTime.Now.ToString("yyyyMMddHHmmss") + p["pSequencia"].PadLeft(8, '0');
            string erro = string.IsNullOrWhiteSpace(p["pChaveAcessoWebServiceDocumentoEletronico"]) ? "Chave de acesso ao web service não informada."
                : long.Parse(p["pSequencia"]) <= 0 ? "Sequência da averbação inválida."
                : Averbados.TryAdd(averbacao, protocolo) ? null : "Sequência " + p["pSequencia"] + " já averbada, protocolo " + Averbados[averbacao] + ".";
            soap.Responder(pContexto, Tuple.Create("SituacaoEnvio", (object)(erro == null ? "3" : "2")),
                Tuple.Create("MensagemCompleta", (object)(erro ?? "Averbação da sequência " + p["pSequencia"] + " (grupo " + p["pGrupo"] + ", empresa " + p["pEmpresa"] + ") realizada, protocolo " + protocolo + ".")));
        }
    }
}
