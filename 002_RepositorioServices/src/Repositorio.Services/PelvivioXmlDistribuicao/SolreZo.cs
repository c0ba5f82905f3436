/*
 * Sends an HTTP GET to a storage-sync endpoint and turns the reply into an error flag and a
 * message. A non-success status becomes an error whose message is the numeric status and the body,
 * so a 404 with body x gives "404 x". Otherwise the XML body's erro and mensagem elements are
 * read.
 */
using System.Net.Http;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace Repositorio.Services.PelvivioXmlDistribuicao
{
    /// <summary>
    /// Chamada à API SolreZo (Arquivo.svc) que sincroniza o armazenamento de um arquivo.
    /// </summary>
    public class SolreZo
    {
        public class retornoWSSolreZo
        {
            public bool erro { get; set; }
            public string mensagem { get; set; }
        }

        /// <summary>
        /// GET Arquivo.svc/SincronizarArmazenamento/{pID} na URL da API (pUrlWS, terminada em "/").
        /// </summary>
        public async Task<retornoWSSolreZo> WebServiceSolreZo(long pID, string pUrlWS)
        {
            using (var cliente = new HttpClient())
            {
                var resposta = await cliente.GetAsync(pUrlWS + "Arquivo.svc/SincronizarArmazenamento/" + pID);
                string conteudo = await resposta.Content.ReadAsStringAsync();
                if (!resposta.IsSuccessStatusCode)
                {
                    return new retornoWSSolreZo { erro = true, mensagem = $"{(int)resposta.StatusCode} {conteudo}" };
                }
                // Elements are looked up in the root's own namespace, so a namespaced reply still
                // matches; a body that is not XML, or that has no erro element, makes this throw.
                var raiz = XDocument.Parse(conteudo).Root;
                return new retornoWSSolreZo { erro = (bool)raiz.Element(raiz.Name.Namespace + "erro"), mensagem = (string)raiz.Element(raiz.Name.Namespace + "mensagem") };
            }
        }
    }
}
