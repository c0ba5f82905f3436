/*
 * Sends requests to the bank's collection web service and turns its replies into a
 * retornoWsFinanceiro. Both Transmite overloads follow the same order: load the integration record
 * named by the collection account, refresh its token through ValidaTokenExterno, load the
 * integration type to choose the production or homologation URL, build the path, then make the
 * request with a bearer token and the application key header. Replies that carry a body,
 * successful or not, go to RetornoBanco.Processa. Failures without a body, and missing replies,
 * become error results written through the shared log. The first overload serves invoice actions;
 * the second lists slips using header parameters.
 */
using System;
using System.Threading.Tasks;
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.Repositorios;
using Repositorio.Entidades.Types.BancoBrasil;
using Repositorio.Util;
using Newtonsoft.Json;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
using System.Net;
using Repositorio.Entidades.SolreZo.ApiFinanceiro;
using Services.SolreZo.ApiFinanceiro;

namespace Repositorio.Services.SolreZo.ApiFinanceiro
{
    public class ComunicacaoBanco
    {
        /// <summary>
        /// Logger shared by both overloads, used only for failures that do not reach RetornoBanco.
        /// </summary>
        LogIncluir log = new LogIncluir(enuCodigoServico.SolreZo, null, null, null, false, false, false, false, false);

