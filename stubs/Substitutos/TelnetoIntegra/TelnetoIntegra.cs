// Substituto do servidor de licenças TelnetoIntegra (REST: licenca/validarlicenca e licenca/retornarlicencadisponivel),
// que renova e distribui as licenças dos produtos. Este substituto sempre recusa: responde 403 com a mensagem que diz
// o cliente, o produto e os CNPJs pedidos. Nenhuma licença é concedida.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Web.Script.Serialization;

namespace Substitutos.TelnetoIntegra
{
    public class TelnetoIntegra : IServico
    {
        public string[] Caminhos => new[] { "/telnetointegra/licenca/validarlicenca", "/telnetointegra/licenca/retornarlicencadisponivel" };

        public void Responder(HttpListenerContext pContexto)
        {
            var json = new JavaScriptSerializer();
            Dictionary<string, object> pedido;
            using (var leitor = new StreamReader(pContexto.Request.InputStream))
            {
                pedido = json.Deserialize<Dictionary<string, object>>(leitor.ReadToEnd());
            }
            string produto = pedido.ContainsKey("idproduto") ? ", produto " + pedido["idproduto"] : "";
            string cnpjs = pedido.ContainsKey("cnpjvalidarcadastro") && pedido["cnpjvalidarcadastro"] != null
                ? ", CNPJ " + string.Join("/", ((IEnumerable)pedido["cnpjvalidarcadastro"]).Cast<object>()) : "";
            string mensagem = "Licença recusada para o cliente " + pedido["idcliente"] + produto + cnpjs
                + (pContexto.Request.Headers["Authorization"] == null ? ": pedido sem token." : ": este servidor não concede licenças.");
            Program.Escrever(pContexto, 403, "application/json", json.Serialize(new { erro = true, mensagem }));
        }
    }
}
