/*
 * Downloads pending NOTFIS XML documents for one integration registration with an HTTP GET under
 * Basic authentication, then passes the parsed reply to RetNotfisXML.Gravar and returns its
 * result. The endpoint comes from the url row that matches the registration's id, tipo 1 and
 * ambiente.
 */
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.Repositorios;
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Web.Script.Serialization;

namespace Repositorio.Entidades.SolreZo.AvaImportacao.ImportacaoNotfisXML
{
    /// <summary>
    /// Importação dos NOTFIS em XML disponibilizados pela NeoGrid (consulta GET com autenticação básica).
    /// </summary>
    public class NeoGrid
    {
        public NeoGrid(Repositorio.Services.Maintenance.SolreZo pParametroSistema, string pEventoWindowsLog, string pEventoWindowsFonte)
        {
        }

        public RetornoWS ImportarNotfisXMLNeoGrid(Repositorio.DAL.Contexto.Transacao pWTransacao, cadastrointegracao pWCadastroIntegracao, ediimportacao pWEdiImportacao)
        {
            url wUrl = new urlRepositorio(pWTransacao.getContext()).Get(x => x.idcadastrointegracao == pWCadastroIntegracao.id && x.tipo == 1 && x.ambiente == pWCadastroIntegracao.ambiente).FirstOrDefault();
            // A missing url row or a blank urlws throws instead of returning a RetornoWS, so
            // callers must catch the exception.
            if (wUrl == null || string.IsNullOrEmpty(wUrl.urlws))
            {
                throw new Exception("Processo Abortado! Não foi possível deternimar a URL do WS.");
            }

            using (HttpClient wCliente = new HttpClient())
            {
                wCliente.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes(pWCadastroIntegracao.usuario + ":" + pWCadastroIntegracao.senha)));
                // TrimEnd('/') avoids a double slash: a base ending in '/api/' with cnpj 123
                // yields '/api/notfis?cnpj=123'.
                HttpResponseMessage wResposta = wCliente.GetAsync(wUrl.urlws.TrimEnd('/') + "/notfis?cnpj=" + pWCadastroIntegracao.cnpj).Result;
                // The body is read before the status check so that a failure message can carry the
                // server's reply text.
                string wJson = wResposta.Content.ReadAsStringAsync().Result;
                if (!wResposta.IsSuccessStatusCode)
                {
                    return new RetornoWS { erro = true, mensagem = string.Format("Não foi possível consumir o Web Service NeoGrid: {0}.", wJson) };
                }
                return new JavaScriptSerializer().Deserialize<RetNotfisXML>(wJson).Gravar(pWTransacao, pWCadastroIntegracao, pWEdiImportacao);
            }
        }
    }
}