        /// <summary>
        /// pEndPoint is the base path, and pMetodo picks both the suffix built from the invoice's
        /// nossonumero and the HTTP verb.
        /// </summary>
        public async Task<retornoWsFinanceiro> Transmite(Transacao pTransacao, fatura pfatura, banco_conta_cedente pContaCedente, string pEndPoint, string pBody, Metodo pMetodo)
        {
            cadastrointegracao integracao = new cadastrointegracao();
            tipointegracao tipointegracao = new tipointegracao();
            String endpoint;
            String tpEndpoint;
            HttpVerb httpVerb;

            using (cadastrointegracaoRepositorio _repository = new cadastrointegracaoRepositorio(pTransacao.getContext()))
                integracao = _repository.Find(pContaCedente.idcadastrointegracao);

            var validaToken = new ValidaTokenExterno();
            // The token is refreshed before the URL is built, so the request carries whatever
            // value ValidarToken returns.
            integracao.token = validaToken.ValidarToken(pTransacao, integracao);
            
            using (var _repository = new tipointegracaoRepositorio(pTransacao.getContext()))
                tipointegracao = _repository.Find(integracao.tipointegracao);

            // Only ambiente 1 selects the production URL; any other value uses the homologation
            // URL.
            if (integracao.ambiente == 1)
                endpoint = tipointegracao.urlwebserviceproducao;
            else
                endpoint = tipointegracao.urlwebservicehomologacao;

            // Baixar, GerarPix and CancelarPix post to "{nossonumero}/action", and ConsultarPix is
            // the only GET. Every other method, such as registration, posts to the base path with
            // no suffix.
            switch (pMetodo)
            {
                case Metodo.Baixar:
                    tpEndpoint = pfatura.nossonumero + "/baixar";
                    httpVerb = HttpVerb.POST;
                    break;
                case Metodo.GerarPix:
                    tpEndpoint = pfatura.nossonumero + "/gerar-pix";
                    httpVerb = HttpVerb.POST;
                    break;
                case Metodo.CancelarPix:
                    tpEndpoint = pfatura.nossonumero + "/cancelar-pix";
                    httpVerb = HttpVerb.POST;
                    break;
                case Metodo.ConsultarPix:
                    tpEndpoint = pfatura.nossonumero + "/pix";
                    httpVerb = HttpVerb.GET;
                    break;
                default:
                    tpEndpoint = "";
                    httpVerb = HttpVerb.POST;
                    break;
            }

            // A slash is added only when the base URL lacks one, followed by the path and suffix;
            // e.g. a base ending in "v2" with "boletos/" and "123/baixar" ends in
            // "v2/boletos/123/baixar". An empty pEndPoint also drops the suffix, leaving the bare
            // base URL.
            if (!String.IsNullOrEmpty(pEndPoint))
                endpoint += (endpoint.EndsWith("/") ? "" : "/") + pEndPoint + tpEndpoint;

            try
            {
                RestCliente rest = new RestCliente(endpoint, httpVerb, "application/json", null, false);

                rest.login(TipoAutenticacao.BearerToken, null, integracao.token, true, false);

                rest.adicionaParametro("gw-dev-app-key", integracao.applicationkey, TipoParametro.Header);
                // Pix queries carry no body, so the agreement number travels as a header.
                if (pMetodo.Equals(Metodo.ConsultarPix))
                    rest.adicionaParametro("numeroConvenio", pContaCedente.codigoconvenio, TipoParametro.Header);
                rest.postDados = pBody;

                RestRetorno retorno = rest.MakeRequest(TipoClient.Httpclient, true, SecurityProtocolType.Tls12);
                retornoWsFinanceiro retornoWs = new retornoWsFinanceiro();
                if (retorno != null)
                {
                    // A failed status that still has a response body is handed to RetornoBanco, so
                    // the bank's reply text goes through the same processing as a success.
                    if (retorno.situacao != SituacaoRetorno.Ok)
                    {
                        if (!String.IsNullOrEmpty(retorno.responseValue))
                        {
                            RetornoBanco retBanco = new RetornoBanco();
                            return retBanco.Processa(pTransacao, pfatura, pMetodo, retorno);
                        }
                        else if (!String.IsNullOrEmpty(retorno.descricaoRetorno))
                        {
                            retornoWs.erro = true;
                            retornoWs.mensagem = String.Format("Processo Abortado! Erro: {0}", retorno.descricaoRetorno);
                        }
                        else
                        {
                            retornoWs.erro = true;
                            retornoWs.mensagem = "Processo Abortado! Ocorreu um erro ao conectar ao WebService.";
                        }

                        log.GravarLog(enuTipoLog.Error, this.ToString() + ".Transmite", retornoWs.mensagem);
                    }
                    else
                    {
                        RetornoBanco retBanco = new RetornoBanco();
                        return retBanco.Processa(pTransacao, pfatura, pMetodo, retorno);
                    }
                }
                else
                {
                    // A null reply is reported as an error and logged.
                    retornoWs.erro = true;
                    retornoWs.mensagem = "Processo Abortado! Não foi possível obter o retorno do WebService.";
                    log.GravarLog(enuTipoLog.Error, this.ToString() + ".Transmite", retornoWs.mensagem);
                }

                return retornoWs;
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        /// <summary>
        /// Lists slips with a GET whose filters are all sent as header parameters rather than a
        /// body. The steps up to building the URL match the first overload, except that no action
        /// suffix is appended.
        /// </summary>
        public async Task<retornoWsFinanceiro> Transmite(Transacao pTransacao, banco_conta_cedente pContaCedente, string pEndPoint, string pIndicadorSituacao, DateTime pDatainicio)
        {
            cadastrointegracao integracao = new cadastrointegracao();
            tipointegracao tipointegracao = new tipointegracao();
            String endpoint;

            using (cadastrointegracaoRepositorio _repository = new cadastrointegracaoRepositorio(pTransacao.getContext()))
                integracao = _repository.Find(pContaCedente.idcadastrointegracao);

            var validaToken = new ValidaTokenExterno();
            integracao.token = validaToken.ValidarToken(pTransacao, integracao);

            using (var _repository = new tipointegracaoRepositorio(pTransacao.getContext()))
                tipointegracao = _repository.Find(integracao.tipointegracao);

            if (integracao.ambiente == 1)
                endpoint = tipointegracao.urlwebserviceproducao;
            else
                endpoint = tipointegracao.urlwebservicehomologacao;

            if (!String.IsNullOrEmpty(pEndPoint))
                endpoint += (endpoint.EndsWith("/") ? "" : "/") + pEndPoint;

            try
            {
                RestCliente rest = new RestCliente(endpoint, HttpVerb.GET, "application/json", null, false);

                rest.login(TipoAutenticacao.BearerToken, null, integracao.token, true, true);

                rest.adicionaParametro("gw-dev-app-key", integracao.applicationkey, TipoParametro.Header);

                rest.adicionaParametro("indicadorSituacao", pIndicadorSituacao, TipoParametro.Header);
                // Agency and account are parsed and printed back, which drops leading zeros, e.g.
                // "0123" becomes "123". Non-numeric or null text throws.
                rest.adicionaParametro("agenciaBeneficiario", int.Parse(pContaCedente.agencia).ToString(), TipoParametro.Header);
                rest.adicionaParametro("contaBeneficiario", int.Parse(pContaCedente.codigocedente).ToString(), TipoParametro.Header);
                // Situation "A" sends the start date as dataInicioRegistro, and any other
                // situation as dataInicioMovimento, in dd.MM.yyyy form.
                rest.adicionaParametro(pIndicadorSituacao.Equals("A") ? "dataInicioRegistro" : "dataInicioMovimento", pDatainicio.ToString("dd.MM.yyyy"), TipoParametro.Header);

                RestRetorno retorno = rest.MakeRequest(TipoClient.Httpclient, true, SecurityProtocolType.Tls12);
                retornoWsFinanceiro retornoWs = new retornoWsFinanceiro();
                if (retorno != null)
                {
                    if (retorno.situacao != SituacaoRetorno.Ok)
                    {
                        // Whenever there is a body, whatever the status, the reply is processed
                        // with a null invoice and Metodo.ListarBoletos.
                        if (!String.IsNullOrEmpty(retorno.responseValue))
                        {
                            RetornoBanco retBanco = new RetornoBanco();
                            return retBanco.Processa(pTransacao, null, Metodo.ListarBoletos, retorno);
                        }
                        else if (!String.IsNullOrEmpty(retorno.descricaoRetorno))
                        {
                            retornoWs.erro = true;
                            retornoWs.mensagem = String.Format("Processo Abortado! Erro: {0}", retorno.descricaoRetorno);
                        }
                        else
                        {
                            retornoWs.erro = true;
                            retornoWs.mensagem = "Processo Abortado! Ocorreu um erro ao conectar ao WebService.";
                        }

                        log.GravarLog(enuTipoLog.Error, this.ToString() + ".Transmite", retornoWs.mensagem);
                    }
                    else
                    {
                        RetornoBanco retBanco = new RetornoBanco();
                        return retBanco.Processa(pTransacao, null, Metodo.ListarBoletos, retorno);
                    }
                }
                else
                {
                    retornoWs.erro = true;
                    retornoWs.mensagem = "Processo Abortado! Não foi possível obter o retorno do WebService.";
                    log.GravarLog(enuTipoLog.Error, this.ToString() + ".Transmite", retornoWs.mensagem);
                }

                return retornoWs;
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }
    }
}
