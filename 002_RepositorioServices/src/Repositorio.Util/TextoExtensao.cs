using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Repositorio.Util
{
    /// <summary>
    /// Extensões de texto.
    /// </summary>
    public static class TextoExtensao
    {
        /// <summary>
        /// Trechos entre pInicio e pFim, na ordem em que aparecem (por exemplo os nomes em "{? PARAM nome}").
        /// </summary>
        public static IEnumerable<string> GetSubStrings(this string pTexto, string pInicio, string pFim)
        {
            int posicao = 0;
            while ((posicao = pTexto.IndexOf(pInicio, posicao)) >= 0)
            {
                posicao += pInicio.Length;
                int fim = pTexto.IndexOf(pFim, posicao);
                if (fim < 0)
                {
                    yield break;
                }
                yield return pTexto.Substring(posicao, fim - posicao);
                posicao = fim + pFim.Length;
            }
        }

        /// <summary>
        /// Completa o texto à esquerda com pCaractere até pTamanho.
        /// </summary>
        public static string LPad(this string pTexto, int pTamanho, char pCaractere)
        {
            return pTexto.PadLeft(pTamanho, pCaractere);
        }

        /// <summary>
        /// Compara o texto com um padrão como o LIKE do SQL: pCuringa vale qualquer trecho (inclusive vazio).
        /// </summary>
        public static bool like(this string pTexto, string pPadrao, char pCuringa, bool pIgnorarCaixa)
        {
            string expressao = "^" + string.Join(".*", pPadrao.Split(pCuringa).Select(Regex.Escape)) + "$";
            return Regex.IsMatch(pTexto, expressao, (pIgnorarCaixa ? RegexOptions.IgnoreCase : RegexOptions.None) | RegexOptions.Singleline);
        }
    }
}
