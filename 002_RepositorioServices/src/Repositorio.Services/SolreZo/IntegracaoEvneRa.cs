using Newtonsoft.Json;
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Funcoes;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades;
using Repositorio.Entidades.Funcoes;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web.Script.Serialization;

namespace Repositorio.Services.SolreZo
{
    /// <summary>
    /// Keeps no per-call state apart from the configuration fields. Every public entry reloads
    /// those fields, so after a call they hold whatever that call loaded (and, for the schedule
    /// URL, formatted).
    /// </summary>
    public class IntegracaoEvneRa
    {
        /// <summary>
        /// Windows event log name handed in by the constructor. It is passed to the
        /// ParametroSistema fallback, the LogIncluir instance and every GravarLog overload that
        /// takes an exception.
        /// </summary>
        private string EventoWindowsLog;
        /// <summary>
        /// Event source name that goes with EventoWindowsLog. It travels to the same places.
        /// </summary>
        private string EventoWindowsFonte;
        //   Parametros do Sistema        Começo  
        private Repositorio.Services.Maintenance.SolreZo ParametroSistema;
        /// <summary>
        /// Built once in the constructor. Besides direct GravarLog calls, its GravaLog method is
        /// attached to each Transacao through SetProcedureLog, so database-side logging also goes
        /// through it.
        /// </summary>
        private LogIncluir log;
        /// <summary>
        /// Set only by CarregarConfigucao. Until that runs it is false, and the parameter itself
        /// defaults to "false" when absent. All four flows refuse to continue while it is false.
        /// </summary>
        private bool bHabilitaIntegracao;
        /// <summary>
        /// Motorist endpoint. A null or empty value turns off the motorist category entirely in
        /// ProcessarDadosEnvioCadastro: nothing is built, sent or marked. The same holds for the
        /// shipper and carrier URLs below.
        /// </summary>
        private string cURLApiMotorista;
        /// <summary>
        /// Shipper endpoint. It is also the second choice for the URL shown in registration error
        /// messages when the motorist URL is empty.
        /// </summary>
        private string cURLApiEmbarcador;
        /// <summary>
        /// Carrier endpoint. It is the last choice for the URL shown in registration error
        /// messages.
        /// </summary>
        private string cURLApiTransportadora;
        /// <summary>
        /// Pickup endpoint. EnviarDadosColeta posts to it as loaded, with no formatting, and
        /// rejects the call when it is empty.
        /// </summary>
        private string cURLApiColeta;
        /// <summary>
        /// Shipment-schedule endpoint. ProcessarEnvio may run string.Format on it with a document
        /// key, overwriting the field. This works only because CarregarConfigucao reloads the
        /// unformatted value at the start of each call.
        /// </summary>
        private string cURLApiProgramacaoEmbarque;
        /// <summary>
        /// Vehicle endpoint. ProcessarDadosEnvioVeiculo uses it alone; if it is empty, no vehicle
        /// payload is built and the method returns the "nothing to transmit" result.
        /// </summary>
        private string cURLApiVeiculo;

        /// <summary>
        /// Sends motorist, shipper and carrier registrations. With pIdIntegracaoCadastro equal to 0
        /// it works in batch mode over every pending row; otherwise it sends the single row with
        /// that id. For each category with a URL it builds a POST payload and a PUT payload,
        /// transmits the non-null ones, then updates the rows and merges the six per-payload
        /// results into one retornoWS. Failures never escape: each stage returns early with erro
        /// true and a message built from the exception.
        /// </summary>
        public Repositorio.Entidades.SolreZo.IntegracaoEvneRa.retornoWS ProcessarDadosEnvioCadastro(long pIdIntegracaoCadastro)
        {

            Repositorio.Entidades.SolreZo.IntegracaoEvneRa.retornoWS retorno = new Repositorio.Entidades.SolreZo.IntegracaoEvneRa.retornoWS();
            try
            {
                // One Transacao spans configuration loading, reads, row updates and saves. Every
                // repository and function below is created on _transacao.getContext(), so they all
                // share this context until the using block disposes it.
                using (Repositorio.DAL.Contexto.Transacao _transacao = new Repositorio.DAL.Contexto.Transacao())
                {
                    // Attached before any database call so that logging raised inside the
                    // transaction reaches this instance's log.
                    _transacao.SetProcedureLog(this.log.GravaLog);
                    //   Parametros do Sistema        começo      
                    try
                    {
                        // Must run first, because the enable flag and the three URLs used by every
                        // later step are read from the fields it fills.
                        this.CarregarConfigucao(_transacao);
                    }
                    catch (Exception exc3)
                    {
                        // Logs under this method's name with the full exception, then builds a
                        // message with the message text, the inner exception and the stack trace.
                        // A null part becomes an empty string, so string.Format never receives
                        // null from them.
                        this.log.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarDadosEnvioCadastro", exc3, true, this.EventoWindowsLog, this.EventoWindowsFonte);
                        string mensErr = exc3.Message == null ? "" : exc3.Message.ToString();
                        string imEr = exc3.InnerException == null ? "" : exc3.InnerException.ToString();
                        string trEr = exc3.StackTrace == null ? "" : exc3.StackTrace.ToString();

                        retorno.erro = true;
                        // The fourth placeholder gets the motorist URL, else the shipper URL, else
                        // the carrier URL, else null. This early in the method the fields may
                        // still hold values loaded by an earlier call.
                        retorno.mensagem = string.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n StackTrace: {3}", mensErr, imEr, trEr, !string.IsNullOrEmpty(cURLApiMotorista) ? cURLApiMotorista : (!string.IsNullOrEmpty(cURLApiEmbarcador) ? cURLApiEmbarcador : (!string.IsNullOrEmpty(cURLApiTransportadora) ? cURLApiTransportadora : null)));

                        return retorno;
                    }

                    // This throw sits outside the inner try blocks, so it reaches the outermost
                    // catch. The caller therefore gets the short "Erro SolreZo, Message:" form
                    // without the inner exception or stack trace.
                    if (!bHabilitaIntegracao)
                    {
                        throw new Exception("Parâmetro de Integração EvneRa está desabilitado nas configurações do serviço CyneLor.");
                    }

                    // All six payload holders start as fresh objects rather than null, so the
                    // emptiness checks and the .motoristas/.embarcadores/.transportadoras reads
                    // below can run on categories that were never built.
                    Repositorio.Entidades.SolreZo.IntegracaoEvneRa.Cadastro.JsonEnvioMotorista jsonEnvioMotorista = new Repositorio.Entidades.SolreZo.IntegracaoEvneRa.Cadastro.JsonEnvioMotorista();
                    Repositorio.Entidades.SolreZo.IntegracaoEvneRa.Cadastro.JsonEnvioMotorista jsonEnvioMotoristaAlterar = new Repositorio.Entidades.SolreZo.IntegracaoEvneRa.Cadastro.JsonEnvioMotorista();
                    Repositorio.Entidades.SolreZo.IntegracaoEvneRa.Cadastro.JsonEnvioEmbarcador jsonEnvioEmbarcador = new Repositorio.Entidades.SolreZo.IntegracaoEvneRa.Cadastro.JsonEnvioEmbarcador();
                    Repositorio.Entidades.SolreZo.IntegracaoEvneRa.Cadastro.JsonEnvioEmbarcador jsonEnvioEmbarcadorAlterar = new Repositorio.Entidades.SolreZo.IntegracaoEvneRa.Cadastro.JsonEnvioEmbarcador();
                    Repositorio.Entidades.SolreZo.IntegracaoEvneRa.Cadastro.JsonEnvioTransportadora jsonEnvioTransportadora = new Repositorio.Entidades.SolreZo.IntegracaoEvneRa.Cadastro.JsonEnvioTransportadora();
                    Repositorio.Entidades.SolreZo.IntegracaoEvneRa.Cadastro.JsonEnvioTransportadora jsonEnvioTransportadoraAlterar = new Repositorio.Entidades.SolreZo.IntegracaoEvneRa.Cadastro.JsonEnvioTransportadora();
                    // Left empty in single-id mode and still passed to the ProcessarRetornoWS*
                    // methods. Those methods take the id branch first, so the empty list is not
                    // read there.
                    List<Repositorio.Entidades.Funcoes.fnc_integracao_evnera_cadastros_pendente_envio> listIntegracao = new List<Repositorio.Entidades.Funcoes.fnc_integracao_evnera_cadastros_pendente_envio>();
                    try
                    {
                        Entidades.Repositorios.integracaoevnera_motorista_cliente_fornecedor integracao = null;
                        // Zero selects batch mode. Any other value, including a negative one,
                        // selects single mode and is looked up by id.
                        if (pIdIntegracaoCadastro == 0)
                        {
                            using (Repositorio.DAL.Funcoes.fnc_integracao_evnera_cadastros_pendente_envioFuncao fnc = new Repositorio.DAL.Funcoes.fnc_integracao_evnera_cadastros_pendente_envioFuncao(_transacao.getContext()))
                            {
                                // Returns pending rows of every link type in one list. Each
                                // category filters it by Vinculo below, and the Gerar* methods
                                // filter it again by Acao.
                                listIntegracao = fnc.Executar();
                            }
                        }
                        else
                        {
                            using (integracaoevnera_motorista_cliente_fornecedorRepositorio repInt = new integracaoevnera_motorista_cliente_fornecedorRepositorio(_transacao.getContext()))
                            {
                                // FirstOrDefault yields null when no row has this id. The
                                // integracao.acao reads below then throw NullReferenceException,
                                // which the catch at the end of this try turns into an error
                                // result.
                                integracao = repInt.Get(x => x.id == pIdIntegracaoCadastro).FirstOrDefault();
                            }
                        }

                        // Each category is guarded by its own URL. With only the shipper URL set,
                        // for example, motorist and carrier payloads keep their fresh, unbuilt
                        // objects and take no part in sending or marking.
                        if (!string.IsNullOrEmpty(cURLApiMotorista))
                        {
                            if (pIdIntegracaoCadastro == 0)
                            {
                                // In batch mode both the POST and PUT builders get the same
                                // motorist subset. GerarJsonEnvioMotorista keeps Acao 1 rows for
                                // "POST" and all Acao 2 rows for "PUT", so the subset is split
                                // into inserts and updates there.
                                jsonEnvioMotorista = GerarJsonEnvioMotorista(_transacao, pIdIntegracaoCadastro, listIntegracao.Where(m => m.Vinculo == (int)enumCadastroIntegracaoVinculo.Motorista).ToList(), "POST");
                                jsonEnvioMotoristaAlterar = GerarJsonEnvioMotorista(_transacao, pIdIntegracaoCadastro, listIntegracao.Where(m => m.Vinculo == (int)enumCadastroIntegracaoVinculo.Motorista).ToList(), "PUT");
                            }
                            else
                            {
                                // In single mode only the payload matching the row's acao and
                                // vinculo is built. A motorist row with acao Alterar, for example,
                                // fills only jsonEnvioMotoristaAlterar, and the motorist POST
                                // payload stays unbuilt.
                                if (integracao.acao == (int)enuCadastroIntegracaoAcao.Inserir && integracao.vinculo == (int)enumCadastroIntegracaoVinculo.Motorista)
                                {
                                    // Passing the id with a null list makes the builder take its
                                    // single-id branch, which ignores both the list and the action
                                    // string.
                                    jsonEnvioMotorista = GerarJsonEnvioMotorista(_transacao, pIdIntegracaoCadastro, null, "POST");
                                }
                                else if (integracao.acao == (int)enuCadastroIntegracaoAcao.Alterar && integracao.vinculo == (int)enumCadastroIntegracaoVinculo.Motorista)
                                {
                                    jsonEnvioMotoristaAlterar = GerarJsonEnvioMotorista(_transacao, pIdIntegracaoCadastro, null, "PUT");
                                }
                            }
                        }

                        // Same selection as the motorist block, for rows linked as shipper.
                        if (!string.IsNullOrEmpty(cURLApiEmbarcador))
                        {
                            if (pIdIntegracaoCadastro == 0)
                            {
                                jsonEnvioEmbarcador = GerarJsonEnvioEmbarcador(_transacao, pIdIntegracaoCadastro, listIntegracao.Where(m => m.Vinculo == (int)enumCadastroIntegracaoVinculo.Embarcador).ToList(), "POST");
                                jsonEnvioEmbarcadorAlterar = GerarJsonEnvioEmbarcador(_transacao, pIdIntegracaoCadastro, listIntegracao.Where(m => m.Vinculo == (int)enumCadastroIntegracaoVinculo.Embarcador).ToList(), "PUT");
                            }
                            else
                            {
                                if (integracao.acao == (int)enuCadastroIntegracaoAcao.Inserir && integracao.vinculo == (int)enumCadastroIntegracaoVinculo.Embarcador)
                                {
                                    jsonEnvioEmbarcador = GerarJsonEnvioEmbarcador(_transacao, pIdIntegracaoCadastro, null, "POST");
                                }
                                else if (integracao.acao == (int)enuCadastroIntegracaoAcao.Alterar && integracao.vinculo == (int)enumCadastroIntegracaoVinculo.Embarcador)
                                {
                                    jsonEnvioEmbarcadorAlterar = GerarJsonEnvioEmbarcador(_transacao, pIdIntegracaoCadastro, null, "PUT");
                                }
                            }
                        }

                        // Same selection again, for rows linked as carrier.
                        if (!string.IsNullOrEmpty(cURLApiTransportadora))
                        {
                            if (pIdIntegracaoCadastro == 0)
                            {
                                jsonEnvioTransportadora = GerarJsonEnvioTransportadora(_transacao, pIdIntegracaoCadastro, listIntegracao.Where(m => m.Vinculo == (int)enumCadastroIntegracaoVinculo.Transportadora).ToList(), "POST");
                                jsonEnvioTransportadoraAlterar = GerarJsonEnvioTransportadora(_transacao, pIdIntegracaoCadastro, listIntegracao.Where(m => m.Vinculo == (int)enumCadastroIntegracaoVinculo.Transportadora).ToList(), "PUT");
                            }
                            else
                            {
                                if (integracao.acao == (int)enuCadastroIntegracaoAcao.Inserir && integracao.vinculo == (int)enumCadastroIntegracaoVinculo.Transportadora)
                                {
                                    jsonEnvioTransportadora = GerarJsonEnvioTransportadora(_transacao, pIdIntegracaoCadastro, null, "POST");
                                }
                                else if (integracao.acao == (int)enuCadastroIntegracaoAcao.Alterar && integracao.vinculo == (int)enumCadastroIntegracaoVinculo.Transportadora)
                                {
                                    jsonEnvioTransportadoraAlterar = GerarJsonEnvioTransportadora(_transacao, pIdIntegracaoCadastro, null, "PUT");
                                }
                            }
                        }

                        // Returns success with a "nothing to transmit" message when every one of
                        // the six lists is null or empty. Example: in batch mode with no pending
                        // rows, all six built lists are empty, so no HTTP call is made and no row
                        // is touched.
                        if ((jsonEnvioMotorista.motoristas == null || !jsonEnvioMotorista.motoristas.Any()) && (jsonEnvioMotoristaAlterar.motoristas == null || !jsonEnvioMotoristaAlterar.motoristas.Any()) &&
                            (jsonEnvioEmbarcador.embarcadores == null || !jsonEnvioEmbarcador.embarcadores.Any()) && (jsonEnvioEmbarcadorAlterar.embarcadores == null || !jsonEnvioEmbarcadorAlterar.embarcadores.Any()) &&
                            (jsonEnvioTransportadora.transportadoras == null || !jsonEnvioTransportadora.transportadoras.Any()) && (jsonEnvioTransportadoraAlterar.transportadoras == null || !jsonEnvioTransportadoraAlterar.transportadoras.Any()))
                        {
                            retorno.erro = false;
                            retorno.mensagem = string.Format("Não tem integrações Evnera de Cadastro de Motorista, Embarcador ou Transportadora para transmitir.");

                            return retorno;
                        }



                    }
                    catch (Exception exc3)
                    {
                        this.log.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarDadosEnvioCadastro", exc3, true, this.EventoWindowsLog, this.EventoWindowsFonte);
                        string mensErr = exc3.Message == null ? "" : exc3.Message.ToString();
                        string imEr = exc3.InnerException == null ? "" : exc3.InnerException.ToString();
                        string trEr = exc3.StackTrace == null ? "" : exc3.StackTrace.ToString();
                        retorno.erro = true;
                        retorno.mensagem = string.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n StackTrace: {3}", mensErr, imEr, trEr, !string.IsNullOrEmpty(cURLApiMotorista) ? cURLApiMotorista : (!string.IsNullOrEmpty(cURLApiEmbarcador) ? cURLApiEmbarcador : (!string.IsNullOrEmpty(cURLApiTransportadora) ? cURLApiTransportadora : "")));
                        return retorno;
                    }

                    // One transmission result per payload. They stay null for any payload that is
                    // skipped below.
                    Repositorio.Entidades.SolreZo.IntegracaoEvneRa.RetornoWSTransmissao retornoWSEnvioMotorista = null;
                    Repositorio.Entidades.SolreZo.IntegracaoEvneRa.RetornoWSTransmissao retornoWSEnvioMotoristaAlterar = null;
                    Repositorio.Entidades.SolreZo.IntegracaoEvneRa.RetornoWSTransmissao retornoWSEnvioEmbarcador = null;
                    Repositorio.Entidades.SolreZo.IntegracaoEvneRa.RetornoWSTransmissao retornoWSEnvioEmbarcadorAlterar = null;
                    Repositorio.Entidades.SolreZo.IntegracaoEvneRa.RetornoWSTransmissao retornoWSEnvioTransportadora = null;
                    Repositorio.Entidades.SolreZo.IntegracaoEvneRa.RetornoWSTransmissao retornoWSEnvioTransportadoraAlterar = null;
                    try
                    {
                        // Only a null list skips sending. A built list that is empty is still
                        // transmitted once the early return above has been passed. Example: two
                        // pending motorist inserts and no updates send one POST with two motorists
                        // and one PUT with an empty list.
                        if (!string.IsNullOrEmpty(cURLApiMotorista) && jsonEnvioMotorista.motoristas != null)
                        {
                            // Omitting the operation makes Transmitir use its "POST" default. All
                            // six calls run one after another on this thread.
                            retornoWSEnvioMotorista = this.Transmitir(jsonEnvioMotorista, cURLApiMotorista);
                        }
                        if (!string.IsNullOrEmpty(cURLApiMotorista) && jsonEnvioMotoristaAlterar.motoristas != null)
                        {
                            // PUT goes to the same motorist URL. The two operations are told apart
                            // only by HTTP method, not by endpoint.
                            retornoWSEnvioMotoristaAlterar = this.Transmitir(jsonEnvioMotoristaAlterar, cURLApiMotorista, "PUT");
                        }

                        if (!string.IsNullOrEmpty(cURLApiEmbarcador) && jsonEnvioEmbarcador.embarcadores != null)
                        {
                            retornoWSEnvioEmbarcador = this.Transmitir(jsonEnvioEmbarcador, cURLApiEmbarcador);
                        }
                        if (!string.IsNullOrEmpty(cURLApiEmbarcador) && jsonEnvioEmbarcadorAlterar.embarcadores != null)
                        {
                            retornoWSEnvioEmbarcadorAlterar = this.Transmitir(jsonEnvioEmbarcadorAlterar, cURLApiEmbarcador, "PUT");
                        }

                        if (!string.IsNullOrEmpty(cURLApiTransportadora) && jsonEnvioTransportadora.transportadoras != null)
                        {
                            retornoWSEnvioTransportadora = this.Transmitir(jsonEnvioTransportadora, cURLApiTransportadora);
                        }
                        if (!string.IsNullOrEmpty(cURLApiTransportadora) && jsonEnvioTransportadoraAlterar.transportadoras != null)
                        {
                            retornoWSEnvioTransportadoraAlterar = this.Transmitir(jsonEnvioTransportadoraAlterar, cURLApiTransportadora, "PUT");
                        }

                    }
                    catch (Exception exc3)
                    {
                        this.log.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarDadosEnvioCadastro", exc3, true, this.EventoWindowsLog, this.EventoWindowsFonte);
                        string mensErr = exc3.Message == null ? "" : exc3.Message.ToString();
                        string imEr = exc3.InnerException == null ? "" : exc3.InnerException.ToString();
                        string trEr = exc3.StackTrace == null ? "" : exc3.StackTrace.ToString();

                        retorno.erro = true;
                        retorno.mensagem = string.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n StackTrace: {3}", mensErr, imEr, trEr, !string.IsNullOrEmpty(cURLApiMotorista) ? cURLApiMotorista : (!string.IsNullOrEmpty(cURLApiEmbarcador) ? cURLApiEmbarcador : (!string.IsNullOrEmpty(cURLApiTransportadora) ? cURLApiTransportadora : "")));
                        return retorno;
                    }

                    try
                    {
                        //  Processa o Retorno dos Cadastros vindos do WS
                        Repositorio.Entidades.SolreZo.IntegracaoEvneRa.retornoWS retornoWSMotorista = new Repositorio.Entidades.SolreZo.IntegracaoEvneRa.retornoWS();
                        Repositorio.Entidades.SolreZo.IntegracaoEvneRa.retornoWS retornoWSMotoristaAlterar = new Repositorio.Entidades.SolreZo.IntegracaoEvneRa.retornoWS();
                        Repositorio.Entidades.SolreZo.IntegracaoEvneRa.retornoWS retornoWSEmbarcador = new Repositorio.Entidades.SolreZo.IntegracaoEvneRa.retornoWS();
                        Repositorio.Entidades.SolreZo.IntegracaoEvneRa.retornoWS retornoWSEmbarcadorAlterar = new Repositorio.Entidades.SolreZo.IntegracaoEvneRa.retornoWS();
                        Repositorio.Entidades.SolreZo.IntegracaoEvneRa.retornoWS retornoWSTransportadora = new Repositorio.Entidades.SolreZo.IntegracaoEvneRa.retornoWS();
                        Repositorio.Entidades.SolreZo.IntegracaoEvneRa.retornoWS retornoWSTransportadoraAlterar = new Repositorio.Entidades.SolreZo.IntegracaoEvneRa.retornoWS();
                        // Each processing call uses exactly the same condition as its transmission
                        // call above. That keeps every result passed in non-null whenever the
                        // processor runs.
                        if (!string.IsNullOrEmpty(cURLApiMotorista) && jsonEnvioMotorista.motoristas != null)
                        {
                            // The processors return null when no row matched, for example when no
                            // pending row has this action. The ?? then keeps the fresh retornoWS,
                            // so the .erro checks below never dereference null.
                            retornoWSMotorista = ProcessarRetornoWSMotorista(_transacao, retornoWSEnvioMotorista, pIdIntegracaoCadastro, listIntegracao, "POST") ?? retornoWSMotorista;
                        }
                        if (!string.IsNullOrEmpty(cURLApiMotorista) && jsonEnvioMotoristaAlterar.motoristas != null)
                        {
                            retornoWSMotoristaAlterar = ProcessarRetornoWSMotorista(_transacao, retornoWSEnvioMotoristaAlterar, pIdIntegracaoCadastro, listIntegracao, "PUT") ?? retornoWSMotoristaAlterar;
                        }
                        if (!string.IsNullOrEmpty(cURLApiEmbarcador) && jsonEnvioEmbarcador.embarcadores != null)
                        {
                            retornoWSEmbarcador = ProcessarRetornoWSEmbarcador(_transacao, retornoWSEnvioEmbarcador, pIdIntegracaoCadastro, listIntegracao, "POST") ?? retornoWSEmbarcador;
                        }
                        if (!string.IsNullOrEmpty(cURLApiEmbarcador) && jsonEnvioEmbarcadorAlterar.embarcadores != null)
                        {
                            retornoWSEmbarcadorAlterar = ProcessarRetornoWSEmbarcador(_transacao, retornoWSEnvioEmbarcadorAlterar, pIdIntegracaoCadastro, listIntegracao, "PUT") ?? retornoWSEmbarcadorAlterar;
                        }
                        if (!string.IsNullOrEmpty(cURLApiTransportadora) && jsonEnvioTransportadora.transportadoras != null)
                        {
                            retornoWSTransportadora = ProcessarRetornoWSTransportadora(_transacao, retornoWSEnvioTransportadora, pIdIntegracaoCadastro, listIntegracao, "POST") ?? retornoWSTransportadora;
                        }
                        if (!string.IsNullOrEmpty(cURLApiTransportadora) && jsonEnvioTransportadoraAlterar.transportadoras != null)
                        {
                            retornoWSTransportadoraAlterar = ProcessarRetornoWSTransportadora(_transacao, retornoWSEnvioTransportadoraAlterar, pIdIntegracaoCadastro, listIntegracao, "PUT") ?? retornoWSTransportadoraAlterar;
                        }

                        // One failed payload is enough to mark the whole call as an error.
                        // Messages from all six results are still collected, including the success
                        // messages of payloads that went through.
                        if (retornoWSMotorista.erro || retornoWSEmbarcador.erro || retornoWSTransportadora.erro
                            || retornoWSMotoristaAlterar.erro || retornoWSEmbarcadorAlterar.erro || retornoWSTransportadoraAlterar.erro)
                        {
                            retorno.erro = true;

                            // Messages are joined with Environment.NewLine in a fixed order:
                            // motorist insert, motorist update, shipper insert, shipper update,
                            // carrier insert, carrier update. Each one is added only if it is
                            // non-empty.
                            if (!string.IsNullOrEmpty(retornoWSMotorista.mensagem))
                                retorno.mensagem = retornoWSMotorista.mensagem;
                            if (!string.IsNullOrEmpty(retornoWSMotoristaAlterar.mensagem))
                                retorno.mensagem = !string.IsNullOrEmpty(retorno.mensagem) ? retorno.mensagem + Environment.NewLine + retornoWSMotoristaAlterar.mensagem : retornoWSMotoristaAlterar.mensagem;
                            if (!string.IsNullOrEmpty(retornoWSEmbarcador.mensagem))
                                retorno.mensagem = !string.IsNullOrEmpty(retorno.mensagem) ? retorno.mensagem + Environment.NewLine + retornoWSEmbarcador.mensagem : retornoWSEmbarcador.mensagem;
                            if (!string.IsNullOrEmpty(retornoWSEmbarcadorAlterar.mensagem))
                                retorno.mensagem = !string.IsNullOrEmpty(retorno.mensagem) ? retorno.mensagem + Environment.NewLine + retornoWSEmbarcadorAlterar.mensagem : retornoWSEmbarcadorAlterar.mensagem;
                            if (!string.IsNullOrEmpty(retornoWSTransportadora.mensagem))
                                retorno.mensagem = !string.IsNullOrEmpty(retorno.mensagem) ? retorno.mensagem + Environment.NewLine + retornoWSTransportadora.mensagem : retornoWSTransportadora.mensagem;
                            if (!string.IsNullOrEmpty(retornoWSTransportadoraAlterar.mensagem))
                                retorno.mensagem = !string.IsNullOrEmpty(retorno.mensagem) ? retorno.mensagem + Environment.NewLine + retornoWSTransportadoraAlterar.mensagem : retornoWSTransportadoraAlterar.mensagem;
                        }
                        else
                        {
                            // Reached only when none of the six results has erro set. That
                            // includes results for categories that were skipped and kept their
                            // fresh object.
                            retorno.erro = false;
                            retorno.mensagem = "Cadastro enviado com sucesso";
                        }

                    }
                    catch (Exception exc3)
                    {
                        this.log.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarDadosEnvioCadastro", exc3, true, this.EventoWindowsLog, this.EventoWindowsFonte);
                        string mensErr = exc3.Message == null ? "" : exc3.Message.ToString();
                        string imEr = exc3.InnerException == null ? "" : exc3.InnerException.ToString();
                        string trEr = exc3.StackTrace == null ? "" : exc3.StackTrace.ToString();

                        retorno.erro = true;
                        retorno.mensagem = string.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n StackTrace: {3}", mensErr, imEr, trEr, !string.IsNullOrEmpty(cURLApiMotorista) ? cURLApiMotorista : (!string.IsNullOrEmpty(cURLApiEmbarcador) ? cURLApiEmbarcador : (!string.IsNullOrEmpty(cURLApiTransportadora) ? cURLApiTransportadora : "")));
                    }
                }
            }
            catch (Exception exc3)
            {
                // Catches anything not handled by the inner blocks, such as the
                // disabled-integration throw or an error while creating the transaction. This is
                // the only place that reports just the exception message.
                this.log.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarDadosEnvioCadastro", exc3, true, this.EventoWindowsLog, this.EventoWindowsFonte);
                retorno.erro = true;
                retorno.mensagem = string.Format("Erro SolreZo, Message: {0}", exc3.Message == null ? "" : exc3.Message.ToString());
            }
            return retorno;
        }

