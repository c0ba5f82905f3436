using System.Linq;

namespace Tests
{
    /// <summary>
    /// Base dos testes das integrações com plataformas de fora (EvneRa, Comprovei, Belnenor, TicketLog, NeoGrid, NDD Frete):
    /// os substitutos sobem neste processo (TestesEDIWS) e os dados do teste apontam para eles. Gera CPF, CNPJ e chaves
    /// de acesso válidos e distintos por semente, porque os substitutos guardam o que recebem durante a execução.
    /// </summary>
    public abstract class TestesIntegracoes : TestesEDIWS
    {
        protected const string Substitutos = "http://127.0.0.1:8092/";

        protected static string Cpf(int pSemente)
        {
            // Multiplication and % bind before +, so the base is 100000000 plus a remainder below
            // 800000000. That gives nine digits while the product stays non-negative; seed 1 gives
            // 100007919, then two check digits.
            return Digitos((100000000 + pSemente * 7919 % 800000000).ToString(), new[] { 10, 9, 8, 7, 6, 5, 4, 3, 2 }, new[] { 11, 10, 9, 8, 7, 6, 5, 4, 3, 2 });
        }

        protected static string Cnpj(int pSemente)
        {
            return Digitos((10000000 + pSemente * 104729 % 80000000).ToString() + "0001", new[] { 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 }, new[] { 6, 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 });
        }

        /// <summary>
        /// Chave de acesso de 44 dígitos (modelo 57 ou 55) com o dígito verificador.
        /// </summary>
        protected static string Chave(string pCnpjEmitente, int pModelo, long pNumero)
        {
            // 2+4+14+2+3+9+1+8 makes 43 digits only with a 14-digit CNPJ, a two-digit model and
            // pNumero under 100000000; D8 pads but never cuts.
            string chave = "52" + "2601" + pCnpjEmitente + pModelo + "001" + pNumero.ToString("D9") + "1" + pNumero.ToString("D8");
            return chave + DigitoChave(chave);
        }

        /// <summary>
        /// Dígito verificador (módulo 11) dos 43 primeiros dígitos da chave de acesso.
        /// </summary>
        internal static int DigitoChave(string pChave)
        {
            int soma = 0;
            for (int i = pChave.Length - 1, peso = 2; i >= 0; i--, peso = peso == 9 ? 2 : peso + 1)
            {
                soma += (pChave[i] - '0') * peso;
            }
            int digito = 11 - soma % 11;
            // Remainders 0 and 1 give 11 and 10, which are written as 0.
            return digito >= 10 ? 0 : digito;
        }

        private static string Digitos(string pBase, params int[][] pPesos)
        {
            foreach (var pesos in pPesos)
            {
                // Each weight list covers one more digit than the one before, so the second pass
                // includes the check digit just appended.
                int digito = 11 - pesos.Select((peso, i) => (pBase[i] - '0') * peso).Sum() % 11;
                pBase += digito >= 10 ? 0 : digito;
            }
            return pBase;
        }
    }
}
