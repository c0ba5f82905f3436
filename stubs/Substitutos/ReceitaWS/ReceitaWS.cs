// Substituto da API pública de CNPJ da ReceitaWS (https://www.receitaws.com.br/v1/cnpj/{cnpj}/). Confere os dígitos
// verificadores do CNPJ; um CNPJ válido recebe um cadastro formado a partir dele (raiz no nome, matriz quando a ordem é
// 0001, situação ATIVA) e um inválido recebe {"status": "ERROR", "message": "CNPJ inválido"}, como a ReceitaWS.
using System.Linq;
using System.Net;

namespace Substitutos.ReceitaWS
{
    public class ReceitaWS : IServico
    {
        public string[] Caminhos => new[] { "/www.receitaws.com.br/v1/cnpj/" };

        public void Responder(HttpListenerContext pContexto)
        {
            string cnpj = new string(pContexto.Request.Url.AbsolutePath.Substring("/www.receitaws.com.br/v1/cnpj/".Length).Where(char.IsDigit).ToArray());
            object resposta;
            if (!Conferir.Cnpj(cnpj))
            {
                resposta = new { status = "ERROR", message = "CNPJ inválido" };
            }
            else
            {
                bool matriz = cnpj.Substring(8, 4) == "0001";
                resposta = new
                {
                    status = "OK",
                    cnpj = string.Format("{0}.{1}.{2}/{3}-{4}", cnpj.Substring(0, 2), cnpj.Substring(2, 3), cnpj.Substring(5, 3), cnpj.Substring(8, 4), cnpj.Substring(12)),
                    tipo = matriz ? "MATRIZ" : "FILIAL",
                    nome = "EMPRESA " + cnpj.Substring(0, 8) + " LTDA",
                    fantasia = matriz ? "" : "FILIAL " + int.Parse(cnpj.Substring(8, 4)),
                    situacao = "ATIVA"
                };
            }
            Rest.Responder(pContexto, 200, resposta);
        }
    }
}