        /// <summary>
        /// Marks motorist integration rows with the outcome of one transmission. In single mode it
        /// marks only the row with pIdIntegracao; in batch mode it marks every pending motorist row
        /// whose Acao matches pAcao. It returns the TrataErro result for the last row handled, or
        /// null when no row was handled.
        /// </summary>
        private Repositorio.Entidades.SolreZo.IntegracaoEvneRa.retornoWS ProcessarRetornoWSMotorista(Repositorio.DAL.Contexto.Transacao pTransacao, Repositorio.Entidades.SolreZo.IntegracaoEvneRa.RetornoWSTransmissao pRetornoWSEnvio,
            long pIdIntegracao, List<Repositorio.Entidades.Funcoes.fnc_integracao_evnera_cadastros_pendente_envio> lstPendentesMotorista, string pAcao)
        {
            long pIdIntegracaoMot = pIdIntegracao;
            Repositorio.Entidades.SolreZo.IntegracaoEvneRa.retornoWS retorno = null;
            Repositorio.Entidades.SolreZo.IntegracaoEvneRa.Cadastro.JsonEnvioMotorista jsonEnvioMotorista = new Repositorio.Entidades.SolreZo.IntegracaoEvneRa.Cadastro.JsonEnvioMotorista();

            // "POST" maps to 1 and any other string to 2. These are compared with the Acao column
            // of the pending rows, matching the split made by GerarJsonEnvioMotorista.
            int acao = pAcao == "POST" ? 1 : 2;
            using (integracaoevnera_motorista_cliente_fornecedorRepositorio repInt = new integracaoevnera_motorista_cliente_fornecedorRepositorio(pTransacao.getContext()))
            {
                // Origin code 1 tells TrataErro to read a rejection body as the motorist response
                // type.
                if (pIdIntegracaoMot > 0)
                {
                    Entidades.Repositorios.integracaoevnera_motorista_cliente_fornecedor integracao = repInt.Get(x => x.id == pIdIntegracaoMot).FirstOrDefault();
                    retorno = TrataErro(pTransacao, pRetornoWSEnvio, integracao, 1);
                }
                else if (lstPendentesMotorista != null)
                {
                    // A batch shares one HTTP call, so every row in it gets the same outcome and
                    // the same JSON bodies. Example: three pending inserts rejected together are
                    // all set to ErroTransmissao, and only the third row's result is returned.
                    foreach (var pendete in lstPendentesMotorista.Where(m => m.Vinculo == (int)enumCadastroIntegracaoVinculo.Motorista && m.Acao == acao))
                    {
                        Entidades.Repositorios.integracaoevnera_motorista_cliente_fornecedor integracao = repInt.Get(x => x.id == pendete.IdIntegracao).FirstOrDefault();
                        retorno = TrataErro(pTransacao, pRetornoWSEnvio, integracao, 1);
                    }
                }
            }
            return retorno;
        }

        /// <summary>
        /// Shipper version of ProcessarRetornoWSMotorista. It filters on the Embarcador link and
        /// passes origin code 2 so that rejection bodies are read as the shipper response type.
        /// </summary>
        private Repositorio.Entidades.SolreZo.IntegracaoEvneRa.retornoWS ProcessarRetornoWSEmbarcador(Repositorio.DAL.Contexto.Transacao pTransacao, Repositorio.Entidades.SolreZo.IntegracaoEvneRa.RetornoWSTransmissao pRetornoWSEnvio,
            long pIdIntegracao, List<Repositorio.Entidades.Funcoes.fnc_integracao_evnera_cadastros_pendente_envio> lstPendentesEmbarcador, string pAcao)
        {
            long pIdIntegracaoEmb = pIdIntegracao;
            Repositorio.Entidades.SolreZo.IntegracaoEvneRa.retornoWS retorno = null;
            Repositorio.Entidades.SolreZo.IntegracaoEvneRa.Cadastro.JsonEnvioMotorista jsonEnvioMotorista = new Repositorio.Entidades.SolreZo.IntegracaoEvneRa.Cadastro.JsonEnvioMotorista();

            // Same mapping as in the motorist version: 1 for "POST", 2 otherwise.
            int acao = pAcao == "POST" ? 1 : 2;
            using (integracaoevnera_motorista_cliente_fornecedorRepositorio repInt = new integracaoevnera_motorista_cliente_fornecedorRepositorio(pTransacao.getContext()))
            {
                if (pIdIntegracaoEmb > 0)
                {
                    Entidades.Repositorios.integracaoevnera_motorista_cliente_fornecedor integracao = repInt.Get(x => x.id == pIdIntegracaoEmb).FirstOrDefault();
                    retorno = TrataErro(pTransacao, pRetornoWSEnvio, integracao, 2);
                }
                else if (lstPendentesEmbarcador != null)
                {
                    // Every matching pending row receives the one shared transmission result. The
                    // variable ends up holding the last row's result.
                    foreach (var pendete in lstPendentesEmbarcador.Where(m => m.Vinculo == (int)enumCadastroIntegracaoVinculo.Embarcador && m.Acao == acao))
                    {
                        Entidades.Repositorios.integracaoevnera_motorista_cliente_fornecedor integracao = repInt.Get(x => x.id == pendete.IdIntegracao).FirstOrDefault();
                        retorno = TrataErro(pTransacao, pRetornoWSEnvio, integracao, 2);
                    }
                }
            }
            return retorno;
        }

