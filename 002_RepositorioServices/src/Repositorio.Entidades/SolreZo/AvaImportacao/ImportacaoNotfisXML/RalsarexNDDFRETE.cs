/*
 * Fetches pending NOTFIS XML documents for one integration registration by POSTing its usuario,
 * senha and cnpj as JSON. It then stores the parsed reply through RetNotfisXML.Gravar and returns
 * that result. The endpoint is the url row matching the registration's id, tipo 1 and ambiente.
 */
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.Repositorios;
using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Web.Script.Serialization;

namespace Repositorio.Entidades.SolreZo.AvaImportacao.ImportacaoNotfisXML
{
    /// <summary>
    /// Importação dos NOTFIS em XML da NDD Frete (consulta POST com as credenciais no corpo).
    /// </summary>
    public class RalsarexNDDFRETE
    {
        public RalsarexNDDFRETE(Repositorio.Services.Maintenance.SolreZo pParametroSistema, string pEventoWindowsLog, string pEventoWindowsFonte)
        {
        }

        public RetornoWS ImportarNotfisXMLRalsarexNDDFRETE(Repositorio.DAL.Contexto.Transacao pWTransacao, cadastrointegracao pWCadastroIntegracao, ediimportacao pWEdiImportacao)
        {
            url wUrl = new urlRepositorio(pWTransacao.getContext()).Get(x => x.idcadastrointegracao == pWCadastroIntegracao.id && x.tipo == 1 && x.ambiente == pWCadastroIntegracao.ambiente).FirstOrDefault();
            // When there is no usable endpoint, the method throws rather than returning erro, so
            // the caller sees an exception.
            if (wUrl == null || string.IsNullOrEmpty(wUrl.urlws))
            {
                throw new Exception("Processo Abortado! Não foi possível deternimar a URL do WS.");
            }

            JavaScriptSerializer wSerializador = new JavaScriptSerializer();
            // The anonymous object's property names become the JSON keys the service receives, so
            // renaming them changes the request.
            string wEnvio = wSerializador.Serialize(new { usuario = pWCadastroIntegracao.usuario, senha = pWCadastroIntegracao.senha, cnpj = pWCadastroIntegracao.cnpj });
            using (HttpClient wCliente = new HttpClient())
            {
                // TrimEnd('/') keeps a single slash before notfis/consultar whether or not urlws
                // ends in one.
                HttpResponseMessage wResposta = wCliente.PostAsync(wUrl.urlws.TrimEnd('/') + "/notfis/consultar", new StringContent(wEnvio, Encoding.UTF8, "application/json")).Result;
                string wJson = wResposta.Content.ReadAsStringAsync().Result;
                // A non-success status returns erro with the raw body, and nothing is stored.
                if (!wResposta.IsSuccessStatusCode)
                {
                    return new RetornoWS { erro = true, mensagem = string.Format("Não foi possível consumir o Web Service NDD Frete: {0}.", wJson) };
                }
                return wSerializador.Deserialize<RetNotfisXML>(wJson).Gravar(pWTransacao, pWCadastroIntegracao, pWEdiImportacao);
            }
        }
    }
}
