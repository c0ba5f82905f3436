// Substituto do serviço DMSe do EDIWS do fabricante (AvaCorp/EDIWS/DMSe.asmx), que envia à prefeitura os lotes da DMS-e
// (declaração mensal de serviços eletrônica) e consulta as críticas de cada lote. Aqui a prefeitura é a memória do
// processo: o lote enviado fica guardado com a chave de acesso que o enviou; a UF e os números são conferidos, e a
// consulta de um lote nunca enviado, ou com outra chave de acesso, é recusada.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace Substitutos.EDIWS
{
    public class DMSe : IServico
    {
        /// <summary>
        /// Chave de acesso que enviou cada lote (grupo.empresa.UF.tipo.lote).
        /// </summary>
        private readonly Dictionary<string, string> lotes = new Dictionary<string, string>();

        public string[] Caminhos => new[] { "/AvaCorp/EDIWS/DMSe.asmx" };

        public void Responder(HttpListenerContext pContexto)
        {
            var soap = Soap.Ler(pContexto.Request);
            var p = soap.Parametros;
            string chaveAcesso = p["pChaveAcessoWS"].Trim();
            string uf = p["pUf"].Trim().ToUpper();
            long numeroLote = long.Parse(p["pNumerolote"]);
            string lote = string.Join(".", p["pGrupo"], p["pEmpresa"], uf, p["pTipodocumento"], numeroLote);
            string descricao = "Lote " + numeroLote + " da DMS-e (grupo " + p["pGrupo"] + ", empresa " + p["pEmpresa"] + ", UF " + uf + ", tipo de documento " + p["pTipodocumento"] + ")";
            string erro = chaveAcesso.Length == 0 ? "Chave de acesso ao web service não informada."
                : !Conferir.UFs.Contains(uf) ? "UF inválida: " + p["pUf"]
                : int.Parse(p["pGrupo"]) <= 0 || int.Parse(p["pEmpresa"]) <= 0 || int.Parse(p["pTipodocumento"]) <= 0 || numeroLote <= 0 ? descricao + ": grupo, empresa, tipo de documento e lote devem ser positivos."
                : null;
            string mensagem;

            lock (lotes)
            {
                switch (soap.Operacao)
                {
                    case "EnviarLoteDMSe":
                        erro = erro ?? (lotes.ContainsKey(lote) ? descricao + " já foi enviado." : null);
                        if (erro == null)
                        {
                            lotes[lote] = chaveAcesso;
                        }
                        mensagem = descricao + " recebido pela prefeitura.";
                        break;
                    case "ConsultarCriticaLoteDMSe":
                        erro = erro ?? (!lotes.ContainsKey(lote) ? descricao + " não foi enviado."
                            : lotes[lote] != chaveAcesso ? descricao + " foi enviado com outra chave de acesso." : null);
                        mensagem = descricao + " processado sem críticas.";
                        break;
                    default:
                        soap.Falhar(pContexto, "Operação desconhecida: " + soap.Operacao);
                        return;
                }
            }

            soap.Responder(pContexto, Tuple.Create("SituacaoLoteDmse", (object)(erro == null ? "0" : "5")), Tuple.Create("Mensagem", (object)(erro ?? mensagem)));
        }
    }
}