        /// <summary>
        /// Carrier version of ProcessarRetornoWSMotorista. It filters on the Transportadora link
        /// and passes origin code 3.
        /// </summary>
        private Repositorio.Entidades.SolreZo.IntegracaoEvneRa.retornoWS ProcessarRetornoWSTransportadora(Repositorio.DAL.Contexto.Transacao pTransacao, Repositorio.Entidades.SolreZo.IntegracaoEvneRa.RetornoWSTransmissao pRetornoWSEnvio,
            long pIdIntegracao, List<Repositorio.Entidades.Funcoes.fnc_integracao_evnera_cadastros_pendente_envio> lstPendentesTransportadora, string pAcao)
        {
            long pIdIntegracaoTra = pIdIntegracao;
            Repositorio.Entidades.SolreZo.IntegracaoEvneRa.retornoWS retorno = null;
            Repositorio.Entidades.SolreZo.IntegracaoEvneRa.Cadastro.JsonEnvioMotorista jsonEnvioMotorista = new Repositorio.Entidades.SolreZo.IntegracaoEvneRa.Cadastro.JsonEnvioMotorista();

            int acao = pAcao == "POST" ? 1 : 2;
            using (integracaoevnera_motorista_cliente_fornecedorRepositorio repInt = new integracaoevnera_motorista_cliente_fornecedorRepositorio(pTransacao.getContext()))
            {
                if (pIdIntegracaoTra > 0)
                {
                    Entidades.Repositorios.integracaoevnera_motorista_cliente_fornecedor integracao = repInt.Get(x => x.id == pIdIntegracaoTra).FirstOrDefault();
                    retorno = TrataErro(pTransacao, pRetornoWSEnvio, integracao, 3);
                }
                else if (lstPendentesTransportadora != null)
                {
                    // As in the other two categories, each row in the batch is marked from the
                    // single shared result, and the last one is returned.
                    foreach (var pendete in lstPendentesTransportadora.Where(m => m.Vinculo == (int)enumCadastroIntegracaoVinculo.Transportadora && m.Acao == acao))
                    {
                        Entidades.Repositorios.integracaoevnera_motorista_cliente_fornecedor integracao = repInt.Get(x => x.id == pendete.IdIntegracao).FirstOrDefault();
                        retorno = TrataErro(pTransacao, pRetornoWSEnvio, integracao, 3);
                    }
                }
            }
            return retorno;
        }

        /// <summary>
        /// Applies one transmission result to one registration row. Transport failure (Erro) and
        /// rejection (Sucesso false) both set ErroTransmissao, and any other result sets
        /// Finalizado. In all three cases it stores the message, the JSON sent, the JSON received
        /// and the current time, and adds one to qtdtentativatransmissao. pOrigem (1, 2 or 3) only
        /// chooses which response type is used to read a rejection body.
        /// </summary>
        private Repositorio.Entidades.SolreZo.IntegracaoEvneRa.retornoWS TrataErro(Repositorio.DAL.Contexto.Transacao pTransacao, Repositorio.Entidades.SolreZo.IntegracaoEvneRa.RetornoWSTransmissao pRetornoWSEnvio, Entidades.Repositorios.integracaoevnera_motorista_cliente_fornecedor integracaoSel, int pOrigem)
        {
            Repositorio.Entidades.SolreZo.IntegracaoEvneRa.retornoWS retorno = new Repositorio.Entidades.SolreZo.IntegracaoEvneRa.retornoWS();
            using (integracaoevnera_motorista_cliente_fornecedorRepositorio repInt = new integracaoevnera_motorista_cliente_fornecedorRepositorio(pTransacao.getContext()))
            {
                // The row is re-read by id through a new repository on the shared context, and
                // that copy is the one updated. A null integracaoSel throws here, before any
                // change is made.
                Entidades.Repositorios.integracaoevnera_motorista_cliente_fornecedor integracao = repInt.Get(x => x.id == integracaoSel.id).FirstOrDefault();

                // Erro is checked before Sucesso. After a network failure or a non-400 HTTP error
                // Sucesso is never assigned, so this order routes those cases to the
                // transport-error branch.
                if (pRetornoWSEnvio.Erro)
                {
                    //  Deu erro ao transmitir os dados da Integração
                    retorno.erro = true;
                    retorno.mensagem = pRetornoWSEnvio.Mensagem;
                    integracao.situacao = (int)enuRastreioIntegracaoSituacao.ErroTransmissao;
                    integracao.mensagemretorno = retorno.mensagem;
                    integracao.jsonenvio = pRetornoWSEnvio.JsonEnvio;
                    integracao.jsonretorno = pRetornoWSEnvio.JsonRetorno;
                    // The attempt counter goes up in all three branches. It counts transmissions
                    // made, successful or not.
                    integracao.qtdtentativatransmissao = integracao.qtdtentativatransmissao + 1;
                    integracao.dtalt = DateTime.Now;
                }
                else if (pRetornoWSEnvio.Sucesso == false)
                {
                    //  Transmitiu, mas houve rejeicao dos dados pela EvneRa
                    retorno.erro = true;
                    retorno.mensagem = "Rejeitado pela EvneRa.";
                    // A rejection arrives from Transmitir only after a 400 response. In that case
                    // JsonRetorno holds the response body, which is read here with the error list
                    // of the matching type.
                    if (pOrigem == 1)
                    {
                        var obj = new JavaScriptSerializer().Deserialize<Repositorio.Entidades.SolreZo.IntegracaoEvneRa.Cadastro.JsonRetornoMotorista>(pRetornoWSEnvio.JsonRetorno);
                        if (obj.erros != null && obj.erros.Count > 0)
                        {
                            // Each error appends a new line to the fixed prefix. Example: errors
                            // (E1, "x") and (E2, "y") produce three lines: "Rejeitado pela
                            // EvneRa.", then "Lista Erros Adicionais: E1-x", then "Lista Erros
                            // Adicionais: E2-y".
                            obj.erros.ForEach(x => retorno.mensagem = retorno.mensagem + Environment.NewLine + "Lista Erros Adicionais: " + x.codigo + "-" + x.descricao);
                        }
                    }
                    else if (pOrigem == 2)
                    {
                        var obj = new JavaScriptSerializer().Deserialize<Repositorio.Entidades.SolreZo.IntegracaoEvneRa.Cadastro.JsonRetornoEmbarcador>(pRetornoWSEnvio.JsonRetorno);
                        if (obj.erros != null && obj.erros.Count > 0)
                        {
                            obj.erros.ForEach(x => retorno.mensagem = retorno.mensagem + Environment.NewLine + "Lista Erros Adicionais: " + x.codigo + "-" + x.descricao);
                        }


                    }
                    else if (pOrigem == 3)
                    {

                        var obj = new JavaScriptSerializer().Deserialize<Repositorio.Entidades.SolreZo.IntegracaoEvneRa.Cadastro.JsonRetornoTransportadora>(pRetornoWSEnvio.JsonRetorno);
                        if (obj.erros != null && obj.erros.Count > 0)
                        {
                            obj.erros.ForEach(x => retorno.mensagem = retorno.mensagem + Environment.NewLine + "Lista Erros Adicionais: " + x.codigo + "-" + x.descricao);
                        }
                    }

                    integracao.situacao = (int)enuRastreioIntegracaoSituacao.ErroTransmissao;
                    integracao.mensagemretorno = retorno.mensagem;
                    integracao.jsonenvio = pRetornoWSEnvio.JsonEnvio;
                    integracao.jsonretorno = pRetornoWSEnvio.JsonRetorno;
                    integracao.qtdtentativatransmissao = integracao.qtdtentativatransmissao + 1;
                    integracao.dtalt = DateTime.Now;
                }
                else
                {
                    retorno.erro = false;
                    retorno.mensagem = "Cadastro Enviada com Sucesso.";
                    integracao.situacao = (int)enuRastreioIntegracaoSituacao.Finalizado;
                    integracao.mensagemretorno = retorno.mensagem;
                    integracao.jsonenvio = pRetornoWSEnvio.JsonEnvio;
                    integracao.jsonretorno = pRetornoWSEnvio.JsonRetorno;
                    integracao.qtdtentativatransmissao = integracao.qtdtentativatransmissao + 1;
                    integracao.dtalt = DateTime.Now;
                }
                // Saves the whole entity through the shared context. Every row in a batch is saved
                // separately as the loop in the caller reaches it.
                repInt.Atualizar(integracao);
                repInt.SaveAll();
            }

            return retorno;
        }

        //   Gerar Dados no Json Objeto
        public Repositorio.Entidades.SolreZo.IntegracaoEvneRa.Cadastro.JsonEnvioMotorista GerarJsonEnvioMotorista(Repositorio.DAL.Contexto.Transacao pTransacao, long pIdIntegracao
            , List<Repositorio.Entidades.Funcoes.fnc_integracao_evnera_cadastros_pendente_envio> lstPendentesMotorista, string pAcao)
        {
            // Builds the motorist payload. For a positive pIdIntegracao it holds one entry built
            // from that id; otherwise it holds one entry per pending motorist row whose Acao
            // matches pAcao.
            Repositorio.Entidades.SolreZo.IntegracaoEvneRa.Cadastro.JsonEnvioMotorista retorno = new Repositorio.Entidades.SolreZo.IntegracaoEvneRa.Cadastro.JsonEnvioMotorista();
            Repositorio.Entidades.Funcoes.fnc_integracao_evnera_mot_cli_for_select integracaoEvneraMotCliForSelect = null;

            // The list is always created, so a built payload is never null. It is empty when
            // nothing matched, which the caller's Any() checks depend on.
            retorno.motoristas = new List<Entidades.SolreZo.IntegracaoEvneRa.Cadastro.TagMotorista>();
            int acao = pAcao == "POST" ? 1 : 2;
            using (var _fnc = new Repositorio.DAL.Funcoes.fnc_integracao_evnera_mot_cli_for_selectFuncao(pTransacao.getContext()))
            {
                // In single mode both the list and pAcao are ignored. The caller picks POST or PUT
                // only by which variable receives the result.
                if (pIdIntegracao > 0)
                {
                    // The database function returns the row's data with the registration JSON in
                    // JsonCadastro. PreencheTypeMotorista reads that field without a null check.
                    integracaoEvneraMotCliForSelect = _fnc.Executar(pIdIntegracao);

                    Entidades.SolreZo.IntegracaoEvneRa.Cadastro.TagMotorista tagMotorista = PreencheTypeMotorista(integracaoEvneraMotCliForSelect);

                    retorno.motoristas.Add(tagMotorista);

                }
                else if (lstPendentesMotorista != null)
                {
                    // Filters on both the link type and the action, so the same list can be passed
                    // to the POST call and the PUT call without an entry ending up in both
                    // payloads.
                    foreach (var pendete in lstPendentesMotorista.Where(m => m.Vinculo == (int)enumCadastroIntegracaoVinculo.Motorista && m.Acao == acao))
                    {
                        integracaoEvneraMotCliForSelect = _fnc.Executar(pendete.IdIntegracao);

                        Entidades.SolreZo.IntegracaoEvneRa.Cadastro.TagMotorista tagMotorista = PreencheTypeMotorista(integracaoEvneraMotCliForSelect);

                        retorno.motoristas.Add(tagMotorista);
                    }
                }
            }



            return retorno;
        }

        public Repositorio.Entidades.SolreZo.IntegracaoEvneRa.Cadastro.TagMotorista PreencheTypeMotorista(Repositorio.Entidades.Funcoes.fnc_integracao_evnera_mot_cli_for_select pIntegracaoEvneraMotCliForSelect)
        {
            // Turns a row's JsonCadastro (a JSON array) into a single motorist entry. The array is
            // deserialized with JavaScriptSerializer into TagMotorista objects, and their fields
            // are copied into one new object.
            Entidades.SolreZo.IntegracaoEvneRa.Cadastro.TagMotorista retorno = new Entidades.SolreZo.IntegracaoEvneRa.Cadastro.TagMotorista();
            //  Cadastro - Motorista
            var Mots = new JavaScriptSerializer().Deserialize<List<Entidades.SolreZo.IntegracaoEvneRa.Cadastro.TagMotorista>>(pIntegracaoEvneraMotCliForSelect.JsonCadastro);

            if (Mots != null)
            {
                // Every element overwrites the same fields, so the last element wins. Example: an
                // array with two motorists yields only the second one's CPF and name. An empty
                // array leaves both fields at their defaults.
                foreach (var item in Mots)
                {
                    // Empty strings become null, so the field is sent as JSON null rather than as
                    // "".
                    retorno.cpfMotorista = string.IsNullOrEmpty(item.cpfMotorista) ? null : item.cpfMotorista;
                    retorno.nomeMotorista = string.IsNullOrEmpty(item.nomeMotorista) ? null : item.nomeMotorista;
                }
            }

            return retorno;
        }

        //   Gerar Dados no Json Objeto
        public Repositorio.Entidades.SolreZo.IntegracaoEvneRa.Cadastro.JsonEnvioEmbarcador GerarJsonEnvioEmbarcador(Repositorio.DAL.Contexto.Transacao pTransacao, long pIdIntegracao
            , List<Repositorio.Entidades.Funcoes.fnc_integracao_evnera_cadastros_pendente_envio> lstPendentesEmbarcador, string pAcao)
        {
            // Shipper version of GerarJsonEnvioMotorista, with the same single-id and batch
            // branches. It always returns a non-null embarcadores list.
            Repositorio.Entidades.SolreZo.IntegracaoEvneRa.Cadastro.JsonEnvioEmbarcador retorno = new Repositorio.Entidades.SolreZo.IntegracaoEvneRa.Cadastro.JsonEnvioEmbarcador();
            Repositorio.Entidades.Funcoes.fnc_integracao_evnera_mot_cli_for_select integracaoEvneraMotCliForSelect = null;

            retorno.embarcadores = new List<Entidades.SolreZo.IntegracaoEvneRa.Cadastro.TagEmbarcador>();
            // Same mapping as elsewhere: "POST" is compared with Acao 1 and any other string with
            // Acao 2.
            int acao = pAcao == "POST" ? 1 : 2;
            using (var _fnc = new Repositorio.DAL.Funcoes.fnc_integracao_evnera_mot_cli_for_selectFuncao(pTransacao.getContext()))
            {
                if (pIdIntegracao > 0)
                {
                    integracaoEvneraMotCliForSelect = _fnc.Executar(pIdIntegracao);

                    Entidades.SolreZo.IntegracaoEvneRa.Cadastro.TagEmbarcador tagEmbarcador = PreencheTypeEmbarcador(integracaoEvneraMotCliForSelect);

                    retorno.embarcadores.Add(tagEmbarcador);

                }
                else if (lstPendentesEmbarcador != null)
                {
                    // Keeps only pending rows linked as shipper and carrying the requested action.
                    // Each one is built and added in list order.
                    foreach (var pendete in lstPendentesEmbarcador.Where(m => m.Vinculo == (int)enumCadastroIntegracaoVinculo.Embarcador && m.Acao == acao))
                    {
                        integracaoEvneraMotCliForSelect = _fnc.Executar(pendete.IdIntegracao);

                        Entidades.SolreZo.IntegracaoEvneRa.Cadastro.TagEmbarcador tagEmbarcador = PreencheTypeEmbarcador(integracaoEvneraMotCliForSelect);

                        retorno.embarcadores.Add(tagEmbarcador);

                    }
                }
            }

            return retorno;
        }

