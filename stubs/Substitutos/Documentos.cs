// Conferência dos números de documentos brasileiros (chave de acesso, CPF, CNPJ, PIS) usada pelos substitutos.
using System.Linq;

namespace Substitutos
{
    public static class Documentos
    {
        /// <summary>
        /// Chave de acesso: 44 dígitos com o dígito verificador (módulo 11, pesos 2 a 9) certo.
        /// </summary>
        public static string ConferirChave(string pChave)
        {
            if (pChave == null || pChave.Length != 44 || !pChave.All(char.IsDigit))
            {
                return "Chave de acesso inválida, deve ter 44 dígitos: " + pChave;
            }
            int soma = 0;
            for (int i = 42, peso = 2; i >= 0; i--, peso = peso == 9 ? 2 : peso + 1)
            {
                soma += (pChave[i] - '0') * peso;
            }
            int digito = 11 - soma % 11;
            return (digito >= 10 ? 0 : digito) == pChave[43] - '0' ? null : "Dígito verificador da chave de acesso inválido: " + pChave;
        }

        public static bool CpfValido(string pCpf)
        {
            return DigitosConferem(pCpf, 11, new[] { 10, 9, 8, 7, 6, 5, 4, 3, 2 }) && DigitosConferem(pCpf, 11, new[] { 11, 10, 9, 8, 7, 6, 5, 4, 3, 2 }, 10);
        }

        public static bool CnpjValido(string pCnpj)
        {
            return DigitosConferem(pCnpj, 14, new[] { 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 }) && DigitosConferem(pCnpj, 14, new[] { 6, 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 }, 13);
        }

        /// <summary>
        /// Confere o dígito na posição pPosicao (padrão: logo depois dos pesos) pelo módulo 11 dos dígitos anteriores.
        /// </summary>
        public static bool DigitosConferem(string pNumero, int pTamanho, int[] pPesos, int pPosicao = -1)
        {
            if (pNumero == null || pNumero.Length != pTamanho || !pNumero.All(char.IsDigit) || pNumero.Distinct().Count() == 1)
            {
                return false;
            }
            int posicao = pPosicao < 0 ? pPesos.Length : pPosicao;
            int digito = 11 - pPesos.Select((peso, i) => (pNumero[i] - '0') * peso).Sum() % 11;
            return (digito >= 10 ? 0 : digito) == pNumero[posicao] - '0';
        }
    }
}
