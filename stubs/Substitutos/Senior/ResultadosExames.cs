// Substituto do web service síncrono de resultados de exames do Senior G5 (Medicina e Segurança do trabalho,
// sm_Synccom_senior_g5_rh_sm_ResultadosExames, operação Resultados_3). Confere usuário e senha, a ficha (codFic), o
// exame (2 admissional, 3 periódico, 4 mudança de risco, 5 demissional) e a data do resultado; guarda cada resultado
// recebido e recusa o mesmo exame da mesma ficha e data pela segunda vez. erroExecucao "OK" é sucesso.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Xml.Linq;

namespace Substitutos.Senior
{
    public class ResultadosExames : IServico
    {
        private readonly HashSet<string> resultados = new HashSet<string>();

        public string[] Caminhos => new[] { "/g5-senior-services/sm_Synccom_senior_g5_rh_sm_ResultadosExames" };

        public void Responder(HttpListenerContext pContexto)
        {
            var soap = Soap.Ler(pContexto.Request);
            var operacao = soap.Corpo;
            Func<XElement, string, string> valor = (e, nome) => e?.Elements().FirstOrDefault(x => x.Name.LocalName == nome)?.Value;
            var exame = operacao.Elements().FirstOrDefault(x => x.Name.LocalName == "parameters");
            int ficha = 0, tipoExame = 0;
            DateTime data = DateTime.MinValue;
            string erro = string.IsNullOrEmpty(valor(operacao, "user")) || string.IsNullOrEmpty(valor(operacao, "password")) ? "Usuário ou senha inválidos."
                : !int.TryParse(valor(exame, "codFic"), out ficha) || ficha <= 0 ? "Ficha do colaborador não informada."
                : !int.TryParse(valor(exame, "codExa"), out tipoExame) || !new[] { 2, 3, 4, 5 }.Contains(tipoExame) ? "Exame não cadastrado: " + valor(exame, "codExa")
                : !DateTime.TryParseExact(valor(exame, "datRes"), "dd/MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out data) ? "Data do resultado inválida."
                : null;
            if (erro == null)
            {
                lock (resultados)
                {
                    erro = resultados.Add(ficha + "." + tipoExame + "." + data.ToString("yyyyMMdd")) ? "OK" : "Resultado do exame já registrado para a ficha " + ficha + ".";
                }
            }
            soap.ResponderConteudo(pContexto, new XElement(soap.Namespace + "erroExecucao", erro));
        }
    }
}