        public Repositorio.Entidades.SolreZo.IntegracaoEvneRa.Cadastro.TagEmbarcador PreencheTypeEmbarcador(Repositorio.Entidades.Funcoes.fnc_integracao_evnera_mot_cli_for_select pIntegracaoEvneraMotCliForSelect)
        {
            // Reads the shipper fields from JsonCadastro in the same way as PreencheTypeMotorista:
            // the array is deserialized and every element overwrites the target.
            Entidades.SolreZo.IntegracaoEvneRa.Cadastro.TagEmbarcador retorno = new Entidades.SolreZo.IntegracaoEvneRa.Cadastro.TagEmbarcador();
            //  Cadastro - Embarcador
            var Embs = new JavaScriptSerializer().Deserialize<List<Entidades.SolreZo.IntegracaoEvneRa.Cadastro.TagEmbarcador>>(pIntegracaoEvneraMotCliForSelect.JsonCadastro);

            if (Embs != null)
            {
                // With several elements in the array, all fourteen fields come from the last
                // element, even where that element leaves a field empty and an earlier one had a
                // value.
                foreach (var item in Embs)
                {
                    // Each field turns an empty string into null, so the JSON sent shows null
                    // instead of "".
                    retorno.nomeEmbarcador = string.IsNullOrEmpty(item.nomeEmbarcador) ? null : item.nomeEmbarcador;
                    retorno.cnpjEmbarcador = string.IsNullOrEmpty(item.cnpjEmbarcador) ? null : item.cnpjEmbarcador;
                    retorno.razaoSocialEmbarcador = string.IsNullOrEmpty(item.razaoSocialEmbarcador) ? null : item.razaoSocialEmbarcador;
                    retorno.ddiEmbarcador = string.IsNullOrEmpty(item.ddiEmbarcador) ? null : item.ddiEmbarcador;
                    retorno.dddEmbarcador = string.IsNullOrEmpty(item.dddEmbarcador) ? null : item.dddEmbarcador;
                    retorno.celularEmbarcador = string.IsNullOrEmpty(item.celularEmbarcador) ? null : item.celularEmbarcador;
                    retorno.estadoEmbarcador = string.IsNullOrEmpty(item.estadoEmbarcador) ? null : item.estadoEmbarcador;
                    retorno.cidadeEmbarcador = string.IsNullOrEmpty(item.cidadeEmbarcador) ? null : item.cidadeEmbarcador;
                    retorno.bairroEmbarcador = string.IsNullOrEmpty(item.bairroEmbarcador) ? null : item.bairroEmbarcador;
                    retorno.enderecoEmbarcador = string.IsNullOrEmpty(item.enderecoEmbarcador) ? null : item.enderecoEmbarcador;
                    retorno.numeroEmbarcador = string.IsNullOrEmpty(item.numeroEmbarcador) ? null : item.numeroEmbarcador;
                    retorno.complementoEmbarcador = string.IsNullOrEmpty(item.complementoEmbarcador) ? null : item.complementoEmbarcador;
                    retorno.cepEmbarcador = string.IsNullOrEmpty(item.cepEmbarcador) ? null : item.cepEmbarcador;
                    retorno.nomeFantasiaEmbarcador = string.IsNullOrEmpty(item.nomeFantasiaEmbarcador) ? null : item.nomeFantasiaEmbarcador;
                }
            }

            return retorno;
        }

        //   Gerar Dados no Json Objeto
        public Repositorio.Entidades.SolreZo.IntegracaoEvneRa.Cadastro.JsonEnvioTransportadora GerarJsonEnvioTransportadora(Repositorio.DAL.Contexto.Transacao pTransacao, long pIdIntegracao
            , List<Repositorio.Entidades.Funcoes.fnc_integracao_evnera_cadastros_pendente_envio> lstPendentesTransportadora, string pAcao)
        {
            // Carrier version of GerarJsonEnvioMotorista. It filters pending rows by the
            // Transportadora link and by the Acao derived from pAcao.
            Repositorio.Entidades.SolreZo.IntegracaoEvneRa.Cadastro.JsonEnvioTransportadora retorno = new Repositorio.Entidades.SolreZo.IntegracaoEvneRa.Cadastro.JsonEnvioTransportadora();
            Repositorio.Entidades.Funcoes.fnc_integracao_evnera_mot_cli_for_select integracaoEvneraMotCliForSelect = null;

            retorno.transportadoras = new List<Entidades.SolreZo.IntegracaoEvneRa.Cadastro.TagTransportadora>();
            int acao = pAcao == "POST" ? 1 : 2;
            using (var _fnc = new Repositorio.DAL.Funcoes.fnc_integracao_evnera_mot_cli_for_selectFuncao(pTransacao.getContext()))
            {
                if (pIdIntegracao > 0)
                {
                    integracaoEvneraMotCliForSelect = _fnc.Executar(pIdIntegracao);

                    Entidades.SolreZo.IntegracaoEvneRa.Cadastro.TagTransportadora tagTransportadora = PreencheTypeTransportadora(integracaoEvneraMotCliForSelect);

                    retorno.transportadoras.Add(tagTransportadora);

                }
                else if (lstPendentesTransportadora != null)
                {
                    // Each matching pending row adds one carrier entry, in the order
                    // fnc_integracao_evnera_cadastros_pendente_envio returned the rows.
                    foreach (var pendete in lstPendentesTransportadora.Where(m => m.Vinculo == (int)enumCadastroIntegracaoVinculo.Transportadora && m.Acao == acao))
                    {
                        integracaoEvneraMotCliForSelect = _fnc.Executar(pendete.IdIntegracao);

                        Entidades.SolreZo.IntegracaoEvneRa.Cadastro.TagTransportadora tagTransportadora = PreencheTypeTransportadora(integracaoEvneraMotCliForSelect);

                        retorno.transportadoras.Add(tagTransportadora);

                    }
                }
            }

            return retorno;
        }

        public Repositorio.Entidades.SolreZo.IntegracaoEvneRa.Cadastro.TagTransportadora PreencheTypeTransportadora(Repositorio.Entidades.Funcoes.fnc_integracao_evnera_mot_cli_for_select pIntegracaoEvneraMotCliForSelect)
        {
            // Takes CNPJ and company name from the JsonCadastro array. If the array holds more
            // than one element, the last one supplies both values.
            Entidades.SolreZo.IntegracaoEvneRa.Cadastro.TagTransportadora retorno = new Entidades.SolreZo.IntegracaoEvneRa.Cadastro.TagTransportadora();
            //  Cadastro - Transportadora
            var Tras = new JavaScriptSerializer().Deserialize<List<Entidades.SolreZo.IntegracaoEvneRa.Cadastro.TagTransportadora>>(pIntegracaoEvneraMotCliForSelect.JsonCadastro);

            if (Tras != null)
            {
                foreach (var item in Tras)
                {
                    retorno.cnpjTransportadora = string.IsNullOrEmpty(item.cnpjTransportadora) ? null : item.cnpjTransportadora;
                    retorno.razaoSocialTransportadora = string.IsNullOrEmpty(item.razaoSocialTransportadora) ? null : item.razaoSocialTransportadora;
                }
            }

            return retorno;
        }

        /// <summary>
        /// Sends one pickup. It loads configuration, the integracaoevnera_coleta row and the pickup
        /// data from fnc_integracao_evnera_coleta_select, validates them, builds the payload, POSTs
        /// it to cURLApiColeta and records the outcome on the row. An id of 0 is rejected, since
        /// there is no batch mode here.
        /// </summary>
        public Repositorio.Entidades.SolreZo.IntegracaoEvneRa.retornoWS EnviarDadosColeta(long pIdIntegracaoColeta)
        {
            Repositorio.Entidades.SolreZo.IntegracaoEvneRa.retornoWS retorno = new Repositorio.Entidades.SolreZo.IntegracaoEvneRa.retornoWS();
            try
            {
                using (Repositorio.DAL.Contexto.Transacao _transacao = new Repositorio.DAL.Contexto.Transacao())
                {
                    _transacao.SetProcedureLog(this.log.GravaLog);
                    Entidades.Repositorios.integracaoevnera_coleta integracaoColeta = null;
                    Entidades.Funcoes.fnc_integracao_evnera_coleta_select retornoFncColetaSelect = null;

                    try
                    {

                        // Loaded inside the same try as the reads, so a configuration failure and
                        // a read failure lead to the same error result.
                        this.CarregarConfigucao(_transacao);

                        using (integracaoevnera_coletaRepositorio repInt = new integracaoevnera_coletaRepositorio(_transacao.getContext()))
                        {
                            // May be null here. Missing-row handling is left to the validation
                            // block below so that its message can name the id.
                            integracaoColeta = repInt.Get(x => x.id == pIdIntegracaoColeta).FirstOrDefault();
                        }

                        using (Repositorio.DAL.Funcoes.fnc_integracao_evnera_coleta_selectFuncao fnc = new Repositorio.DAL.Funcoes.fnc_integracao_evnera_coleta_selectFuncao(_transacao.getContext()))
                        {
                            // Reads the pickup data for this id. The result carries its own
                            // Erro/Mensagem pair, which is checked below before the payload is
                            // built.
                            retornoFncColetaSelect = fnc.Executar(pIdIntegracaoColeta);
                        }
                    }
                    catch (Exception exc3)
                    {
                        this.log.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarDadosEnvioCadastro", exc3, true, this.EventoWindowsLog, this.EventoWindowsFonte);
                        string mensErr = exc3.Message == null ? "" : exc3.Message.ToString();
                        string imEr = exc3.InnerException == null ? "" : exc3.InnerException.ToString();
                        string trEr = exc3.StackTrace == null ? "" : exc3.StackTrace.ToString();

                        retorno.erro = true;
                        retorno.mensagem = string.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n StackTrace: {3}", mensErr, imEr, trEr, !string.IsNullOrEmpty(cURLApiMotorista) ? cURLApiMotorista : (!string.IsNullOrEmpty(cURLApiEmbarcador) ? cURLApiEmbarcador : (!string.IsNullOrEmpty(cURLApiTransportadora) ? cURLApiTransportadora : null)));
                        return retorno;
                    }

                    try
                    {
                        //  1, 'Gerando', 2, 'Enviada', 3, 'Erro Transmissão'
                        if (pIdIntegracaoColeta == 0)
                        {
                            // The checks run in a fixed order, and the first one that fails
                            // decides the message: id 0, integration disabled, empty pickup URL,
                            // row not found, row already Finalizado, no function result,
                            // function-reported error.
                            throw new Exception("ID da tabela de integração não informado.");
                        }

                        if (!bHabilitaIntegracao)
                        {
                            throw new Exception("Parâmetro de Integração EvneRa está desabilitado nas configurações do serviço CyneLor.");
                        }

                        if (string.IsNullOrEmpty(cURLApiColeta))
                        {
                            throw new Exception("URL de integração com EvneRa não está preenchido nas configurações do serviço CyneLor.");
                        }

                        if (integracaoColeta == null)
                        {
                            throw new Exception(string.Format("Integração não localizada com o ID {0}.", pIdIntegracaoColeta));
                        }

                        if (integracaoColeta.situacao == (int)enuRastreioIntegracaoSituacao.Finalizado)
                        {
                            // Stops a row already marked Finalizado from being sent again. Rows in
                            // any other state, including ErroTransmissao, may be retried.
                            throw new Exception(string.Format("Integração ID {0} já está com status de Enviada.", pIdIntegracaoColeta));
                        }

                        if (retornoFncColetaSelect == null)
                        {
                            throw new Exception("Ocorreu um erro ao montar os dados da coleta.");
                        }

                        if (retornoFncColetaSelect.Erro)
                        {
                            // Passes the database function's own message on inside the exception
                            // text, so it reaches the caller's retornoWS.mensagem.
                            throw new Exception("Erro na geração dos dados da coleta: " + retornoFncColetaSelect.Mensagem + ".");
                        }
                    }
                    catch (Exception exc3)
                    {
                        this.log.GravarLog(enuTipoLog.Error, this.ToString() + ".EnviarDadosColeta", exc3, true, this.EventoWindowsLog, this.EventoWindowsFonte);
                        string mensErr = exc3.Message == null ? "" : exc3.Message.ToString();
                        string imEr = exc3.InnerException == null ? "" : exc3.InnerException.ToString();
                        string trEr = exc3.StackTrace == null ? "" : exc3.StackTrace.ToString();
                        // Only this error path replaces a null pickup URL with an empty string.
                        // The later blocks pass cURLApiColeta to string.Format as it is.
                        string url = cURLApiColeta == null ? "" : cURLApiColeta;

                        retorno.erro = true;
                        retorno.mensagem = string.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n StackTrace: {3}", mensErr, imEr, trEr, url);
                        return retorno;
                    }

                    Repositorio.Entidades.SolreZo.IntegracaoEvneRa.Coleta.JsonEnvioColeta jsonEnvioColeta = null;
                    try
                    {
                        // Can throw when a decimal column the builder reads with .Value is null.
                        // Such a failure is reported here, before any HTTP call is made.
                        jsonEnvioColeta = GerarJsonEnvioColeta(retornoFncColetaSelect);
                    }
                    catch (Exception exc3)
                    {
                        this.log.GravarLog(enuTipoLog.Error, this.ToString() + ".EnviarDadosColeta", exc3, true, this.EventoWindowsLog, this.EventoWindowsFonte);
                        string mensErr = exc3.Message == null ? "" : exc3.Message.ToString();
                        string imEr = exc3.InnerException == null ? "" : exc3.InnerException.ToString();
                        string trEr = exc3.StackTrace == null ? "" : exc3.StackTrace.ToString();

                        retorno.erro = true;
                        retorno.mensagem = string.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n StackTrace: {3}", mensErr, imEr, trEr, cURLApiColeta);
                        return retorno;
                    }


                    Repositorio.Entidades.SolreZo.IntegracaoEvneRa.RetornoWSTransmissao retornoWSEnvioColeta = null;
                    try
                    {
                        // Always a POST. The pickup flow never uses PUT.
                        retornoWSEnvioColeta = this.Transmitir(jsonEnvioColeta, cURLApiColeta);
                    }
                    catch (Exception exc3)
                    {
                        this.log.GravarLog(enuTipoLog.Error, this.ToString() + ".EnviarDadosColeta", exc3, true, this.EventoWindowsLog, this.EventoWindowsFonte);
                        string mensErr = exc3.Message == null ? "" : exc3.Message.ToString();
                        string imEr = exc3.InnerException == null ? "" : exc3.InnerException.ToString();
                        string trEr = exc3.StackTrace == null ? "" : exc3.StackTrace.ToString();

                        retorno.erro = true;
                        retorno.mensagem = string.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n StackTrace: {3}", mensErr, imEr, trEr, cURLApiColeta);
                        return retorno;
                    }

                    try
                    {
                        // Resolves to the integracaoevnera_coleta overload of ProcessarRetornoWS,
                        // which updates the row and returns the result that becomes this method's
                        // return value.
                        retorno = ProcessarRetornoWS(_transacao, integracaoColeta, retornoWSEnvioColeta);

                    }
                    catch (Exception exc3)
                    {
                        this.log.GravarLog(enuTipoLog.Error, this.ToString() + ".EnviarDadosColeta", exc3, true, this.EventoWindowsLog, this.EventoWindowsFonte);
                        string mensErr = exc3.Message == null ? "" : exc3.Message.ToString();
                        string imEr = exc3.InnerException == null ? "" : exc3.InnerException.ToString();
                        string trEr = exc3.StackTrace == null ? "" : exc3.StackTrace.ToString();

                        retorno.erro = true;
                        retorno.mensagem = string.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n StackTrace: {3}", mensErr, imEr, trEr, cURLApiColeta);
                    }
                }
            }
            catch (Exception exc3)
            {
                // Reached for failures outside the staged blocks, such as creating the transaction
                // or wiring the log. It reports the full exception text.
                this.log.GravarLog(enuTipoLog.Error, this.ToString() + ".EnviarDadosColeta", exc3, true, this.EventoWindowsLog, this.EventoWindowsFonte);
                string mensErr = exc3.Message == null ? "" : exc3.Message.ToString();
                string imEr = exc3.InnerException == null ? "" : exc3.InnerException.ToString();
                string trEr = exc3.StackTrace == null ? "" : exc3.StackTrace.ToString();

                retorno.erro = true;
                retorno.mensagem = string.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n StackTrace: {3}", mensErr, imEr, trEr, cURLApiColeta);
            }
            return retorno;
        }

