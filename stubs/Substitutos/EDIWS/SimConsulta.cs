// Substituto do serviço SimConsulta do EDIWS do fabricante (DrateVio/EDIWS/SimConsulta.asmx), que consulta NF-e no SIM,
// seguro-desemprego e o cadastro da ANTT. Aqui as respostas vêm só da requisição: os documentos são conferidos pelos
// dígitos verificadores e a mensagem descreve o que a chave ou o documento informam.
using System;
using System.Linq;
using System.Net;

namespace Substitutos.EDIWS
{
    public class SimConsulta : IServico
    {
        public string[] Caminhos => new[] { "/DrateVio/EDIWS/SimConsulta.asmx" };

        public void Responder(HttpListenerContext pContexto)
        {
            var soap = Soap.Ler(pContexto.Request);
            var p = soap.Parametros;
            string erro = null, mensagem = null;

            switch (soap.Operacao)
            {
                case "ConsultaSimNFeCompleta":
                case "ConsultaSimNFeResumida":
                    string chave = p["pChaveAcesso"];
                    erro = ConferirChave(chave);
                    if (erro == null)
                    {
                        mensagem = string.Format("NF-e modelo {0}, série {1}, número {2}, emitente CNPJ {3}, UF {4}, emissão {5}/20{6}: consulta {7} realizada (grupo {8}, empresa {9}, filial {10}){11}.",
                            chave.Substring(20, 2), int.Parse(chave.Substring(22, 3)), int.Parse(chave.Substring(25, 9)), chave.Substring(6, 14), chave.Substring(0, 2),
                            chave.Substring(4, 2), chave.Substring(2, 2), soap.Operacao == "ConsultaSimNFeCompleta" ? "completa" : "resumida",
                            p["pGrupo"], p["pEmpresa"], p["pFilial"], p.ContainsKey("pForcarDownload") && p["pForcarDownload"] == "true" ? ", download forçado" : "");
                    }
                    break;
                case "ConsultaSimSeguroDesemprego":
                    erro = DigitosConferem(p["pPIS"], 11, new[] { 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 }) ? null : "PIS inválido: " + p["pPIS"];
                    mensagem = "Seguro-desemprego do PIS " + p["pPIS"] + " consultado.";
                    break;
                case "ConsultaSimSeguroDesempregoCPF":
                    erro = CpfValido(p["pCPF"]) ? null : "CPF inválido: " + p["pCPF"];
                    mensagem = "Seguro-desemprego do CPF " + p["pCPF"] + " consultado.";
                    break;
                case "ConsultaANTT":
                    string documento = p["pCnpjCpf"];
                    bool cnpj = documento.Length == 14;
                    erro = (cnpj ? CnpjValido(documento) : CpfValido(documento)) ? null : "CNPJ/CPF inválido: " + documento;
                    mensagem = "Cadastro ANTT do transportador " + (cnpj ? "CNPJ " : "CPF ") + documento + " consultado (grupo " + p["pGrupo"] + ", empresa " + p["pEmpresa"] + ").";
                    break;
                default:
                    Program.Escrever(pContexto, 500, "text/plain", "Operação desconhecida: " + soap.Operacao);
                    return;
            }

            soap.Responder(pContexto, Tuple.Create("erro", (object)(erro != null)), Tuple.Create("mensagem", (object)(erro ?? mensagem)));
        }

        /// <summary>
        /// Chave de acesso: 44 dígitos com o dígito verificador (módulo 11, pesos 2 a 9) certo.
        /// </summary>
        internal static string ConferirChave(string pChave)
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

        internal static bool CpfValido(string pCpf)
        {
            return DigitosConferem(pCpf, 11, new[] { 10, 9, 8, 7, 6, 5, 4, 3, 2 }) && DigitosConferem(pCpf, 11, new[] { 11, 10, 9, 8, 7, 6, 5, 4, 3, 2 }, 10);
        }

        internal static bool CnpjValido(string pCnpj)
        {
            return DigitosConferem(pCnpj, 14, new[] { 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 }) && DigitosConferem(pCnpj, 14, new[] { 6, 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 }, 13);
        }

        /// <summary>
        /// Confere o dígito na posição pPosicao (padrão: logo depois dos pesos) pelo módulo 11 dos dígitos anteriores.
        /// </summary>
        private static bool DigitosConferem(string pNumero, int pTamanho, int[] pPesos, int pPosicao = -1)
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
