// Substituto do servidor de licenças TelnetoIntegra (REST: licenca/validarlicenca e licenca/retornarlicencadisponivel),
// que renova e distribui as licenças dos produtos. Este substituto sempre recusa: responde 403 com a mensagem que diz
// o cliente, o produto e os CNPJs pedidos. Nenhuma licença é concedida.
using System.Collections;
using System.Linq;
using System.Net;

namespace Substitutos.TelnetoIntegra
{
    public class TelnetoIntegra : IServico
    {
        public string[] Caminhos => new[] { "/telnetointegra/licenca/validarlicenca", "/telnetointegra/licenca/retornarlicencadisponivel" };

        public void Responder(HttpListenerContext pContexto)
        {
            var pedido = Rest.Ler(pContexto.Request);
            string produto = pedido.ContainsKey("idproduto") ? ", produto " + pedido["idproduto"] : "";
            string cnpjs = pedido.ContainsKey("cnpjvalidarcadastro") && pedido["cnpjvalidarcadastro"] != null
                ? ", CNPJ " + string.Join("/", ((IEnumerable)pedido["cnpjvalidarcadastro"]).Cast<object>()) : "";
            string mensagem = "Licença recusada para o cliente " + pedido["idcliente"] + produto + cnpjs
                + (pContexto.Request.Headers["Authorization"] == null ? ": pedido sem token." : ": este servidor não concede licenças.");
            Rest.Responder(pContexto, 403, new { erro = true, mensagem });
        }
    }
}
