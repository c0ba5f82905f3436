// Substituto do ViaCEP (https://viacep.com.br/ws/{cep}/json/), consulta de endereço pelo CEP. O CEP (8 dígitos) é
// procurado nas faixas de CEP das capitais (Cidades.cs): dentro de uma faixa, devolve a cidade e a UF; fora de todas,
// {"erro": true} como o ViaCEP faz para um CEP inexistente; um CEP mal formado recebe 400.
using System.Linq;
using System.Net;

namespace Substitutos.ViaCep
{
    public class ViaCep : IServico
    {
        public string[] Caminhos => new[] { "/viacep.com.br/ws/" };

        public void Responder(HttpListenerContext pContexto)
        {
            var partes = pContexto.Request.Url.AbsolutePath.Substring("/viacep.com.br/ws/".Length).Trim('/').Split('/');
            string cep = partes[0].Replace("-", "");
            if (partes.Length != 2 || partes[1] != "json" || cep.Length != 8 || !cep.All(char.IsDigit))
            {
                Program.Escrever(pContexto, 400, "text/html", "<h1>Http 400</h1><h3>Verifique a URL: /ws/{cep 8 dígitos}/json/</h3>");
                return;
            }

            int numero = int.Parse(cep);
            var cidade = Cidades.Todas.FirstOrDefault(x => numero >= x.CepInicial && numero <= x.CepFinal);
            object resposta = cidade == null
                ? (object)new { erro = true }
                : new { cep = cep.Substring(0, 5) + "-" + cep.Substring(5), logradouro = "", complemento = "", bairro = "", localidade = cidade.Nome, uf = cidade.Uf, ibge = cidade.Ibge };
            Rest.Responder(pContexto, 200, resposta);
        }
    }
}