        //   Grava Retorno do WS
        private Repositorio.Entidades.SolreZo.IntegracaoEvneRa.retornoWS ProcessarRetornoWS(Repositorio.DAL.Contexto.Transacao pTransacao, Repositorio.Entidades.Repositorios.integracaoevnera_coleta pIntegracaoEvneRaColeta, Repositorio.Entidades.SolreZo.IntegracaoEvneRa.RetornoWSTransmissao pRetornoWSEnvioColeta)
        {
            // Marks the pickup row with the outcome. The branches are the same as in TrataErro,
            // but there is no attempt counter, and the update is limited to the columns listed at
            // the end.
            Repositorio.Entidades.SolreZo.IntegracaoEvneRa.retornoWS retorno = new Repositorio.Entidades.SolreZo.IntegracaoEvneRa.retornoWS();
            using (integracaoevnera_coletaRepositorio repInt = new integracaoevnera_coletaRepositorio(pTransacao.getContext()))
            {
                // Re-reads the row by id on the shared context. pIntegracaoEvneRaColeta only
                // supplies the id.
                Entidades.Repositorios.integracaoevnera_coleta integracao = repInt.Get(x => x.id == pIntegracaoEvneRaColeta.id).FirstOrDefault();

                // Erro (transport failure or a non-400 HTTP error) takes priority. Otherwise
                // Sucesso false means a 400 response whose body holds the rejection details.
                if (pRetornoWSEnvioColeta.Erro)
                {
                    //  Deu erro ao transmitir os dados da Integração
                    retorno.erro = true;
                    retorno.mensagem = pRetornoWSEnvioColeta.Mensagem;
                    integracao.situacao = (int)enuRastreioIntegracaoSituacao.ErroTransmissao;
                    integracao.mensagemretorno = retorno.mensagem;
                    integracao.jsonenvio = pRetornoWSEnvioColeta.JsonEnvio;
                    integracao.jsonretorno = pRetornoWSEnvioColeta.JsonRetorno;
                    integracao.dtalt = DateTime.Now;
                }
                else if (pRetornoWSEnvioColeta.Sucesso == false)
                {
                    //  Transmitiu, mas houve rejeicao dos dados pela EvneRa
                    var obj = new JavaScriptSerializer().Deserialize<Repositorio.Entidades.SolreZo.IntegracaoEvneRa.Coleta.JsonRetornoEnvioColeta>(pRetornoWSEnvioColeta.JsonRetorno);
                    // The rejection body is read as the pickup response type. Its errors are
                    // appended one line each after "Rejeitado pela EvneRa.".
                    retorno.erro = true;
                    retorno.mensagem = "Rejeitado pela EvneRa.";
                    if (obj.erros != null && obj.erros.Count > 0)
                    {
                        obj.erros.ForEach(x => retorno.mensagem = retorno.mensagem + Environment.NewLine + "Lista Erros Adicionais: " + x.codigo + "-" + x.descricao);
                    }
                    integracao.situacao = (int)enuRastreioIntegracaoSituacao.ErroTransmissao;
                    integracao.mensagemretorno = retorno.mensagem;
                    integracao.jsonenvio = pRetornoWSEnvioColeta.JsonEnvio;
                    integracao.jsonretorno = pRetornoWSEnvioColeta.JsonRetorno;
                    integracao.dtalt = DateTime.Now;
                }
                else
                {
                    retorno.erro = false;
                    retorno.mensagem = "Coleta Enviada com Sucesso.";
                    integracao.situacao = (int)enuRastreioIntegracaoSituacao.Finalizado;
                    integracao.mensagemretorno = retorno.mensagem;
                    integracao.jsonenvio = pRetornoWSEnvioColeta.JsonEnvio;
                    integracao.jsonretorno = pRetornoWSEnvioColeta.JsonRetorno;
                    integracao.dtalt = DateTime.Now;
                }
                // Only these five columns are named for the update, and qtdtentativatransmissao is
                // not among them, so a pickup row's attempt count stays the same.
                repInt.Atualizar(integracao, new string[] { "situacao", "mensagemretorno", "jsonenvio", "jsonretorno", "dtalt" });
                repInt.SaveAll();
            }

            return retorno;
        }

        //   Gerar Dados no Json Objeto
        public Repositorio.Entidades.SolreZo.IntegracaoEvneRa.Coleta.JsonEnvioColeta GerarJsonEnvioColeta(Repositorio.Entidades.Funcoes.fnc_integracao_evnera_coleta_select pRetornoFncIntegracaoEvneRaColetaSelect)
        {
            // Maps the pickup function's result one field to one field onto ColetaJson. Strings
            // turn empty into null, dates and times are split into two strings, and decimals are
            // formatted with a comma. A null argument returns a payload whose coleta is null.
            Repositorio.Entidades.SolreZo.IntegracaoEvneRa.Coleta.JsonEnvioColeta retorno = new Entidades.SolreZo.IntegracaoEvneRa.Coleta.JsonEnvioColeta();

            if (pRetornoFncIntegracaoEvneRaColetaSelect != null)
            {
                retorno.coleta = new Repositorio.Entidades.SolreZo.IntegracaoEvneRa.Coleta.ColetaJson();

                retorno.coleta.chaveDocumentos = string.IsNullOrEmpty(pRetornoFncIntegracaoEvneRaColetaSelect.ChaveDocumento) ? null : pRetornoFncIntegracaoEvneRaColetaSelect.ChaveDocumento;
                retorno.coleta.cnpjRemetente = string.IsNullOrEmpty(pRetornoFncIntegracaoEvneRaColetaSelect.CnpjRemetente) ? null : pRetornoFncIntegracaoEvneRaColetaSelect.CnpjRemetente;
                retorno.coleta.cnpjTransportadora = string.IsNullOrEmpty(pRetornoFncIntegracaoEvneRaColetaSelect.CnpjTransportadora) ? null : pRetornoFncIntegracaoEvneRaColetaSelect.CnpjTransportadora;
                retorno.coleta.cpfMotorista = string.IsNullOrEmpty(pRetornoFncIntegracaoEvneRaColetaSelect.CpfMotorista) ? null : pRetornoFncIntegracaoEvneRaColetaSelect.CpfMotorista;
                // Numeric columns are sent as their ToString text. For a nullable column without a
                // value, Nullable's ToString gives an empty string.
                retorno.coleta.numeroPedidoColeta = pRetornoFncIntegracaoEvneRaColetaSelect.NumeroPedidoColeta.ToString();
                retorno.coleta.seriePedidoColeta = pRetornoFncIntegracaoEvneRaColetaSelect.SeriePedidoColeta.ToString();
                // The same DataHoraColeta value is formatted twice: "yyyy-MM-dd" for the date and
                // 24-hour "HH:mm" for the time. Example: a pickup at 14:05 sends horaColeta
                // "14:05". A null value sends null for both.
                retorno.coleta.dataColeta = pRetornoFncIntegracaoEvneRaColetaSelect.DataHoraColeta == null ? null : (Convert.ToDateTime(pRetornoFncIntegracaoEvneRaColetaSelect.DataHoraColeta)).ToString("yyyy-MM-dd");
                retorno.coleta.horaColeta = pRetornoFncIntegracaoEvneRaColetaSelect.DataHoraColeta == null ? null : (Convert.ToDateTime(pRetornoFncIntegracaoEvneRaColetaSelect.DataHoraColeta)).ToString("HH:mm");
                retorno.coleta.horaInicialClienteColetar = string.IsNullOrEmpty(pRetornoFncIntegracaoEvneRaColetaSelect.HoraInicialClienteColetar) ? null : pRetornoFncIntegracaoEvneRaColetaSelect.HoraInicialClienteColetar;
                retorno.coleta.horaFinalClienteColetar = string.IsNullOrEmpty(pRetornoFncIntegracaoEvneRaColetaSelect.HoraFinalClienteColetar) ? null : pRetornoFncIntegracaoEvneRaColetaSelect.HoraFinalClienteColetar;
                retorno.coleta.especieMercadoria = string.IsNullOrEmpty(pRetornoFncIntegracaoEvneRaColetaSelect.EspecieMercadoria) ? null : pRetornoFncIntegracaoEvneRaColetaSelect.EspecieMercadoria;
                retorno.coleta.quantidade = pRetornoFncIntegracaoEvneRaColetaSelect.Quantidade.ToString();
                retorno.coleta.razaoDestinatario = string.IsNullOrEmpty(pRetornoFncIntegracaoEvneRaColetaSelect.RazaoDestinatario) ? null : pRetornoFncIntegracaoEvneRaColetaSelect.RazaoDestinatario;
                retorno.coleta.endercoDestinatario = string.IsNullOrEmpty(pRetornoFncIntegracaoEvneRaColetaSelect.EndercoDestinatario) ? null : pRetornoFncIntegracaoEvneRaColetaSelect.EndercoDestinatario;
                retorno.coleta.numeroDestinatario = string.IsNullOrEmpty(pRetornoFncIntegracaoEvneRaColetaSelect.NumeroDestinatario) ? null : pRetornoFncIntegracaoEvneRaColetaSelect.NumeroDestinatario;
                retorno.coleta.complementoDestinatario = string.IsNullOrEmpty(pRetornoFncIntegracaoEvneRaColetaSelect.ComplementoDestinatario) ? null : pRetornoFncIntegracaoEvneRaColetaSelect.ComplementoDestinatario;
                retorno.coleta.cidadeDestinatario = string.IsNullOrEmpty(pRetornoFncIntegracaoEvneRaColetaSelect.CidadeDestinatario) ? null : pRetornoFncIntegracaoEvneRaColetaSelect.CidadeDestinatario;
                retorno.coleta.ufDestinatario = string.IsNullOrEmpty(pRetornoFncIntegracaoEvneRaColetaSelect.UfDestinatario) ? null : pRetornoFncIntegracaoEvneRaColetaSelect.UfDestinatario;
                retorno.coleta.bairroDestinatario = string.IsNullOrEmpty(pRetornoFncIntegracaoEvneRaColetaSelect.BairroDestinatario) ? null : pRetornoFncIntegracaoEvneRaColetaSelect.BairroDestinatario;
                retorno.coleta.trajeto = string.IsNullOrEmpty(pRetornoFncIntegracaoEvneRaColetaSelect.Trajeto) ? null : pRetornoFncIntegracaoEvneRaColetaSelect.Trajeto;
                // The expected delivery date and time are split in the same way as the pickup date
                // and time, with null giving null for both.
                retorno.coleta.dataEntregaPrevista = pRetornoFncIntegracaoEvneRaColetaSelect.DataHoraEntregaPrevista == null ? null : (Convert.ToDateTime(pRetornoFncIntegracaoEvneRaColetaSelect.DataHoraEntregaPrevista)).ToString("yyyy-MM-dd");
                retorno.coleta.horaEntregaPrevista = pRetornoFncIntegracaoEvneRaColetaSelect.DataHoraEntregaPrevista == null ? null : (Convert.ToDateTime(pRetornoFncIntegracaoEvneRaColetaSelect.DataHoraEntregaPrevista)).ToString("HH:mm");
                retorno.coleta.naturezaMercadoria = string.IsNullOrEmpty(pRetornoFncIntegracaoEvneRaColetaSelect.NaturezaMercadoria) ? null : pRetornoFncIntegracaoEvneRaColetaSelect.NaturezaMercadoria;
                // "N3" with InvariantCulture groups thousands with "," and puts "." before the
                // three decimals. Replacing "." with "," then gives the text sent. Example: 1234.5
                // becomes "1,234.500" and then "1,234,500". A null value makes .Value throw
                // InvalidOperationException.
                retorno.coleta.metragemCubica = pRetornoFncIntegracaoEvneRaColetaSelect.MetragemCubica.Value.ToString("N3", System.Globalization.CultureInfo.InvariantCulture).Replace(".", ",");
                retorno.coleta.peso = pRetornoFncIntegracaoEvneRaColetaSelect.Peso.Value.ToString("N3", System.Globalization.CultureInfo.InvariantCulture).Replace(".", ",");
                retorno.coleta.pesoLiquido = pRetornoFncIntegracaoEvneRaColetaSelect.PesoLiquido.Value.ToString("N3", System.Globalization.CultureInfo.InvariantCulture).Replace(".", ",");
                retorno.coleta.pesoCubado = pRetornoFncIntegracaoEvneRaColetaSelect.PesoCubado.Value.ToString("N3", System.Globalization.CultureInfo.InvariantCulture).Replace(".", ",");
                // Same conversion with two decimals. Example: 80000 becomes "80,000.00" and then
                // "80,000,00".
                retorno.coleta.valorMercadoria = pRetornoFncIntegracaoEvneRaColetaSelect.ValorMercadoria.Value.ToString("N2", System.Globalization.CultureInfo.InvariantCulture).Replace(".", ",");
                retorno.coleta.qtdPallets = pRetornoFncIntegracaoEvneRaColetaSelect.QtdPallets.ToString();
                retorno.coleta.qtdAjudantes = pRetornoFncIntegracaoEvneRaColetaSelect.QtdAjudantes.ToString();
                retorno.coleta.nomeEmbarcador = string.IsNullOrEmpty(pRetornoFncIntegracaoEvneRaColetaSelect.NomeEmbarcador) ? null : pRetornoFncIntegracaoEvneRaColetaSelect.NomeEmbarcador;
                retorno.coleta.veiculoColeta = string.IsNullOrEmpty(pRetornoFncIntegracaoEvneRaColetaSelect.VeiculoColeta) ? null : pRetornoFncIntegracaoEvneRaColetaSelect.VeiculoColeta;
                retorno.coleta.codigoEmbarcador = string.IsNullOrEmpty(pRetornoFncIntegracaoEvneRaColetaSelect.CodigoEmbarcador) ? null : pRetornoFncIntegracaoEvneRaColetaSelect.CodigoEmbarcador;
            }

            return retorno;
        }

        /// <summary>
        /// Builds a fixed pickup payload from literal values only, with no database or
        /// configuration access. Its weight and value strings use the same comma layout the N3/N2
        /// conversion in GerarJsonEnvioColeta produces.
        /// </summary>
        public Repositorio.Entidades.SolreZo.IntegracaoEvneRa.Coleta.JsonEnvioColeta GerarJsonEnvioColetaTeste()
        {
            Repositorio.Entidades.SolreZo.IntegracaoEvneRa.Coleta.JsonEnvioColeta retorno = new Entidades.SolreZo.IntegracaoEvneRa.Coleta.JsonEnvioColeta();
            retorno.coleta = new Repositorio.Entidades.SolreZo.IntegracaoEvneRa.Coleta.ColetaJson();

            retorno.coleta.chaveDocumentos = "1-1-1-1-1-1-19590";
            retorno.coleta.cnpjRemetente = "00.000.000/0001-00";
            retorno.coleta.cnpjTransportadora = "11.111.111/0001-11";
            retorno.coleta.cpfMotorista = "000.000.000-00";
            retorno.coleta.numeroPedidoColeta = "19590";
            retorno.coleta.seriePedidoColeta = "1";
            retorno.coleta.dataColeta = "2021-07-07";
            retorno.coleta.horaColeta = "14:00";
            retorno.coleta.horaInicialClienteColetar = null;
            retorno.coleta.horaFinalClienteColetar = null;
            retorno.coleta.especieMercadoria = "VOLS";
            retorno.coleta.quantidade = "50";
            retorno.coleta.razaoDestinatario = "EMPRESA DESTINO LTDA";
            retorno.coleta.endercoDestinatario = "RUA EXEMPLO";
            retorno.coleta.numeroDestinatario = "100";
            retorno.coleta.complementoDestinatario = "SALA 1";
            retorno.coleta.cidadeDestinatario = "CIDADE EXEMPLO";
            retorno.coleta.ufDestinatario = "RS";
            retorno.coleta.bairroDestinatario = "CENTRO";
            retorno.coleta.trajeto = "BOX 07 SEX";
            retorno.coleta.dataEntregaPrevista = "2021-07-07";
            retorno.coleta.horaEntregaPrevista = "13:00";
            retorno.coleta.naturezaMercadoria = "DIVERSOS";
            retorno.coleta.metragemCubica = "0,000";
            retorno.coleta.peso = "5,000,000";
            retorno.coleta.pesoLiquido = "0,000";
            retorno.coleta.pesoCubado = "0,000";
            retorno.coleta.valorMercadoria = "80,000,00";
            retorno.coleta.qtdPallets = "0";
            retorno.coleta.qtdAjudantes = "0";
            retorno.coleta.nomeEmbarcador = "EMPRESA EMBARCADORA LTDA";
            retorno.coleta.veiculoColeta = "AAA0000";
            retorno.coleta.codigoEmbarcador = "00.000.000/0001-00";
            return retorno;
        }

        /// <summary>
        /// Synchronous wrapper used by every flow. It starts TransmitirWSEnvio and returns its
        /// RetornoWSTransmissao. pOperacao picks the HTTP method: "POST" (any case) posts, and
        /// anything else puts.
        /// </summary>
        public Repositorio.Entidades.SolreZo.IntegracaoEvneRa.RetornoWSTransmissao Transmitir(Object pJsonEnvio, string pUrlWS, string pOperacao = "POST")
        {
            var task = this.TransmitirWSEnvio(pJsonEnvio, pUrlWS, pOperacao);
            // Blocks the calling thread by polling IsCompleted until the task finishes. Result is
            // read only after that.
            while (!task.IsCompleted)
            { }
            return task.Result;
        }

