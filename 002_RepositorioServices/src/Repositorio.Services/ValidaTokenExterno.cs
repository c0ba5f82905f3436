/*
 * Returns an OAuth2 access token for an integration record, reusing the stored one while it still
 * has at least 30 minutes left and otherwise requesting a new one with the client-credentials
 * grant. A new token and its expiry are written back to the record through the caller's
 * transaction.
 */
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.SolreZo.AvaImportacao.IntegracaoMercadoLivre;
using Repositorio.Entidades.Repositorios;
using Repositorio.Util;
using System;
using System.Linq;
using System.Net;
using System.Web.Script.Serialization;

namespace Repositorio.Services
{
    public class ValidaTokenExterno
    {
        public string ValidarToken(Transacao pTransacao, cadastrointegracao pCadInteg)
        {

            // caso o token seja válido e ainda não tenha expirado, não é necessário gerar um novo
            if (!string.IsNullOrEmpty(pCadInteg.token))
                if (pCadInteg.dttokenexpira.HasValue)
                    if (pCadInteg.dttokenexpira.Value >= DateTime.Now.AddMinutes(30))
                        return pCadInteg.token;

            // The token endpoint is the record's access-token URL with /oauth/token appended; the
            // client id and secret are sent both in a Basic header and in the JSON body, and the
            // request uses TLS 1.2.
            RestCliente _request = new RestCliente(pCadInteg.wsoauth2accesstokenurl + "/oauth/token", HttpVerb.POST, "application/json");

            // realizando a autenticação do login (necessário em algumas estações)
            _request.login(TipoAutenticacao.BASIC, pCadInteg.wsoauth2clientid, pCadInteg.wsoauth2clientsecret);

            _request.postDados = "{ \"grant_type\": \"client_credentials\", \"client_id\": \"" + pCadInteg.wsoauth2clientid + "\", \"client_secret\": \"" +
                pCadInteg.wsoauth2clientsecret + "\"}";

            RestRetorno retorno = (RestRetorno)_request.MakeRequest(TipoClient.http, true, SecurityProtocolType.Tls12);

            if (retorno != null)
                if (retorno.situacao == SituacaoRetorno.SUCESSO)
                {
                    JavaScriptSerializer j_serializer = new JavaScriptSerializer();
                    // The response body is JSON, and its access_token and expires_in fields are
                    // read.
                    retToken retorno_token = j_serializer.Deserialize<retToken>(retorno.descricaoRetorno);

                    using (cadastrointegracaoRepositorio _cadinteg = new cadastrointegracaoRepositorio(pTransacao.getContext()))
                    {
                        // The row is reloaded by id through the transaction's context, so the
                        // update is saved within that transaction.
                        var atualiza_cadinteg = _cadinteg.Get(x => x.id == pCadInteg.id).FirstOrDefault();
                        atualiza_cadinteg.token = retorno_token.access_token;
                        // expires_in is taken as seconds and turned into minutes; for example,
                        // 3600 stores an expiry 60 minutes from now, and with the 30-minute margin
                        // above such a token is reused for about 30 minutes.
                        atualiza_cadinteg.dttokenexpira = DateTime.Now.AddMinutes(retorno_token.expires_in / 60);
                        _cadinteg.Atualizar(atualiza_cadinteg, "token", "dttokenexpira");
                        _cadinteg.SaveAll();
                    }

                    return retorno_token.access_token;
                }
                else
                    if (!string.IsNullOrEmpty(retorno.descricaoRetorno))
                    throw new Exception(string.Format("Processo Abortado! Erro: {0}", retorno.descricaoRetorno));

            // A null response, or a failure with an empty description, returns null instead of
            // throwing.
            return null;
        }

    }
}
