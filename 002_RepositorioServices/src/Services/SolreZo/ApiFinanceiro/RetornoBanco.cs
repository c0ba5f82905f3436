using System.Linq;
using Newtonsoft.Json.Linq;
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.Repositorios;
using Repositorio.Entidades.SolreZo.ApiFinanceiro;
using Repositorio.Entidades.Types.BancoBrasil;
using Repositorio.Util;

namespace Services.SolreZo.ApiFinanceiro
{
    /// <summary>
    /// Trata a resposta da API de cobrança do Banco do Brasil.
    /// </summary>
    public class RetornoBanco
    {
        /// <summary>
        /// Aceita: a resposta do banco (JSON) vai na mensagem. Recusa: erro com as mensagens que o banco devolveu.
        /// O resultado fica no histórico da fatura, quando houver.
        /// </summary>
        public retornoWsFinanceiro Processa(Transacao pTransacao, fatura pFatura, Metodo pMetodo, RestRetorno pRetorno)
        {
            retornoWsFinanceiro retorno = new retornoWsFinanceiro();
            // Only SituacaoRetorno.Ok counts as accepted. Every other situation is handled as a
            // refusal.
            if (pRetorno.situacao == SituacaoRetorno.Ok)
            {
                retorno.erro = false;
                retorno.mensagem = pRetorno.responseValue;
            }
            else
            {
                System.Collections.Generic.List<string> mensagens;
                try
                {
                    // A null body is parsed as empty text. A body that is not JSON ends in the
                    // catch and leaves no messages.
                    var resposta = JToken.Parse(pRetorno.responseValue ?? string.Empty);
                    // The "$.." path finds these keys at any depth. All "mensagem" values come
                    // before all "message" values. For example,
                    // {"erros":[{"mensagem":"A"}],"message":"B"} gives "A; B".
                    mensagens = resposta.SelectTokens("$..mensagem").Concat(resposta.SelectTokens("$..message")).Select(x => (string)x).ToList();
                }
                catch (Newtonsoft.Json.JsonReaderException)
                {
                    mensagens = new System.Collections.Generic.List<string>();
                }
                retorno.erro = true;
                // If no message was found, the raw body is shown instead. A null body adds nothing
                // after the prefix.
                retorno.mensagem = "Processo Abortado! O banco recusou: " + (mensagens.Any() ? string.Join("; ", mensagens) : pRetorno.responseValue);
            }

            // History is written only when a fatura is given, so pTransacao is used only in that
            // case.
            if (pFatura != null)
            {
                // The history text is the method, then ": ", then the same message the caller
                // receives.
                new faturaRepositorio(pTransacao.getContext()).GravaHistorico(pFatura, pMetodo + ": " + retorno.mensagem);
            }
            return retorno;
        }
    }
}