        /// <summary>
        /// Serializes the payload, sends it, and sorts the response into three states. A 2xx
        /// response sets Sucesso true. A 400 sets Erro false and Sucesso false and keeps the body.
        /// Any other failure, response or exception, sets Erro true with a message. JsonEnvio is
        /// filled before sending, so it is also kept on failures.
        /// </summary>
        private async Task<Repositorio.Entidades.SolreZo.IntegracaoEvneRa.RetornoWSTransmissao> TransmitirWSEnvio(Object pJsonEnvio, string pUrlWS, string pOperacao = "POST")
        {
            Repositorio.Entidades.SolreZo.IntegracaoEvneRa.RetornoWSTransmissao _retornoWSEnvioColeta = new Repositorio.Entidades.SolreZo.IntegracaoEvneRa.RetornoWSTransmissao();
            // Starts as false. Only the non-success and exception paths below set it to true.
            _retornoWSEnvioColeta.Erro = false;
            try
            {
                string cUrl = pUrlWS;
                using (HttpClient client = new HttpClient())
                {
                    // 300000 ms is a five-minute limit for the whole request.
                    client.Timeout = TimeSpan.FromMilliseconds(300000);
                    // ServicePointManager.SecurityProtocol is process-wide. Setting it here
                    // affects every later .NET Framework connection in the process, not only this
                    // client.
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                    HttpResponseMessage response = null;
                    // JavaScriptSerializer turns the payload into UTF-8 JSON with content type
                    // application/json. Properties left null are written as JSON null.
                    using (HttpContent content = new StringContent(new JavaScriptSerializer().Serialize(pJsonEnvio), System.Text.Encoding.UTF8, "application/json"))
                    {
                        // Reads the body back from the content object, so the exact JSON sent can
                        // be stored on the integration row whatever the outcome.
                        _retornoWSEnvioColeta.JsonEnvio = await content.ReadAsStringAsync();
                        // ToUpper makes the check case-insensitive, for example "post" still
                        // posts. Any other value, including an empty string, results in a PUT.
                        if (pOperacao.ToUpper() == "POST")
                            response = await client.PostAsync(cUrl, content);
                        else
                            response = await client.PutAsync(cUrl, content);

                        // For non-2xx responses the message records the status code, the reason
                        // phrase and the request description.
                        if (!response.IsSuccessStatusCode)
                        {
                            _retornoWSEnvioColeta.Erro = true;
                            _retornoWSEnvioColeta.Mensagem = string.Format("Não foi possível consumir o Web Service {0} - status code: {1}, ReasonPhrase: {2}, RequestMessage: {3}.", "Evnera", response.StatusCode, response.ReasonPhrase, response.RequestMessage);
                            if (response.StatusCode == HttpStatusCode.BadRequest)
                            {
                                _retornoWSEnvioColeta.Erro = false;
                                _retornoWSEnvioColeta.Sucesso = false;
                                _retornoWSEnvioColeta.JsonRetorno = await response.Content.ReadAsStringAsync();
                            }
                        }
                        else
                        {
                            // A 2xx response counts as success whatever its body says. The body is
                            // stored but not parsed.
                            _retornoWSEnvioColeta.Erro = false;
                            _retornoWSEnvioColeta.Sucesso = true;
                            _retornoWSEnvioColeta.JsonRetorno = await response.Content.ReadAsStringAsync();
                        }
                    }
                }
            }
            catch (WebException exc)
            {
                // Any WebException marks a transport error with an empty response body. Connection
                // failures and timeouts get fixed messages, and all other statuses use the
                // exception's own message.
                _retornoWSEnvioColeta.Erro = true;
                _retornoWSEnvioColeta.JsonRetorno = "";
                switch (exc.Status)
                {
                    case WebExceptionStatus.ConnectFailure:
                        this.log.GravarLog(enuTipoLog.Error, this.ToString() + ".TransmitirWSEnvio", exc.Message, "Falha na conexao com o EvneRa Envio Coleta.");
                        _retornoWSEnvioColeta.Mensagem = "Falha na conexao com o EvneRa Envio Coleta.";
                        break;
                    case WebExceptionStatus.Timeout:
                        this.log.GravarLog(enuTipoLog.Error, this.ToString() + ".TransmitirWSEnvio", exc.Message, "Sistema EvneRa Envio Coleta nao pode realizar a pesquisa.");
                        _retornoWSEnvioColeta.Mensagem = "Sistema EvneRa Envio Coleta nao pode realizar a pesquisa.";
                        break;
                    default:
                        this.log.GravarLog(enuTipoLog.Error, this.ToString() + ".TransmitirWSEnvio", exc, true, this.EventoWindowsLog, this.EventoWindowsFonte);
                        _retornoWSEnvioColeta.Mensagem = exc.Message;
                        break;
                }
            }
            catch (Exception exc)
            {
                // Any other exception, such as an invalid URL or a cancelled request, is also
                // turned into Erro true instead of being rethrown. Transmitir therefore returns a
                // result rather than throwing.
                this.log.GravarLog(enuTipoLog.Error, this.ToString() + ".TransmitirWSEnvio", exc, true, this.EventoWindowsLog, this.EventoWindowsFonte);

                _retornoWSEnvioColeta.Erro = true;
                _retornoWSEnvioColeta.Mensagem = exc.Message;
                _retornoWSEnvioColeta.JsonRetorno = "";
            }
            return _retornoWSEnvioColeta;
        }

        #region =====  Programação de Embarque  ================
        /// <summary>
        /// Sends one shipment schedule for an int id. It follows the same stages as
        /// EnviarDadosColeta, but the URL is formatted with the pickup document key first, and the
        /// result of ProcessarRetornoWS is returned straight from inside the transaction.
        /// </summary>
        public Repositorio.Entidades.SolreZo.IntegracaoEvneRa.retornoWS ProcessarEnvio(int pIdIntegracaoProgramacaoEmbarque)
        {
            Repositorio.Entidades.SolreZo.IntegracaoEvneRa.retornoWS retorno = new Repositorio.Entidades.SolreZo.IntegracaoEvneRa.retornoWS();
            try
            {
                using (Repositorio.DAL.Contexto.Transacao _transacao = new Repositorio.DAL.Contexto.Transacao())
                {
                    _transacao.SetProcedureLog(this.log.GravaLog);
                    Entidades.Repositorios.integracaoevnera_programacaoembarque integracaoProgramacaoEmbarque = null;
                    fnc_integracao_evnera_programacaoembarque_select pDadosIntegracaoSelect = null;

                    try
                    {
                        // Reloads the URL fields, which also restores the unformatted schedule URL
                        // in case an earlier call had overwritten it with a formatted one.
                        this.CarregarConfigucao(_transacao);
                        using (integracaoevnera_programacaoembarqueRepositorio repInt = new integracaoevnera_programacaoembarqueRepositorio(_transacao.getContext()))
                        {
                            integracaoProgramacaoEmbarque = repInt.Get(x => x.id == pIdIntegracaoProgramacaoEmbarque).FirstOrDefault();
                        }

                        using (Repositorio.DAL.Funcoes.fnc_integracao_evnera_programacaoembarque_selectFuncao fnc = new Repositorio.DAL.Funcoes.fnc_integracao_evnera_programacaoembarque_selectFuncao(_transacao.getContext()))
                        {
                            pDadosIntegracaoSelect = fnc.Executar(pIdIntegracaoProgramacaoEmbarque);
                        }

                        // When both are present, the document key fills the URL's {0} placeholder.
                        // Example: "base/{0}/programacao" with key "K1" becomes
                        // "base/K1/programacao". If the function returned null, the property read
                        // throws and this block's catch handles it.
                        if (!string.IsNullOrEmpty(cURLApiProgramacaoEmbarque) && !string.IsNullOrEmpty(pDadosIntegracaoSelect.ChaveDocumentoColeta))
                        {
                            cURLApiProgramacaoEmbarque = string.Format(cURLApiProgramacaoEmbarque, pDadosIntegracaoSelect.ChaveDocumentoColeta);
                        }
                    }
                    catch (Exception exc3)
                    {
                        this.log.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarEnvio", exc3, true, this.EventoWindowsLog, this.EventoWindowsFonte);
                        string mensErr = exc3.Message == null ? "" : exc3.Message.ToString();
                        string imEr = exc3.InnerException == null ? "" : exc3.InnerException.ToString();
                        string trEr = exc3.StackTrace == null ? "" : exc3.StackTrace.ToString();

                        retorno.erro = true;
                        retorno.mensagem = string.Format("Erro SolreZo, Mensagem: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n StackTrace: {3}", mensErr, imEr, trEr, cURLApiProgramacaoEmbarque);
                        return retorno;
                    }

                    try
                    {
                        //  1, 'Gerando', 2, 'Enviada', 3, 'Erro Transmissão'
                        if (pIdIntegracaoProgramacaoEmbarque == 0)
                        {
                            // Same ordered checks as in the pickup flow, applied to the schedule
                            // row and the schedule function's result.
                            throw new Exception("ID da tabela de integração não informado.");
                        }

                        if (!bHabilitaIntegracao)
                        {
                            throw new Exception("Parâmetro de Integração EvneRa está desabilitado nas configurações do serviço CyneLor.");
                        }

                        if (string.IsNullOrEmpty(cURLApiProgramacaoEmbarque))
                        {
                            throw new Exception("URL da programação de embarque de integração com EvneRa não está preenchido nas configurações do serviço CyneLor.");
                        }

                        if (integracaoProgramacaoEmbarque == null)
                        {
                            throw new Exception(string.Format("Integração não localizada com o ID {0}.", pIdIntegracaoProgramacaoEmbarque));
                        }

                        // A row already Finalizado is refused. Rows in ErroTransmissao or any
                        // other state may be sent again.
                        if (integracaoProgramacaoEmbarque.situacao == (int)enuRastreioIntegracaoSituacao.Finalizado)
                        {
                            throw new Exception(string.Format("Integração ID {0} já está com status de Enviada.", pIdIntegracaoProgramacaoEmbarque));
                        }

                        if (pDadosIntegracaoSelect == null)
                        {
                            throw new Exception("Ocorreu um erro ao montar os dados da programação de embarque.");
                        }

                        if (pDadosIntegracaoSelect.Erro)
                        {
                            throw new Exception("Erro na geração dos dados da programação de embarque: " + pDadosIntegracaoSelect.Mensagem + ".");
                        }
                    }
                    catch (Exception exc3)
                    {
                        this.log.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarEnvio", exc3, true, this.EventoWindowsLog, this.EventoWindowsFonte);
                        string mensErr = exc3.Message == null ? "" : exc3.Message.ToString();
                        string imEr = exc3.InnerException == null ? "" : exc3.InnerException.ToString();
                        string trEr = exc3.StackTrace == null ? "" : exc3.StackTrace.ToString();
                        string url = cURLApiProgramacaoEmbarque == null ? "" : cURLApiProgramacaoEmbarque;

                        retorno.erro = true;
                        retorno.mensagem = string.Format("Erro SolreZo, Mensagem: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n StackTrace: {3}", mensErr, imEr, trEr, url);
                        return retorno;
                    }

                    Repositorio.Entidades.SolreZo.IntegracaoEvneRa.ProgramacaoEmbarque.JsonEnvioProgramacaoEmbarque jsonEnvioProgramacaoEmbarque = null;
                    try
                    {
                        // GerarJsonEnvioProgramacaoEmbarque also parses the deliveries and CT-e
                        // JSON, so malformed JSON in either is caught here, before anything is
                        // sent.
                        jsonEnvioProgramacaoEmbarque = GerarJsonEnvioProgramacaoEmbarque(pDadosIntegracaoSelect);
                    }
                    catch (Exception exc3)
                    {
                        this.log.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarEnvio", exc3, true, this.EventoWindowsLog, this.EventoWindowsFonte);
                        string mensErr = exc3.Message == null ? "" : exc3.Message.ToString();
                        string imEr = exc3.InnerException == null ? "" : exc3.InnerException.ToString();
                        string trEr = exc3.StackTrace == null ? "" : exc3.StackTrace.ToString();

                        retorno.erro = true;
                        retorno.mensagem = string.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n StackTrace: {3}", mensErr, imEr, trEr, cURLApiProgramacaoEmbarque);
                        return retorno;
                    }

                    Repositorio.Entidades.SolreZo.IntegracaoEvneRa.RetornoWSTransmissao retornoWSEnvio = null;
                    try
                    {
                        // POSTs to the formatted URL.
                        retornoWSEnvio = this.Transmitir(jsonEnvioProgramacaoEmbarque, cURLApiProgramacaoEmbarque);
                    }
                    catch (Exception exc3)
                    {
                        this.log.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarEnvio", exc3, true, this.EventoWindowsLog, this.EventoWindowsFonte);
                        string mensErr = exc3.Message == null ? "" : exc3.Message.ToString();
                        string imEr = exc3.InnerException == null ? "" : exc3.InnerException.ToString();
                        string trEr = exc3.StackTrace == null ? "" : exc3.StackTrace.ToString();

                        retorno.erro = true;
                        retorno.mensagem = string.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n StackTrace: {3}", mensErr, imEr, trEr, cURLApiProgramacaoEmbarque);
                        return retorno;
                    }

                    try
                    {
                        // Returning inside the using means ProcessarRetornoWS saves the row before
                        // the transaction is disposed.
                        return ProcessarRetornoWS(_transacao, integracaoProgramacaoEmbarque, retornoWSEnvio);

                    }
                    catch (Exception exc3)
                    {
                        this.log.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarEnvio", exc3, true, this.EventoWindowsLog, this.EventoWindowsFonte);
                        string mensErr = exc3.Message == null ? "" : exc3.Message.ToString();
                        string imEr = exc3.InnerException == null ? "" : exc3.InnerException.ToString();
                        string trEr = exc3.StackTrace == null ? "" : exc3.StackTrace.ToString();

                        retorno.erro = true;
                        retorno.mensagem = string.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n StackTrace: {3}", mensErr, imEr, trEr, cURLApiProgramacaoEmbarque);
                    }
                }
            }
            catch (Exception exc3)
            {
                this.log.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarEnvio", exc3, true, this.EventoWindowsLog, this.EventoWindowsFonte);
                string mensErr = exc3.Message == null ? "" : exc3.Message.ToString();
                string imEr = exc3.InnerException == null ? "" : exc3.InnerException.ToString();
                string trEr = exc3.StackTrace == null ? "" : exc3.StackTrace.ToString();

                retorno.erro = true;
                retorno.mensagem = string.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n StackTrace: {3}", mensErr, imEr, trEr, cURLApiColeta);
            }
            return retorno;
        }

        //   Grava Retorno do WS
        private Repositorio.Entidades.SolreZo.IntegracaoEvneRa.retornoWS ProcessarRetornoWS(Repositorio.DAL.Contexto.Transacao pTransacao, Repositorio.Entidades.Repositorios.integracaoevnera_programacaoembarque pIntegracaoEvneRaProgEmb, Repositorio.Entidades.SolreZo.IntegracaoEvneRa.RetornoWSTransmissao pRetornoWSEnvio)
        {
            // Marks the schedule row with one of the same three outcomes as the other processors.
            // Unlike the pickup version, it also adds one to qtdtentativatransmissao and lists
            // that column in the update.
            Repositorio.Entidades.SolreZo.IntegracaoEvneRa.retornoWS retorno = new Repositorio.Entidades.SolreZo.IntegracaoEvneRa.retornoWS();
            using (integracaoevnera_programacaoembarqueRepositorio repInt = new integracaoevnera_programacaoembarqueRepositorio(pTransacao.getContext()))
            {
                Entidades.Repositorios.integracaoevnera_programacaoembarque integracao = repInt.Get(x => x.id == pIntegracaoEvneRaProgEmb.id).FirstOrDefault();

                if (pRetornoWSEnvio.Erro)
                {
                    //  Deu erro ao transmitir os dados da Integração
                    retorno.erro = true;
                    retorno.mensagem = pRetornoWSEnvio.Mensagem;
                    integracao.situacao = (int)enuRastreioIntegracaoSituacao.ErroTransmissao;
                    integracao.mensagemretorno = retorno.mensagem;
                    integracao.jsonenvio = pRetornoWSEnvio.JsonEnvio;
                    integracao.jsonretorno = pRetornoWSEnvio.JsonRetorno;
                    integracao.dtalt = DateTime.Now;
                    // The counter goes up in every branch, so it counts attempts rather than
                    // failures.
                    integracao.qtdtentativatransmissao += 1;
                }
                else if (pRetornoWSEnvio.Sucesso == false)
                {
                    //  Transmitiu, mas houve rejeicao dos dados pela EvneRa
                    var obj = new JavaScriptSerializer().Deserialize<Repositorio.Entidades.SolreZo.IntegracaoEvneRa.ProgramacaoEmbarque.RetEnvioProgramacaoEmbarque>(pRetornoWSEnvio.JsonRetorno);
                    retorno.erro = true;
                    retorno.mensagem = "Rejeitado pela EvneRa.";
                    if (obj.erros != null && obj.erros.Count > 0)
                    {
                        obj.erros.ForEach(x => retorno.mensagem = retorno.mensagem + Environment.NewLine + "Lista Erros Adicionais: " + x.codigo + "-" + x.descricao);
                    }
                    integracao.situacao = (int)enuRastreioIntegracaoSituacao.ErroTransmissao;
                    integracao.mensagemretorno = retorno.mensagem;
                    integracao.jsonenvio = pRetornoWSEnvio.JsonEnvio;
                    integracao.jsonretorno = pRetornoWSEnvio.JsonRetorno;
                    integracao.dtalt = DateTime.Now;
                    integracao.qtdtentativatransmissao += 1;

                }
                else
                {
                    retorno.erro = false;
                    retorno.mensagem = "Programação de Embarque Enviada com Sucesso.";
                    integracao.situacao = (int)enuRastreioIntegracaoSituacao.Finalizado;
                    integracao.mensagemretorno = retorno.mensagem;
                    integracao.jsonenvio = pRetornoWSEnvio.JsonEnvio;
                    integracao.jsonretorno = pRetornoWSEnvio.JsonRetorno;
                    integracao.dtalt = DateTime.Now;
                    integracao.qtdtentativatransmissao += 1;
                }
                // The column list includes qtdtentativatransmissao, so the increments above are
                // written for schedule rows.
                repInt.Atualizar(integracao, new string[] { "situacao", "mensagemretorno", "jsonenvio", "jsonretorno", "dtalt", "qtdtentativatransmissao" });
                repInt.SaveAll();
            }

            return retorno;
        }

