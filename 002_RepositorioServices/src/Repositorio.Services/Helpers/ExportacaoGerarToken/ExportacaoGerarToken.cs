/*
 * Requests an OAuth2 access token using the client-credentials form fields and turns the outcome
 * into a retExportarDocumentoGerarToken instead of throwing. The constructor stores a log writer
 * and the Windows event log names that ExportarDocumentoGerarToken uses. The method checks the
 * request type, posts a form-encoded body to access_token_url over TLS 1.2 and deserializes the
 * JSON reply. It then fills in the token, its type, a generation time and an optional expiry time.
 * Every failure path, including exceptions, sets erro to true and a message on the returned
 * object.
 */
using System;
using System.Net;
using Repositorio.Util;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
using System.Security.Cryptography.X509Certificates;
using Repositorio.Entidades.SolreZo.Exportacao;
using System.Web.Script.Serialization;

namespace Repositorio.Services.Helpers.ExportacaoGerarToken
{
    public class ExportacaoGerarToken
    {
        /// <summary>
        /// Passed to GravarLog only in the exception handler, so the full exception also reaches
        /// the named Windows event log and source.
        /// </summary>
        private string EventoWindowsLog;
        private string EventoWindowsFonte;
        private Maintenance.SolreZo ParametroSistema;
        private LogIncluir log;

        public ExportacaoGerarToken(LogIncluir plog, string pEventoWindowsLog, string pEventoWindowsFonte, Maintenance.SolreZo pParametros)
        {
            this.log = plog;
            this.EventoWindowsLog = pEventoWindowsLog;
            this.EventoWindowsFonte = pEventoWindowsFonte;
            this.ParametroSistema = pParametros;
        }

        public retExportarDocumentoGerarToken ExportarDocumentoGerarToken(envExportarDocumentoGerarToken pGerarToken)
        {
            //Retorno do token
            retExportarDocumentoGerarToken retorno = new retExportarDocumentoGerarToken();

            try
            {
                // Only tipo 3 is handled; any other value returns before any network call is made.
                if (pGerarToken.tipo != 3)
                {
                    retorno.erro = true;
                    retorno.mensagem = "Processo Abortado! Tipo não homologado.";
                    return retorno;
                }

                RestCliente _rest = new RestCliente(pGerarToken.access_token_url, HttpVerb.POST, "application/x-www-form-urlencoded", null, false);

                // A grant_type of 1 is sent as "client_credentials"; any other number sends an
                // empty grant_type value.
                _rest.adicionaParametro(new RestParametro { tipo = TipoParametro.RequestBody, nome = "grant_type", valor = (pGerarToken.grant_type == 1 ? "client_credentials" : "") });
                _rest.adicionaParametro(new RestParametro { tipo = TipoParametro.RequestBody, nome = "client_id", valor = pGerarToken.client_id });
                _rest.adicionaParametro(new RestParametro { tipo = TipoParametro.RequestBody, nome = "client_secret", valor = pGerarToken.cliente_secret });
                _rest.adicionaParametro(new RestParametro { tipo = TipoParametro.RequestBody, nome = "scope", valor = pGerarToken.scope });
                RestRetorno _retorno = _rest.MakeRequest(TipoClient.HttpWebRequest, false, SecurityProtocolType.Tls12);

                if (_retorno != null)
                {
                    // The raw descricaoRetorno of a failed call is written only to the log, while
                    // the caller gets a generic connection message.
                    if (_retorno.situacao != SituacaoRetorno.Sucesso)
                    {
                        string textoLog = string.Format("Processo Abortado! Erro: {0}", _retorno.descricaoRetorno);
                        log.GravarLog(enuTipoLog.Error, this.ToString() + ".ExportarDocumentoGerarToken", textoLog);
                        retorno.erro = true;
                        retorno.mensagem = "Processo Abortado! Ocorreu um erro ao conectar ao WebService.";
                    }
                    else
                    {
                        JavaScriptSerializer serializer = new JavaScriptSerializer();
                        // On success descricaoRetorno holds the JSON body, which is mapped onto
                        // retJSONOAuth2 for access_token, token_type and expires_in.
                        var retTokenOk = serializer.Deserialize<retJSONOAuth2>(_retorno.descricaoRetorno);

                        retorno.erro = false;
                        retorno.mensagem = "Sucesso!";

                        retorno.token = retTokenOk.access_token;
                        retorno.tipo = retTokenOk.token_type;

                        // Both timestamps use local time at minute precision; for example,
                        // generation at 10:15 with expires_in 3600 gives a dtValidade of 11:15 on
                        // the same day.
                        retorno.dtGerador = DateTime.Now.ToString("yyyy-MM-ddTHH:mm");

                        // When the reply has no expires_in, dtValidade is left unset and only
                        // dtGerador is filled.
                        if (retTokenOk.expires_in != null)
                        {
                            retorno.dtValidade = DateTime.Now.AddSeconds(retTokenOk.expires_in.Value).ToString("yyyy-MM-ddTHH:mm");
                        }
                    }
                }
                else
                {
                    retorno.erro = true;
                    retorno.mensagem = "Processo Abortado! Não foi possível obter o retorno do WebService.";
                }
            }
            catch (Exception e)
            {
                log.GravarLog(enuTipoLog.Error, this.ToString() + ".ExportarDocumentoGerarToken", e, true, EventoWindowsLog, EventoWindowsFonte);

                // Null checks make sure string.Format always gets strings, so the caller sees the
                // message, inner exception and stack trace as text.
                string _message = e.Message == null ? "" : e.Message.ToString();
                string _innerException = e.InnerException == null ? "" : e.InnerException.ToString();
                string _stackTrace = e.StackTrace == null ? "" : e.StackTrace.ToString();

                retorno.erro = true;
                retorno.mensagem = string.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};", _message, _innerException, _stackTrace);
            }

            return retorno;
        }
    }
}
