// Substitutos dos servidores de fora: conferência dos documentos e números que as administradoras de frete validam
// (CPF, CNPJ, placa, cartão).
using System.Linq;
using System.Text.RegularExpressions;

namespace Substitutos
{
    public static class Conferir
    {
        public static readonly string[] UFs = { "AC", "AL", "AM", "AP", "BA", "CE", "DF", "ES", "GO", "MA", "MG", "MS", "MT", "PA", "PB", "PE", "PI", "PR", "RJ", "RN", "RO", "RR", "RS", "SC", "SE", "SP", "TO" };

        public static bool Cpf(string pCpf)
        {
            return Digito(pCpf, 11, new[] { 10, 9, 8, 7, 6, 5, 4, 3, 2 }) && Digito(pCpf, 11, new[] { 11, 10, 9, 8, 7, 6, 5, 4, 3, 2 });
        }

        public static bool Cnpj(string pCnpj)
        {
            return Digito(pCnpj, 14, new[] { 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 }) && Digito(pCnpj, 14, new[] { 6, 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 });
        }

        public static bool CpfCnpj(string pDocumento)
        {
            return pDocumento != null && (pDocumento.Length == 11 ? Cpf(pDocumento) : Cnpj(pDocumento));
        }

        /// <summary>
        /// Chave de acesso: 44 dígitos com o dígito verificador (módulo 11, pesos 2 a 9) certo; nula quando confere, senão o erro.
        /// </summary>
        public static string Chave(string pChave)
        {
            if (pChave == null || pChave.Length != 44 || !pChave.All(char.IsDigit))
            {
                return "Chave de acesso inválida, deve ter 44 dígitos: " + pChave;
            }
            return Fiscal.DocumentoFiscal.DigitoChave(pChave.Substring(0, 43)) == pChave.Substring(43) ? null : "Dígito verificador da chave de acesso inválido: " + pChave;
        }

        /// <summary>
        /// Placa no padrão antigo (AAA9999) ou Mercosul (AAA9A99).
        /// </summary>
        public static bool Placa(string pPlaca)
        {
            return pPlaca != null && Regex.IsMatch(pPlaca, "^[A-Z]{3}[0-9][A-Z0-9][0-9]{2}$");
        }

        /// <summary>
        /// Número de cartão de 16 dígitos com o dígito de Luhn certo.
        /// </summary>
        public static bool Cartao(string pNumero)
        {
            if (pNumero == null || pNumero.Length != 16 || !pNumero.All(char.IsDigit))
            {
                return false;
            }
            int soma = pNumero.Reverse().Select((c, i) => (c - '0') * (i % 2 == 1 ? 2 : 1)).Sum(x => x > 9 ? x - 9 : x);
            return soma % 10 == 0;
        }

        /// <summary>
        /// Dígito (módulo 11) na posição seguinte aos pesos.
        /// </summary>
        internal static bool Digito(string pNumero, int pTamanho, int[] pPesos)
        {
            if (pNumero == null || pNumero.Length != pTamanho || !pNumero.All(char.IsDigit) || pNumero.Distinct().Count() == 1)
            {
                return false;
            }
            int digito = 11 - pPesos.Select((peso, i) => (pNumero[i] - '0') * peso).Sum() % 11;
            return (digito >= 10 ? 0 : digito) == pNumero[pPesos.Length] - '0';
        }
    }
}