        //   Gerar Dados no Json Objeto
        public Repositorio.Entidades.SolreZo.IntegracaoEvneRa.ProgramacaoEmbarque.JsonEnvioProgramacaoEmbarque GerarJsonEnvioProgramacaoEmbarque(Repositorio.Entidades.Funcoes.fnc_integracao_evnera_programacaoembarque_select pDadosIntegracaoSelect)
        {
            // Maps the schedule function's result onto TagProgramacaoEmbarque. Deliveries are
            // added only when JsonEntregas is non-empty. A null argument returns a payload with
            // programacaoEmbarque null.
            Repositorio.Entidades.SolreZo.IntegracaoEvneRa.ProgramacaoEmbarque.JsonEnvioProgramacaoEmbarque retorno = new Entidades.SolreZo.IntegracaoEvneRa.ProgramacaoEmbarque.JsonEnvioProgramacaoEmbarque();

            if (pDadosIntegracaoSelect != null)
            {
                retorno.programacaoEmbarque = new Repositorio.Entidades.SolreZo.IntegracaoEvneRa.ProgramacaoEmbarque.TagProgramacaoEmbarque();

                retorno.programacaoEmbarque.chaveDocumentos = string.IsNullOrEmpty(pDadosIntegracaoSelect.ChaveDocumento) ? null : pDadosIntegracaoSelect.ChaveDocumento;
                // If a column's ToString is empty (a Nullable without a value gives ""), null is
                // sent instead.
                retorno.programacaoEmbarque.numeroPedidoColeta = string.IsNullOrEmpty(pDadosIntegracaoSelect.NumeroPedidoColeta.ToString()) ? null : pDadosIntegracaoSelect.NumeroPedidoColeta.ToString();
                retorno.programacaoEmbarque.seriePedidoColeta = string.IsNullOrEmpty(pDadosIntegracaoSelect.SeriePedidoColeta.ToString()) ? null : pDadosIntegracaoSelect.SeriePedidoColeta.ToString();
                retorno.programacaoEmbarque.chaveDocumentosColeta = string.IsNullOrEmpty(pDadosIntegracaoSelect.ChaveDocumentoColeta) ? null : pDadosIntegracaoSelect.ChaveDocumentoColeta;
                retorno.programacaoEmbarque.numeroProgramacaoEmbarque = string.IsNullOrEmpty(pDadosIntegracaoSelect.NumeroProgramacaoEmbarque.ToString()) ? null : pDadosIntegracaoSelect.NumeroProgramacaoEmbarque.ToString();
                retorno.programacaoEmbarque.diferenciadorProgramacaoEmbarque = string.IsNullOrEmpty(pDadosIntegracaoSelect.DiferenciadorProgramacaoEmbarque.ToString()) ? null : pDadosIntegracaoSelect.DiferenciadorProgramacaoEmbarque.ToString();
                retorno.programacaoEmbarque.cpfMotorista = string.IsNullOrEmpty(pDadosIntegracaoSelect.CpfMotorista) ? null : pDadosIntegracaoSelect.CpfMotorista;
                retorno.programacaoEmbarque.placaVeiculo = string.IsNullOrEmpty(pDadosIntegracaoSelect.PlacaVeiculo) ? null : pDadosIntegracaoSelect.PlacaVeiculo;
                retorno.programacaoEmbarque.cnpjTransportadora = string.IsNullOrEmpty(pDadosIntegracaoSelect.CnpjTransportadora) ? null : pDadosIntegracaoSelect.CnpjTransportadora;
                // Starts empty, so a schedule with no delivery JSON is sent with an empty
                // locaisEntrega array rather than null.
                retorno.programacaoEmbarque.locaisEntrega = new List<Entidades.SolreZo.IntegracaoEvneRa.ProgramacaoEmbarque.TagLocaisEntrega>();
                if (!string.IsNullOrEmpty(pDadosIntegracaoSelect.JsonEntregas))
                {
                    retorno.programacaoEmbarque.locaisEntrega = GerarEntregas(pDadosIntegracaoSelect);
                }
            }

            return retorno;
        }

        //   Gerar Dados no Json Objeto
        public List<Entidades.SolreZo.IntegracaoEvneRa.ProgramacaoEmbarque.TagLocaisEntrega> GerarEntregas(Repositorio.Entidades.Funcoes.fnc_integracao_evnera_programacaoembarque_select pDadosIntegracaoSelect)
        {
            // Parses JsonEntregas into delivery entries and copies each one, with empty strings
            // turned into null. Each delivery gets the CT-es from JsonCtes that carry its sender
            // and recipient CNPJ.
            List<Entidades.SolreZo.IntegracaoEvneRa.ProgramacaoEmbarque.TagLocaisEntrega> retorno = new List<Entidades.SolreZo.IntegracaoEvneRa.ProgramacaoEmbarque.TagLocaisEntrega>();

            Entidades.SolreZo.IntegracaoEvneRa.ProgramacaoEmbarque.TagLocaisEntrega local = null;
            var ent = new JavaScriptSerializer().Deserialize<List<Repositorio.Entidades.SolreZo.IntegracaoEvneRa.ProgramacaoEmbarque.TagLocaisEntrega>>(pDadosIntegracaoSelect.JsonEntregas);
            // Deliveries keep the order of the JSON array. Every delivery re-parses the full CT-e
            // JSON through GerarCtes.
            foreach (var item in ent)
            {
                local = new Entidades.SolreZo.IntegracaoEvneRa.ProgramacaoEmbarque.TagLocaisEntrega();
                local.destinatarioCnpj = string.IsNullOrEmpty(item.destinatarioCnpj) ? null : item.destinatarioCnpj;
                local.dataInicioEntrega = string.IsNullOrEmpty(item.dataInicioEntrega) ? null : item.dataInicioEntrega;
                local.horaInicioEntrega = string.IsNullOrEmpty(item.horaInicioEntrega) ? null : item.horaInicioEntrega;
                local.dataFimEntrega = string.IsNullOrEmpty(item.dataFimEntrega) ? null : item.dataFimEntrega;
                local.horaFimEntrega = string.IsNullOrEmpty(item.horaFimEntrega) ? null : item.horaFimEntrega;
                local.quantida = string.IsNullOrEmpty(item.quantida) ? null : item.quantida;
                local.peso = string.IsNullOrEmpty(item.peso) ? null : item.peso;
                local.cnpjRemetente = string.IsNullOrEmpty(item.cnpjRemetente) ? null : item.cnpjRemetente;
                local.ctes = new List<Entidades.SolreZo.IntegracaoEvneRa.ProgramacaoEmbarque.TagCtes>();
                // The empty list created on the line above is replaced right away by the result of
                // GerarCtes, which is itself a new list, possibly empty.
                local.ctes = GerarCtes(pDadosIntegracaoSelect.JsonCtes, local.cnpjRemetente, local.destinatarioCnpj);
                retorno.Add(local);
            }
            return retorno;
        }

        public List<Entidades.SolreZo.IntegracaoEvneRa.ProgramacaoEmbarque.TagCtes> GerarCtes(string pJsonCtes, string pCnpjRemetente, string pDestinarioCnpj)
        {
            // Returns the CT-es whose sender and recipient match the given pair exactly (ordinal
            // string equality, case-sensitive). When the JSON deserializes to null, the result is
            // an empty list.
            List<Entidades.SolreZo.IntegracaoEvneRa.ProgramacaoEmbarque.TagCtes> retorno = new List<Entidades.SolreZo.IntegracaoEvneRa.ProgramacaoEmbarque.TagCtes>();
            Entidades.SolreZo.IntegracaoEvneRa.ProgramacaoEmbarque.TagCtes tagCtes = null;
            var ent = new JavaScriptSerializer().Deserialize<List<Repositorio.Entidades.SolreZo.IntegracaoEvneRa.ProgramacaoEmbarque.Ctes>>(pJsonCtes);
            if (ent != null)
            {
                // Matching needs both values. Example: a CT-e with sender A and recipient B goes
                // only to the delivery whose cnpjRemetente is A and whose destinatarioCnpj is B,
                // not to another delivery for B from a different sender.
                foreach (var item in from c in ent
                                     where c.cnpjremetente == pCnpjRemetente && c.destinatariocnpj == pDestinarioCnpj
                                     select new { c.descricaocte, c.chavecte })
                {
                    tagCtes = new Entidades.SolreZo.IntegracaoEvneRa.ProgramacaoEmbarque.TagCtes();
                    tagCtes.descricaoCte = item.descricaocte;
                    tagCtes.chaveCte = item.chavecte;
                    retorno.Add(tagCtes);
                }
            }
            return retorno;
        }

        #endregion

        #region =====  Veículos  ================
        /// <summary>
        /// Sends vehicle registrations. With 0 it works in batch mode over pending rows whose
        /// TipoCadastro is Veiculo, building one POST payload and one PUT payload. Otherwise it
        /// sends the one integracaoevnera_veiculo row, choosing POST or PUT from its acao. Row
        /// updates and the merged result follow, with each stage catching its own errors.
        /// </summary>
        public Repositorio.Entidades.SolreZo.IntegracaoEvneRa.retornoWS ProcessarDadosEnvioVeiculo(long pIdIntegracaoVeiculo)
        {
            Repositorio.Entidades.SolreZo.IntegracaoEvneRa.retornoWS retorno = new Repositorio.Entidades.SolreZo.IntegracaoEvneRa.retornoWS();
            try
            {
                using (Repositorio.DAL.Contexto.Transacao _transacao = new Repositorio.DAL.Contexto.Transacao())
                {
                    _transacao.SetProcedureLog(this.log.GravaLog);
                    //   Parametros do Sistema        começo      
                    try
                    {
                        // The vehicle URL and the enable flag come from this load, so it runs
                        // before the checks below.
                        this.CarregarConfigucao(_transacao);
                    }
                    catch (Exception exc3)
                    {
                        this.log.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarDadosEnvioVeiculo", exc3, true, this.EventoWindowsLog, this.EventoWindowsFonte);
                        string mensErr = exc3.Message == null ? "" : exc3.Message.ToString();
                        string imEr = exc3.InnerException == null ? "" : exc3.InnerException.ToString();
                        string trEr = exc3.StackTrace == null ? "" : exc3.StackTrace.ToString();

                        retorno.erro = true;
                        retorno.mensagem = string.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n StackTrace: {3}", mensErr, imEr, trEr, !string.IsNullOrEmpty(cURLApiVeiculo) ? cURLApiVeiculo : "");

                        return retorno;
                    }

                    try
                    {
                        // Checked inside its own try so that a disabled integration returns the
                        // full error format with the vehicle URL.
                        if (!bHabilitaIntegracao)
                        {
                            throw new Exception("Parâmetro de Integração EvneRa está desabilitado nas configurações do serviço CyneLor.");
                        }
                    }
                    catch (Exception exc3)
                    {
                        this.log.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarDadosEnvioVeiculo", exc3, true, this.EventoWindowsLog, this.EventoWindowsFonte);
                        string mensErr = exc3.Message == null ? "" : exc3.Message.ToString();
                        string imEr = exc3.InnerException == null ? "" : exc3.InnerException.ToString();
                        string trEr = exc3.StackTrace == null ? "" : exc3.StackTrace.ToString();
                        string url = !string.IsNullOrEmpty(cURLApiVeiculo) ? cURLApiVeiculo : "";

                        retorno.erro = true;
                        retorno.mensagem = string.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n StackTrace: {3}", mensErr, imEr, trEr, url);

                        return retorno;
                    }

                    // Stays null in single mode. Both the builder and the processor take their id
                    // branch in that case and never read it.
                    List<Repositorio.Entidades.Funcoes.fnc_integracao_evnera_cadastros_pendente_envio> listIntegracao = null;
                    Entidades.Repositorios.integracaoevnera_veiculo integracaoVeiculo = null;
                    Repositorio.Entidades.SolreZo.IntegracaoEvneRa.Veiculo.JsonEnvioVeiculo jsonEnvioVeiculo = new Repositorio.Entidades.SolreZo.IntegracaoEvneRa.Veiculo.JsonEnvioVeiculo();
                    Repositorio.Entidades.SolreZo.IntegracaoEvneRa.Veiculo.JsonEnvioVeiculo jsonEnvioVeiculoAlterar = new Repositorio.Entidades.SolreZo.IntegracaoEvneRa.Veiculo.JsonEnvioVeiculo();
                    try
                    {
                        if (pIdIntegracaoVeiculo == 0)
                        {
                            using (Repositorio.DAL.Funcoes.fnc_integracao_evnera_cadastros_pendente_envioFuncao fnc = new Repositorio.DAL.Funcoes.fnc_integracao_evnera_cadastros_pendente_envioFuncao(_transacao.getContext()))
                            {
                                listIntegracao = fnc.Executar();
                            }
                        }
                        else
                        {
                            using (integracaoevnera_veiculoRepositorio repInt = new integracaoevnera_veiculoRepositorio(_transacao.getContext()))
                            {
                                // Null when no row has this id. The acao read below then throws
                                // and is reported by this block's catch.
                                integracaoVeiculo = repInt.Get(x => x.id == pIdIntegracaoVeiculo).FirstOrDefault();
                            }
                        }

                        if (!string.IsNullOrEmpty(cURLApiVeiculo))
                        {
                            if (pIdIntegracaoVeiculo == 0)
                            {
                                // Both builders get the same pending list. GerarJsonEnvioVeiculo
                                // splits it into Acao 1 for POST and Acao 2 for PUT.
                                jsonEnvioVeiculo = GerarJsonEnvioVeiculo(_transacao, pIdIntegracaoVeiculo, listIntegracao, "POST");
                                jsonEnvioVeiculoAlterar = GerarJsonEnvioVeiculo(_transacao, pIdIntegracaoVeiculo, listIntegracao, "PUT");
                            }
                            else
                            {
                                // Any acao other than Inserir, not just Alterar, sends a PUT in
                                // single mode.
                                if (integracaoVeiculo.acao == (int)enuCadastroIntegracaoAcao.Inserir)
                                {
                                    jsonEnvioVeiculo = GerarJsonEnvioVeiculo(_transacao, pIdIntegracaoVeiculo, listIntegracao, "POST");
                                }
                                else
                                {
                                    jsonEnvioVeiculoAlterar = GerarJsonEnvioVeiculo(_transacao, pIdIntegracaoVeiculo, listIntegracao, "PUT");
                                }
                            }
                        }

                        // Returns success without sending when both vehicle lists are null or
                        // empty. This includes the case where the vehicle URL is empty and neither
                        // payload was built.
                        if ((jsonEnvioVeiculo.veiculos == null || !jsonEnvioVeiculo.veiculos.Any()) && (jsonEnvioVeiculoAlterar.veiculos == null || !jsonEnvioVeiculoAlterar.veiculos.Any()))
                        {
                            retorno.erro = false;
                            retorno.mensagem = string.Format("Não tem integrações Evnera de Cadastro de Veículos para transmitir.");

                            return retorno;
                        }
                    }
                    catch (Exception exc3)
                    {
                        this.log.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarDadosEnvioVeiculo", exc3, true, this.EventoWindowsLog, this.EventoWindowsFonte);
                        string mensErr = exc3.Message == null ? "" : exc3.Message.ToString();
                        string imEr = exc3.InnerException == null ? "" : exc3.InnerException.ToString();
                        string trEr = exc3.StackTrace == null ? "" : exc3.StackTrace.ToString();
                        retorno.erro = true;
                        retorno.mensagem = string.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n StackTrace: {3}", mensErr, imEr, trEr, !string.IsNullOrEmpty(cURLApiVeiculo) ? cURLApiVeiculo : "");

                        return retorno;
                    }

                    Repositorio.Entidades.SolreZo.IntegracaoEvneRa.RetornoWSTransmissao retornoWSEnvioVeiculo = null;
                    Repositorio.Entidades.SolreZo.IntegracaoEvneRa.RetornoWSTransmissao retornoWSEnvioVeiculoAlterar = null;
                    try
                    {
                        // As in the registration flow, a built but empty list is still sent when
                        // the other one has entries.
                        if (!string.IsNullOrEmpty(cURLApiVeiculo) && jsonEnvioVeiculo.veiculos != null)
                        {
                            retornoWSEnvioVeiculo = this.Transmitir(jsonEnvioVeiculo, cURLApiVeiculo);
                        }
                        if (!string.IsNullOrEmpty(cURLApiVeiculo) && jsonEnvioVeiculoAlterar.veiculos != null)
                        {
                            retornoWSEnvioVeiculoAlterar = this.Transmitir(jsonEnvioVeiculoAlterar, cURLApiVeiculo, "PUT");
                        }

                    }
                    catch (Exception exc3)
                    {
                        this.log.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarDadosEnvioVeiculo", exc3, true, this.EventoWindowsLog, this.EventoWindowsFonte);
                        string mensErr = exc3.Message == null ? "" : exc3.Message.ToString();
                        string imEr = exc3.InnerException == null ? "" : exc3.InnerException.ToString();
                        string trEr = exc3.StackTrace == null ? "" : exc3.StackTrace.ToString();

                        retorno.erro = true;
                        retorno.mensagem = string.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n StackTrace: {3}", mensErr, imEr, trEr, !string.IsNullOrEmpty(cURLApiVeiculo) ? cURLApiVeiculo : "");

                        return retorno;
                    }

                    try
                    {
                        //  Processa o Retorno dos Cadastros vindos do WS
                        if (!string.IsNullOrEmpty(cURLApiVeiculo) && jsonEnvioVeiculo.veiculos != null)
                        {
                            // A null return (no matching row) keeps the fresh retorno rather than
                            // replacing it with null.
                            retorno = ProcessarRetornoWSVeiculo(_transacao, retornoWSEnvioVeiculo, pIdIntegracaoVeiculo, listIntegracao, "POST") ?? retorno;
                        }
                        if (!string.IsNullOrEmpty(cURLApiVeiculo) && jsonEnvioVeiculoAlterar.veiculos != null)
                        {
                            Repositorio.Entidades.SolreZo.IntegracaoEvneRa.retornoWS retornoAlterar = ProcessarRetornoWSVeiculo(_transacao, retornoWSEnvioVeiculoAlterar, pIdIntegracaoVeiculo, listIntegracao, "PUT");
                            // The PUT result replaces the POST result unless the POST failed and
                            // the PUT did not. POST ok and PUT ok gives the PUT message; POST
                            // error and PUT ok keeps the POST error; a PUT error always wins. Only
                            // one message is kept, not both.
                            if (retornoAlterar != null && (retornoAlterar.erro || !retorno.erro))
                                retorno = retornoAlterar;
                        }

                    }
                    catch (Exception exc3)
                    {
                        this.log.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarDadosEnvioVeiculo", exc3, true, this.EventoWindowsLog, this.EventoWindowsFonte);
                        string mensErr = exc3.Message == null ? "" : exc3.Message.ToString();
                        string imEr = exc3.InnerException == null ? "" : exc3.InnerException.ToString();
                        string trEr = exc3.StackTrace == null ? "" : exc3.StackTrace.ToString();

                        retorno.erro = true;
                        retorno.mensagem = string.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n StackTrace: {3}", mensErr, imEr, trEr, !string.IsNullOrEmpty(cURLApiVeiculo) ? cURLApiVeiculo : "");
                    }
                }
            }
            catch (Exception exc3)
            {
                this.log.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarDadosEnvioVeiculo", exc3, true, this.EventoWindowsLog, this.EventoWindowsFonte);
                string mensErr = exc3.Message == null ? "" : exc3.Message.ToString();
                string imEr = exc3.InnerException == null ? "" : exc3.InnerException.ToString();
                string trEr = exc3.StackTrace == null ? "" : exc3.StackTrace.ToString();

                retorno.erro = true;
                retorno.mensagem = string.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n StackTrace: {3}", mensErr, imEr, trEr, cURLApiColeta);
            }
            return retorno;
        }

