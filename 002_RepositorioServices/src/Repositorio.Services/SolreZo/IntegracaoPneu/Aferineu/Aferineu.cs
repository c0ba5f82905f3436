/*
 * Posts JSON records to a tire-management REST API described by an integracaopneu_configuracao
 * account and turns each reply into a message and an error flag. Each public method builds an
 * anonymous object with the account token plus its own fields and passes it, with a resource path,
 * to Enviar. Enviar checks the account, sends the POST over TLS 1.2, reads the reply's "mensagem"
 * field or falls back to the raw text, and logs a warning on failure. The query-style methods
 * return that message as their whole result.
 */
using System;
using System.Globalization;
using System.Net;
using System.Web.Script.Serialization;
using Repositorio.Util;
using static Repositorio.Services.Maintenance.Enums;

namespace Repositorio.Services.SolreZo.IntegracaoPneu.Aferineu
{
    /// <summary>
    /// Integração com a Aferineu (gestão de pneus): envia veículos, marcas e pneus à API da conta
    /// (integracaopneu_configuracao: urlwebservice e token), em JSON.
    /// </summary>
    public class Aferineu
    {
        private Repositorio.Services.Maintenance.LogIncluir log;
        private string EventoWindowsLog;
        private string EventoWindowsFonte;
        private Repositorio.Entidades.Repositorios.integracaopneu_configuracao Conta;

        /// <summary>
        /// Leaves log and Conta null; every send reads Conta and a failed one writes to log, so
        /// they need the other constructor.
        /// </summary>
        public Aferineu()
        {
        }

        public Aferineu(Repositorio.DAL.Contexto.Transacao pT, Repositorio.Services.Maintenance.LogIncluir pLog, string pEventoWindowsLog, string pEventoWindowsFonte, Repositorio.Entidades.Repositorios.integracaopneu_configuracao pContaintegracaopneu)
        {
            log = pLog;
            EventoWindowsLog = pEventoWindowsLog;
            EventoWindowsFonte = pEventoWindowsFonte;
            Conta = pContaintegracaopneu;
        }

        public retEnviarVeiculo EnviarVeiculo(Repositorio.DAL.Contexto.Transacao pT, Repositorio.Entidades.SolreZo.IntegracaoPneu.envEnviarVeiculo pEnviarVeiculo)
        {
            var retorno = new retEnviarVeiculo();
            // The anonymous object's property names become the JSON keys, here token and placa,
            // sent to the veiculos resource.
            retorno.mensagem = Enviar("veiculos", new { token = Conta.token, placa = pEnviarVeiculo.placa }, out bool erro);
            retorno.erro = erro;
            return retorno;
        }

        public Repositorio.Entidades.SolreZo.IntegracaoPneu.retEnviarPneu EnviarPneu(Repositorio.DAL.Contexto.Transacao pT, Repositorio.Entidades.SolreZo.IntegracaoPneu.envEnviarPneu pEnviarPneu)
        {
            var retorno = new Repositorio.Entidades.SolreZo.IntegracaoPneu.retEnviarPneu();
            retorno.mensagem = Enviar("pneus", new { token = Conta.token, numerofogo = pEnviarPneu.numerofogo, marca = pEnviarPneu.marca, placa = pEnviarPneu.placa }, out bool erro);
            retorno.erro = erro;
            return retorno;
        }

        public Repositorio.Entidades.SolreZo.IntegracaoPneu.retEnviarMarcaPneu EnviarMarcaPneu(Repositorio.DAL.Contexto.Transacao pT, Repositorio.Entidades.SolreZo.IntegracaoPneu.envEnviarMarcaPneu pEnviarMarcaPneu)
        {
            var retorno = new Repositorio.Entidades.SolreZo.IntegracaoPneu.retEnviarMarcaPneu();
            retorno.mensagem = Enviar("marcas", new { token = Conta.token, descricao = pEnviarMarcaPneu.descricao }, out bool erro);
            retorno.erro = erro;
            return retorno;
        }

