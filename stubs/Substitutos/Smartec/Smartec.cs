// Substituto da Smartec (gerenciadora documental de veículos): o WebService.asmx (SOAP) com IpvaRenavamVencimento e
// DpvatRenavamVencimento, que devolvem em JSON as cotas do ano da data base, e a API REST api/Veiculo, que consulta
// (tipo CONSULTAR) e cadastra (tipo CADASTRAR) veículos, guardados por token. Confere o dígito do Renavam, a placa, a UF
// e a data base; o que está errado recebe a mensagem de erro (texto no SOAP, IdErro/Message no REST).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;

namespace Substitutos.Smartec
{
    public class Smartec : IServico
    {
        private static readonly ConcurrentDictionary<string, string> Veiculos = new ConcurrentDictionary<string, string>();

        public string[] Caminhos => new[] { "/Smartec/WebService.asmx", "/Smartec/api/Veiculo", "/Smartec/api/Veiculo/" };

        public void Responder(HttpListenerContext pContexto)
        {
            if (pContexto.Request.Url.AbsolutePath.EndsWith(".asmx", StringComparison.OrdinalIgnoreCase))
            {
                var soap = Soap.Ler(pContexto.Request);
                soap.ResponderConteudo(pContexto, Pendencias(soap.Operacao, soap.Parametros));
                return;
            }

            var envio = Rest.Ler(pContexto.Request);
            Func<string, string> campo = x => envio.ContainsKey(x) ? envio[x] as string : null;
            string token = campo("token"), renavam = campo("renavam");
            bool consulta = campo("tipo") == "CONSULTAR";

            int status = 200;
            object resposta;
            if (string.IsNullOrEmpty(token))
            {
                status = 401;
                resposta = Erro(401, "Token inválido.");
            }
            else if (!RenavamValido(renavam))
            {
                status = 400;
                resposta = Erro(100, "Renavam inválido: " + renavam);
            }
            else if (consulta)
            {
                resposta = Veiculos.TryGetValue(token + "|" + renavam, out string placa) ? Erro(null, "Veículo " + placa + " cadastrado.") : Erro(5000, "Veículo não cadastrado.");
            }
            else if (!Conferir.Placa(campo("placa")) || campo("uf") == null || campo("uf").Length != 2)
            {
                status = 400;
                resposta = Erro(101, "Placa ou UF inválida: " + campo("placa") + "/" + campo("uf"));
            }
            else if (!Veiculos.TryAdd(token + "|" + renavam, campo("placa")))
            {
                status = 409;
                resposta = Erro(5001, "Veículo já cadastrado.");
            }
            else
            {
                resposta = Erro(null, "Veículo " + campo("placa") + " cadastrado.");
            }
            Rest.Responder(pContexto, status, consulta ? new[] { resposta } : resposta);
        }

        private static object Erro(int? pIdErro, string pMensagem)
        {
            return new { IdErro = pIdErro, Message = pMensagem };
        }

        /// <summary>
        /// Cotas de IPVA (5 parcelas e cota única com e sem desconto) ou o DPVAT do ano da data base, com valores a partir do Renavam.
        /// </summary>
        private static string Pendencias(string pOperacao, Dictionary<string, string> pParametros)
        {
            string token = pParametros.ContainsKey("token") ? pParametros["token"] : "", renavam = pParametros.ContainsKey("renavam") ? pParametros["renavam"] : "";
            if (token == "")
            {
                return "Token inválido.";
            }
            if (!RenavamValido(renavam))
            {
                return "Renavam inválido: " + renavam;
            }
            if (!DateTime.TryParseExact(pParametros.ContainsKey("dataBase") ? pParametros["dataBase"] : "", "dd/MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime dataBase))
            {
                return "Data base inválida.";
            }

            Func<int, string> vencimento = x => new DateTime(dataBase.Year, x, 20).ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
            decimal valor = 800 + long.Parse(renavam) % 4200;
            if (pOperacao == "DpvatRenavamVencimento")
            {
                return Rest.Json.Serialize(new[] { new { Renavam = renavam, Vencimento_DPVAT = vencimento(1), Val_DPVAT = Math.Round(valor / 100, 2) } });
            }
            decimal cota = Math.Round(valor / 5, 2);
            return Rest.Json.Serialize(new[]
            {
                new
                {
                    Renavam = renavam,
                    Vencimento_Cota1 = vencimento(1), Cota1 = cota,
                    Vencimento_Cota2 = vencimento(2), Cota2 = cota,
                    Vencimento_Cota3 = vencimento(3), Cota3 = cota,
                    Vencimento_Cota4 = vencimento(4), Cota4 = cota,
                    Vencimento_Cota5 = vencimento(5), Cota5 = cota,
                    Vencimento_Cota_Unica_Desconto = vencimento(1), Cota_Unica_Desconto = Math.Round(valor * 0.97m, 2),
                    Vencimento_Cota_Unica_Sem_Desconto = vencimento(2), Cota_Unica_Sem_Desconto = valor
                }
            });
        }

        /// <summary>
        /// 11 dígitos; o último é (soma dos 10 primeiros com pesos 3,2,9,8,7,6,5,4,3,2 × 10) mod 11, com 10 valendo 0.
        /// </summary>
        private static bool RenavamValido(string pRenavam)
        {
            if (pRenavam == null || pRenavam.Length != 11 || !pRenavam.All(char.IsDigit))
            {
                return false;
            }
            int[] pesos = { 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 };
            int digito = pesos.Select((x, i) => x * (pRenavam[i] - '0')).Sum() * 10 % 11;
            return (digito == 10 ? 0 : digito) == pRenavam[10] - '0';
        }
    }
}