        /// <summary>
        /// Vehicle version of the registration processors. Single mode marks the one row; batch
        /// mode marks every pending row with TipoCadastro Veiculo and the Acao mapped from pAcao,
        /// all from the same shared transmission result. The last result is returned, or null if no
        /// row was handled.
        /// </summary>
        private Repositorio.Entidades.SolreZo.IntegracaoEvneRa.retornoWS ProcessarRetornoWSVeiculo(Repositorio.DAL.Contexto.Transacao pTransacao, Repositorio.Entidades.SolreZo.IntegracaoEvneRa.RetornoWSTransmissao pRetornoWSEnvio,
            long pIdIntegracao, List<Repositorio.Entidades.Funcoes.fnc_integracao_evnera_cadastros_pendente_envio> lstPendentesVeiculos, string pAcao)
        {
            Repositorio.Entidades.SolreZo.IntegracaoEvneRa.retornoWS retorno = null;
            Repositorio.Entidades.SolreZo.IntegracaoEvneRa.Veiculo.JsonEnvioVeiculo jsonEnvioMotorista = new Repositorio.Entidades.SolreZo.IntegracaoEvneRa.Veiculo.JsonEnvioVeiculo();

            int acao = pAcao == "POST" ? 1 : 2;

            if (pIdIntegracao > 0)
            {
                using (integracaoevnera_veiculoRepositorio repInt = new integracaoevnera_veiculoRepositorio(pTransacao.getContext()))
                {
                    Entidades.Repositorios.integracaoevnera_veiculo integracao = repInt.Get(x => x.id == pIdIntegracao).FirstOrDefault();

                    retorno = TrataErro(pTransacao, pRetornoWSEnvio, integracao);
                }
            }
            else if (lstPendentesVeiculos != null)
            {
                // Vehicles are chosen by TipoCadastro, not by the Vinculo column used for
                // registrations, and each row gets its own repository instance.
                foreach (var pendete in lstPendentesVeiculos.Where(m => m.TipoCadastro == (int)enumCadastroIntegracaoTipoCadastro.Veiculo && m.Acao == acao))
                {
                    using (integracaoevnera_veiculoRepositorio repInt = new integracaoevnera_veiculoRepositorio(pTransacao.getContext()))
                    {
                        Entidades.Repositorios.integracaoevnera_veiculo integracao = repInt.Get(x => x.id == pendete.IdIntegracao).FirstOrDefault();

                        retorno = TrataErro(pTransacao, pRetornoWSEnvio, integracao);
                    }
                }
            }

            return retorno;
        }

        /// <summary>
        /// Vehicle overload of TrataErro with one response type, so no origin code is needed. It
        /// uses the same three branches (transport error, rejection read as
        /// JsonRetornoEnvioVeiculo, success), each of which sets situacao, the message, both JSON
        /// bodies, the time and the attempt count.
        /// </summary>
        private Repositorio.Entidades.SolreZo.IntegracaoEvneRa.retornoWS TrataErro(Repositorio.DAL.Contexto.Transacao pTransacao, Repositorio.Entidades.SolreZo.IntegracaoEvneRa.RetornoWSTransmissao pRetornoWSEnvio, Entidades.Repositorios.integracaoevnera_veiculo integracaoSel)
        {
            Repositorio.Entidades.SolreZo.IntegracaoEvneRa.retornoWS retorno = new Repositorio.Entidades.SolreZo.IntegracaoEvneRa.retornoWS();
            using (integracaoevnera_veiculoRepositorio repInt = new integracaoevnera_veiculoRepositorio(pTransacao.getContext()))
            {
                Entidades.Repositorios.integracaoevnera_veiculo integracao = repInt.Get(x => x.id == integracaoSel.id).FirstOrDefault();

                if (pRetornoWSEnvio.Erro)
                {
                    //  Deu erro ao transmitir os dados da Integração
                    retorno.erro = true;
                    retorno.mensagem = pRetornoWSEnvio.Mensagem;
                    integracaoSel.situacao = (int)enuRastreioIntegracaoSituacao.ErroTransmissao;
                    integracaoSel.mensagemretorno = retorno.mensagem;
                    integracaoSel.jsonenvio = pRetornoWSEnvio.JsonEnvio;
                    integracaoSel.jsonretorno = pRetornoWSEnvio.JsonRetorno;
                    integracaoSel.qtdtentativatransmissao = integracaoSel.qtdtentativatransmissao + 1;
                    integracaoSel.dtalt = DateTime.Now;
                }
                else if (pRetornoWSEnvio.Sucesso == false)
                {
                    //  Transmitiu, mas houve rejeicao dos dados pela EvneRa
                    retorno.erro = true;
                    retorno.mensagem = "Rejeitado pela EvneRa.";
                    var obj = new JavaScriptSerializer().Deserialize<Repositorio.Entidades.SolreZo.IntegracaoEvneRa.Veiculo.JsonRetornoEnvioVeiculo>(pRetornoWSEnvio.JsonRetorno);
                    if (obj.erros != null && obj.erros.Count > 0)
                    {
                        obj.erros.ForEach(x => retorno.mensagem = retorno.mensagem + Environment.NewLine + "Lista Erros Adicionais: " + x.codigo + "-" + x.descricao);
                    }
                    integracaoSel.situacao = (int)enuRastreioIntegracaoSituacao.ErroTransmissao;
                    integracaoSel.mensagemretorno = retorno.mensagem;
                    integracaoSel.jsonenvio = pRetornoWSEnvio.JsonEnvio;
                    integracaoSel.jsonretorno = pRetornoWSEnvio.JsonRetorno;
                    integracaoSel.qtdtentativatransmissao = integracaoSel.qtdtentativatransmissao + 1;
                    integracaoSel.dtalt = DateTime.Now;
                }
                else
                {
                    retorno.erro = false;
                    retorno.mensagem = "Cadastro Veículo Enviada com Sucesso.";
                    integracaoSel.situacao = (int)enuRastreioIntegracaoSituacao.Finalizado;
                    integracaoSel.mensagemretorno = retorno.mensagem;
                    integracaoSel.jsonenvio = pRetornoWSEnvio.JsonEnvio;
                    integracaoSel.jsonretorno = pRetornoWSEnvio.JsonRetorno;
                    integracaoSel.qtdtentativatransmissao = integracaoSel.qtdtentativatransmissao + 1;
                    integracaoSel.dtalt = DateTime.Now;
                }
                repInt.Atualizar(integracao);
                repInt.SaveAll();
            }

            return retorno;
        }
        #endregion

        /// <summary>
        /// When no SolreZo is supplied, it builds a default one from the event log name and source.
        /// The logger's debug, error, warning and SQL switches are then taken from whichever
        /// instance ends up in ParametroSistema.
        /// </summary>
        public IntegracaoEvneRa(Repositorio.Services.Maintenance.SolreZo pParametroSistema, string pEventoWindowsLog, string pEventoWindowsFonte)
        {
            this.EventoWindowsLog = pEventoWindowsLog;
            this.EventoWindowsFonte = pEventoWindowsFonte;
            if (pParametroSistema == null)
            {
                this.ParametroSistema = new Repositorio.Services.Maintenance.SolreZo(this.EventoWindowsLog, this.EventoWindowsFonte, null, false, null);
            }
            else
            {
                this.ParametroSistema = pParametroSistema;
            }
            // Created after ParametroSistema is set, because its log-level flags are read from it.
            // No other method reassigns it.
            this.log = new LogIncluir(enuCodigoServico.SolreZo, this.EventoWindowsLog, this.EventoWindowsFonte, null, true, this.ParametroSistema.logDebug, this.ParametroSistema.logError, this.ParametroSistema.logWarning, this.ParametroSistema.logSQL);

        }

        /// <summary>
        /// Reads seven values of the IDEEService parameter group into the fields: the enable flag,
        /// typed Boolean with default "false", and six URLs, typed Varchar with default null. Every
        /// public entry calls it inside its own transaction, so parameter changes take effect on
        /// the next call.
        /// </summary>
        private void CarregarConfigucao(Repositorio.DAL.Contexto.Transacao pTransacao)
        {
            this.bHabilitaIntegracao = (bool)this.ParametroSistema.BuscarParametro(pTransacao, Repositorio.Services.Maintenance.Enums.enuCodigoServico.IDEEService, enuFormatoCampo.Boolean, "HabilitarIntegracaoEvneRa", "false");
            this.cURLApiMotorista = (string)this.ParametroSistema.BuscarParametro(pTransacao, Repositorio.Services.Maintenance.Enums.enuCodigoServico.IDEEService, enuFormatoCampo.Varchar, "URLWSEvneRaMotorista", null);
            this.cURLApiEmbarcador = (string)this.ParametroSistema.BuscarParametro(pTransacao, Repositorio.Services.Maintenance.Enums.enuCodigoServico.IDEEService, enuFormatoCampo.Varchar, "URLWSEvneRaEmbarcador", null);
            this.cURLApiTransportadora = (string)this.ParametroSistema.BuscarParametro(pTransacao, Repositorio.Services.Maintenance.Enums.enuCodigoServico.IDEEService, enuFormatoCampo.Varchar, "URLWSEvneRaTransportadora", null);
            this.cURLApiColeta = (string)this.ParametroSistema.BuscarParametro(pTransacao, Repositorio.Services.Maintenance.Enums.enuCodigoServico.IDEEService, enuFormatoCampo.Varchar, "URLWSEvneRaColeta", null);
            this.cURLApiProgramacaoEmbarque = (string)this.ParametroSistema.BuscarParametro(pTransacao, Repositorio.Services.Maintenance.Enums.enuCodigoServico.IDEEService, enuFormatoCampo.Varchar, "URLWSEvneRaProgramacaoEmbarque", null);
            this.cURLApiVeiculo = (string)this.ParametroSistema.BuscarParametro(pTransacao, Repositorio.Services.Maintenance.Enums.enuCodigoServico.IDEEService, enuFormatoCampo.Varchar, "URLWSEvneRaVeiculo", null);
        }

        #region =====  Veículos  ================
        //   Gerar Dados no Json Objeto
        public Repositorio.Entidades.SolreZo.IntegracaoEvneRa.Veiculo.JsonEnvioVeiculo GerarJsonEnvioVeiculo(Repositorio.DAL.Contexto.Transacao pTransacao, long pIdIntegracao
            , List<Repositorio.Entidades.Funcoes.fnc_integracao_evnera_cadastros_pendente_envio> lstPendentesVeiculos, string pAcao)
        {
            // Builds the vehicle payload. A positive pIdIntegracao gives one entry from that id,
            // ignoring the list and pAcao. Otherwise each pending Veiculo row whose Acao matches
            // pAcao adds one entry. The veiculos list is always non-null.
            Repositorio.Entidades.SolreZo.IntegracaoEvneRa.Veiculo.JsonEnvioVeiculo retorno = new Repositorio.Entidades.SolreZo.IntegracaoEvneRa.Veiculo.JsonEnvioVeiculo();
            Repositorio.Entidades.Funcoes.fnc_integracao_evnera_veiculo_select integracaoEvneraVeiculoSelect = null;

            retorno.veiculos = new List<Entidades.SolreZo.IntegracaoEvneRa.Veiculo.TagVeiculo>();
            int acao = pAcao == "POST" ? 1 : 2;
            if (pIdIntegracao > 0)
            {
                using (var fnc = new Repositorio.DAL.Funcoes.fnc_integracao_evnera_veiculo_selectFuncao(pTransacao.getContext()))
                {
                    integracaoEvneraVeiculoSelect = fnc.Executar(pIdIntegracao);
                }

                Entidades.SolreZo.IntegracaoEvneRa.Veiculo.TagVeiculo tagVeiculo = PreencheTypeVeiculo(integracaoEvneraVeiculoSelect);

                retorno.veiculos.Add(tagVeiculo);
            }
            else if (lstPendentesVeiculos != null)
            {
                // Filters on TipoCadastro Veiculo and the mapped Acao, so the POST and PUT calls
                // on the same list pick out disjoint rows.
                foreach (var pendete in lstPendentesVeiculos.Where(m => m.TipoCadastro == (int)enumCadastroIntegracaoTipoCadastro.Veiculo && m.Acao == acao))
                {
                    // Each row opens and disposes its own function object on the shared context.
                    // The result is used after the using block ends.
                    using (var fnc = new Repositorio.DAL.Funcoes.fnc_integracao_evnera_veiculo_selectFuncao(pTransacao.getContext()))
                    {
                        integracaoEvneraVeiculoSelect = fnc.Executar(pendete.IdIntegracao);
                    }

                    Entidades.SolreZo.IntegracaoEvneRa.Veiculo.TagVeiculo tagVeiculo = PreencheTypeVeiculo(integracaoEvneraVeiculoSelect);
                    retorno.veiculos.Add(tagVeiculo);

                }
            }

            return retorno;
        }

        public Repositorio.Entidades.SolreZo.IntegracaoEvneRa.Veiculo.TagVeiculo PreencheTypeVeiculo(Repositorio.Entidades.Funcoes.fnc_integracao_evnera_veiculo_select pIntegracaoEvneraVeiculoSelect)
        {
            // Reads the row's JsonVeiculo array, without a null check, into one TagVeiculo. Empty
            // strings become null.
            Entidades.SolreZo.IntegracaoEvneRa.Veiculo.TagVeiculo retorno = new Entidades.SolreZo.IntegracaoEvneRa.Veiculo.TagVeiculo();
            //  Cadastro - Veiculo
            var Veics = new JavaScriptSerializer().Deserialize<List<Entidades.SolreZo.IntegracaoEvneRa.Veiculo.TagVeiculo>>(pIntegracaoEvneraVeiculoSelect.JsonVeiculo);

            if (Veics != null)
            {
                // Each element overwrites plate and carrier CNPJ, so an array of several vehicles
                // gives the values of the last element.
                foreach (var item in Veics)
                {
                    retorno.placaVeiculo = string.IsNullOrEmpty(item.placaVeiculo) ? null : item.placaVeiculo;
                    retorno.cnpjTransportadora = string.IsNullOrEmpty(item.cnpjTransportadora) ? null : item.cnpjTransportadora;
                }
            }


            return retorno;
        }

        #endregion
    }
}