        /// <summary>
        /// POST do registro em urlwebservice + pRecurso; devolve a mensagem da resposta ({"mensagem": ...}).
        /// </summary>
        private string Enviar(string pRecurso, object pRegistro, out bool pErro)
        {
            // Starts as an error so the early return below reports failure without sending
            // anything.
            pErro = true;
            // An account missing either value returns the abort text without calling the API and
            // without writing a log entry.
            if (string.IsNullOrEmpty(Conta.urlwebservice) || string.IsNullOrEmpty(Conta.token))
            {
                return "Processo Abortado! Url ou token da conta de integração de pneu " + Conta.id + " não definidos.";
            }

            var serializador = new JavaScriptSerializer();
            // Trailing slashes of the base URL are removed before one slash and the resource are
            // appended, so a base ending in "v1/" with resource "pneus" gives "v1/pneus".
            var cliente = new RestCliente(Conta.urlwebservice.TrimEnd('/') + "/" + pRecurso, HttpVerb.POST, "application/json", null, false);
            cliente.postDados = serializador.Serialize(pRegistro);
            RestRetorno resposta = cliente.MakeRequest(TipoClient.Json, false, SecurityProtocolType.Tls12);

            // Success depends only on the status RestCliente reports, not on the reply body; a
            // JSON reply without a mensagem key yields a null message.
            pErro = resposta.situacao != SituacaoRetorno.Sucesso;
            string mensagem;
            try
            {
                mensagem = serializador.Deserialize<RetornoAferineu>(resposta.descricaoRetorno).mensagem;
            }
            catch (ArgumentException)
            {
                // Text that is not valid JSON makes JavaScriptSerializer throw ArgumentException,
                // and a null body throws ArgumentNullException, a subclass, so both fall back to
                // the raw reply.
                mensagem = resposta.descricaoRetorno;
            }
            if (pErro)
            {
                // The warning is prefixed with the resource, as in "pneus: text", so log entries
                // show which call failed.
                log.GravarLog(enuTipoLog.Warning, ToString() + ".Enviar", pRecurso + ": " + mensagem);
            }
            return mensagem;
        }

        /// <summary>
        /// Maps only the mensagem key of a reply; JavaScriptSerializer ignores other keys and fills
        /// the property through its public setter.
        /// </summary>
        private class RetornoAferineu
        {
            public string mensagem { get; set; }
        }

        public Repositorio.Entidades.SolreZo.IntegracaoPneu.retEnviarModeloPneu EnviarModeloPneu(Repositorio.DAL.Contexto.Transacao pT, Repositorio.Entidades.SolreZo.IntegracaoPneu.envEnviarModeloPneu pEnviarModeloPneu)
        {
            var retorno = new Repositorio.Entidades.SolreZo.IntegracaoPneu.retEnviarModeloPneu();
            retorno.mensagem = Enviar("modelos", new { token = Conta.token, descricao = pEnviarModeloPneu.descricao, marca = pEnviarModeloPneu.marca }, out bool erro);
            retorno.erro = erro;
            return retorno;
        }

        /// <summary>
        /// Marcas e modelos de pneu da conta, na mensagem.
        /// </summary>
        public retEnviarVeiculo BuscarDadosAuxiliares(Repositorio.DAL.Contexto.Transacao pT)
        {
            var retorno = new retEnviarVeiculo();
            // Only the token is sent, and the reply's mensagem or raw text is the whole result.
            retorno.mensagem = Enviar("dadosauxiliares", new { token = Conta.token }, out bool erro);
            retorno.erro = erro;
            return retorno;
        }

        /// <summary>
        /// Aferições dos pneus feitas no período, na mensagem.
        /// </summary>
        public retEnviarVeiculo ImportarAfericoes(Repositorio.DAL.Contexto.Transacao pT, DateTime pDataInicial, DateTime pDataFinal)
        {
            var retorno = new retEnviarVeiculo();
            // Dates are written as yyyy-MM-dd with the invariant culture, so the time of day is
            // dropped and local culture settings cannot change digits or separators.
            retorno.mensagem = Enviar("afericoes", new { token = Conta.token, datainicial = pDataInicial.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture), datafinal = pDataFinal.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) }, out bool erro);
            retorno.erro = erro;
            return retorno;
        }

        /// <summary>
        /// Pneus montados no veículo da placa, na mensagem.
        /// </summary>
        public retEnviarVeiculo SincronizarPneu(Repositorio.DAL.Contexto.Transacao pT, string pPlaca)
        {
            var retorno = new retEnviarVeiculo();
            // The resource itself contains a slash, so the URL ends in "veiculos/pneus".
            retorno.mensagem = Enviar("veiculos/pneus", new { token = Conta.token, placa = pPlaca }, out bool erro);
            retorno.erro = erro;
            return retorno;
        }
    }
}
