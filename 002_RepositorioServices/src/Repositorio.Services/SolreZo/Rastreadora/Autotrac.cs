/*
 * Looks up a vehicle, the tracker configuration and the integration codes in the database, then
 * calls the ATIC web API over HTTP to authorize or de-authorize the vehicle, list accounts or list
 * an account's vehicles. Each public method that takes group, company and tracker ids opens a
 * Transacao and reads rows through repositories built on its context. It checks those rows with
 * ValidacoesAutoTrac and hands the resolved codes to a thin synchronous wrapper that blocks on
 * requestATICAPI. requestATICAPI builds the URL from path segments and optional query parameters,
 * sends it with the key and credentials from the configuration row, and reports the outcome in a
 * retornoWSAutoTrac. That outcome becomes a RetRastreadora with Sucesso and a message; exceptions
 * are logged through the injected LogIncluir and returned as the message rather than thrown.
 */
using Repositorio.DAL;
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.Repositorios;
using Repositorio.Entidades.SolreZo;
using Repositorio.Entidades.SolreZo.Rastreadora;
using Repositorio.Entidades.SolreZo.Rastreadora.Autotrac;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Web.Script.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System.Web;
using System.Threading.Tasks;
using System.Net.Http;
using System.IO.Ports;

namespace Repositorio.Services.SolreZo.Rastreadora
{
    /// <summary>
    /// Keeps no per-call state; the three fields are set once in the constructor and are only used
    /// for logging.
    /// </summary>
    public class Autotrac
    {
        /// <summary>
        /// Event log name and source, passed to every GravarLog call in the catch blocks.
        /// </summary>
        private String EventoWindowsLog;
        private String EventoWindowsFonte;
        /// <summary>
        /// Its GravaLog is handed to each Transacao, and its GravarLog records caught exceptions.
        /// </summary>
        LogIncluir log;
        public Autotrac(LogIncluir plog, string pEventoWindowsLog, string pEventoWindowsFonte)
        {
            this.EventoWindowsLog = pEventoWindowsLog;
            this.EventoWindowsFonte = pEventoWindowsFonte;
            this.log = plog;
        }

        /// <summary>
        /// Authorizes the vehicle with plate pPlaca on the API. It returns Sucesso false with a
        /// message at the first check that fails: vehicle not found, missing account code or
        /// antenna, missing configuration, failed validation, or no account or vehicle integration
        /// row.
        /// </summary>
        public RetRastreadora AutorizarVeiculo(int pGrupo, int pEmpresa, int pIdRastreadora, string pPlaca)
        {
            RetRastreadora retRastreadora = new RetRastreadora();            
            try
            {
                // The HTTP call also runs inside this using block, so the context stays open until
                // the API answers.
                using (Transacao tn = new Transacao())
                {
                    tn.SetProcedureLog(log.GravaLog);

                    #region Verifica informações de veiculo                    
                    veiculo veic = null;
                    using (veiculoRepositorio repVeic = new veiculoRepositorio(tn.getContext()))
                    {
                        // Only the first vehicle with this plate is used; if plates repeat, the
                        // repository's ordering decides which one.
                        veic = repVeic.Get(x => x.placa == pPlaca)?.FirstOrDefault();
                    }
                    if (veic == null)
                    {
                        retRastreadora.Sucesso = false;
                        retRastreadora.MensagemErro = "Processo Abortado! Veículo não encontrado.";
                        return retRastreadora;
                    }
                    // The account code and antenna number are the keys for the two integration
                    // lookups below, so an empty value aborts before any further query.
                    if (string.IsNullOrEmpty(veic.codigocontarastreadora))
                    {
                        retRastreadora.Sucesso = false;
                        retRastreadora.MensagemErro = "Processo Abortado! Código da Conta não informado no veículo.";
                        return retRastreadora;
                    }
                    if (string.IsNullOrEmpty(veic.numeroantena))
                    {
                        retRastreadora.Sucesso = false;
                        retRastreadora.MensagemErro = "Processo Abortado! Numero da antena não informado no veículo.";
                        return retRastreadora;
                    }
                    #endregion

                    #region Verifica Configurações Rastreadora
                    rastreadora_configuracao rastCfg = null;
                    using (rastreadora_configuracaoRepositorio repRastCfg = new rastreadora_configuracaoRepositorio(tn.getContext()))
                    {
                        // The configuration is chosen by the group, company and tracker triple;
                        // its id then scopes the account and vehicle lookups.
                        rastCfg = repRastCfg.Get(x => x.grupo == pGrupo && x.empresa == pEmpresa && x.idrastreadora == pIdRastreadora)?.FirstOrDefault();
                    }
                    if (rastCfg == null)
                    {
                        retRastreadora.Sucesso = false;
                        retRastreadora.MensagemErro = "Processo Abortado! Configurações da rastreadora não encontradas.";
                        return retRastreadora;
                    }

                    rastreadora_urlwebservice rastUrlWeb = null;
                    using (rastreadora_urlwebserviceRepositorio repRastCfg = new rastreadora_urlwebserviceRepositorio(tn.getContext()))
                    {
                        // The URL row is found by tracker id alone, so every group and company
                        // using the same tracker shares one production URL. It may be null here;
                        // ValidacoesAutoTrac rejects a null row only for web-service connections.
                        rastUrlWeb = repRastCfg.Get(x => x.idrastreadora == pIdRastreadora)?.FirstOrDefault();
                    }

                    // The validation result replaces retRastreadora; on success it carries Sucesso
                    // true and gets its final message further down.
                    retRastreadora = ValidacoesAutoTrac(rastCfg, rastUrlWeb);
                    if (!retRastreadora.Sucesso)
                    {
                        return retRastreadora;
                    }
                    #endregion

                    String codigoConta = String.Empty;
                    String codigoIntegracaoVeiculo = String.Empty;

                    rastreadora_conta rastCta = null;
                    using (rastreadora_contaRepositorio repRastCta = new rastreadora_contaRepositorio(tn.getContext()))
                    {
                        // Maps the vehicle's own account code to the account's integration code,
                        // which is what goes into the accounts segment of the URL.
                        rastCta = repRastCta.Get(x => x.idrastcfg == rastCfg.id && x.codigoconta == veic.codigocontarastreadora)?.FirstOrDefault();
                    }
                    if (rastCta == null)
                    {
                        retRastreadora.Sucesso = false;
                        retRastreadora.MensagemErro = $"Processo Abortado! Placa: {veic.placa}, código conta: {veic.codigocontarastreadora}, nro da antena: {veic.numeroantena}, não foi possível identificar o código integração da conta.";
                        return retRastreadora;
                    }
                    codigoConta = rastCta.codigointegracao;

                    rastreadora_veiculo rastVeic = null;
                    using (rastreadora_veiculoRepositorio repRastCta = new rastreadora_veiculoRepositorio(tn.getContext()))
                    {
                        // The integration vehicle row must match the configuration, the account
                        // and the antenna; its codigointegracao, not the raw antenna number, is
                        // what the URL carries.
                        rastVeic = repRastCta.Get(x => x.idrastcfg == rastCfg.id && x.idrastcta == rastCta.id && x.numeroantena == veic.numeroantena)?.FirstOrDefault();
                    }
                    if (rastVeic == null)
                    {
                        retRastreadora.Sucesso = false;
                        retRastreadora.MensagemErro = $"Processo Abortado! Placa: {veic.placa}, código integração conta: {codigoConta}, nro da antena: {veic.numeroantena}, não foi possível identificar o código integração do veículo.";
                        return retRastreadora;
                    }
                    codigoIntegracaoVeiculo = rastVeic.codigointegracao;

                    // The vehicle integration code fills the antenna parameter of the wrapper,
                    // giving a POST to {url}/v1/accounts/{account code}/authorizedvehicle/{vehicle
                    // code}.
                    retornoWSAutoTrac retAutotrac = AutorizarVeiculo(codigoConta, codigoIntegracaoVeiculo, veic.cnpjcpfcodigorastreador, rastUrlWeb.urlproducao, rastCfg);
                    // On API failure, the wrapper's message (status, body, reason phrase) becomes
                    // the caller's message.
                    if (retAutotrac.erro)
                    {
                        retRastreadora.Sucesso = false;
                        retRastreadora.MensagemErro = retAutotrac.mensagem;
                    }
                    else
                    {
                        retRastreadora.Sucesso = true;
                        retRastreadora.MensagemErro = "Sucesso!!";
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception from the database or from the blocking HTTP call lands here. It is
                // logged under the type name plus the method name, and its message is returned, so
                // callers never receive a thrown exception.
                log.GravarLog(enuTipoLog.Error, this.ToString() + ".AutorizarVeiculo",
                    e, true, this.EventoWindowsLog,
                    this.EventoWindowsFonte);

                retRastreadora.Sucesso = false;
                retRastreadora.MensagemErro = e.Message.ToString();
            }

            return retRastreadora;
        }

        /// <summary>
        /// Repeats AutorizarVeiculo step for step, with the same lookups and messages, but ends
        /// with a DELETE to the same authorizedvehicle URL.
        /// </summary>
        public RetRastreadora RemoverAutorizarVeiculo(int pGrupo, int pEmpresa, int pIdRastreadora, string pPlaca)
        {
            RetRastreadora retRastreadora = new RetRastreadora();
            try
            {
                using (Transacao tn = new Transacao())
                {
                    tn.SetProcedureLog(log.GravaLog);

                    #region Verifica informações de veiculo                    
                    veiculo veic = null;
                    using (veiculoRepositorio repVeic = new veiculoRepositorio(tn.getContext()))
                    {
                        veic = repVeic.Get(x => x.placa == pPlaca)?.FirstOrDefault();
                    }
                    if (veic == null)
                    {
                        retRastreadora.Sucesso = false;
                        retRastreadora.MensagemErro = "Processo Abortado! Veículo não encontrado.";
                        return retRastreadora;
                    }
                    if (string.IsNullOrEmpty(veic.codigocontarastreadora))
                    {
                        retRastreadora.Sucesso = false;
                        retRastreadora.MensagemErro = "Processo Abortado! Código da Conta não informado no veículo.";
                        return retRastreadora;
                    }
                    if (string.IsNullOrEmpty(veic.numeroantena))
                    {
                        retRastreadora.Sucesso = false;
                        retRastreadora.MensagemErro = "Processo Abortado! Numero da antena não informado no veículo.";
                        return retRastreadora;
                    }
                    #endregion

                    #region Verifica Configurações Rastreadora
                    rastreadora_configuracao rastCfg = null;
                    using (rastreadora_configuracaoRepositorio repRastCfg = new rastreadora_configuracaoRepositorio(tn.getContext()))
                    {
                        rastCfg = repRastCfg.Get(x => x.grupo == pGrupo && x.empresa == pEmpresa && x.idrastreadora == pIdRastreadora)?.FirstOrDefault();
                    }
                    if (rastCfg == null)
                    {
                        retRastreadora.Sucesso = false;
                        retRastreadora.MensagemErro = "Processo Abortado! Configurações da rastreadora não encontradas.";
                        return retRastreadora;
                    }

                    rastreadora_urlwebservice rastUrlWeb = null;
                    using (rastreadora_urlwebserviceRepositorio repRastCfg = new rastreadora_urlwebserviceRepositorio(tn.getContext()))
                    {
                        rastUrlWeb = repRastCfg.Get(x => x.idrastreadora == pIdRastreadora)?.FirstOrDefault();
                    }

                    retRastreadora = ValidacoesAutoTrac(rastCfg, rastUrlWeb);
                    if (!retRastreadora.Sucesso)
                    {
                        return retRastreadora;
                    }
                    #endregion

                    String codigoConta = String.Empty;
                    String codigoIntegracaoVeiculo = String.Empty;

                    rastreadora_conta rastCta = null;
                    using (rastreadora_contaRepositorio repRastCta = new rastreadora_contaRepositorio(tn.getContext()))
                    {
                        rastCta = repRastCta.Get(x => x.idrastcfg == rastCfg.id && x.codigoconta == veic.codigocontarastreadora)?.FirstOrDefault();
                    }
                    if (rastCta == null)
                    {
                        retRastreadora.Sucesso = false;
                        retRastreadora.MensagemErro = $"Processo Abortado! Placa: {veic.placa}, código conta: {veic.codigocontarastreadora}, nro da antena: {veic.numeroantena}, não foi possível identificar o código integração da conta.";
                        return retRastreadora;
                    }
                    codigoConta = rastCta.codigointegracao;

                    rastreadora_veiculo rastVeic = null;
                    using (rastreadora_veiculoRepositorio repRastCta = new rastreadora_veiculoRepositorio(tn.getContext()))
                    {
                        rastVeic = repRastCta.Get(x => x.idrastcfg == rastCfg.id && x.idrastcta == rastCta.id && x.numeroantena == veic.numeroantena)?.FirstOrDefault();
                    }
                    if (rastVeic == null)
                    {
                        retRastreadora.Sucesso = false;
                        retRastreadora.MensagemErro = $"Processo Abortado! Placa: {veic.placa}, código integração conta: {codigoConta}, nro da antena: {veic.numeroantena}, não foi possível identificar o código integração do veículo.";
                        return retRastreadora;
                    }
                    codigoIntegracaoVeiculo = rastVeic.codigointegracao;

                    // Same URL as authorization, sent as DELETE.
                    retornoWSAutoTrac retAutotrac = RemoverAutorizarVeiculo(codigoConta, codigoIntegracaoVeiculo, veic.cnpjcpfcodigorastreador, rastUrlWeb.urlproducao, rastCfg);
                    if (retAutotrac.erro)
                    {
                        retRastreadora.Sucesso = false;
                        retRastreadora.MensagemErro = retAutotrac.mensagem;
                        // This early return gives the same result as falling through to the final
                        // return.
                        return retRastreadora;
                    }
                    else
                    {
                        retRastreadora.Sucesso = true;
                        retRastreadora.MensagemErro = "Sucesso!!";
                    }
                }
            }
            catch (Exception e)
            {
                log.GravarLog(enuTipoLog.Error, this.ToString() + ".RemoverAutorizarVeiculo",
                    e, true, this.EventoWindowsLog,
                    this.EventoWindowsFonte);

                retRastreadora.Sucesso = false;
                retRastreadora.MensagemErro = e.Message.ToString();
            }

            return retRastreadora;
        }

        /// <summary>
        /// Lists the accounts reachable with the configured credentials; needs only the
        /// configuration and URL rows, no vehicle.
        /// </summary>
        public RetRastreadora BuscarContasRastreadora(int pGrupo, int pEmpresa, int pIdRastreadora)
        {
            RetRastreadora retRastreadora = new RetRastreadora();            
            try
            {
                using (Transacao tn = new Transacao())
                {
                    tn.SetProcedureLog(log.GravaLog);

                    #region Verifica Configurações Rastreadora
                    rastreadora_configuracao rastCfg = null;
                    using (rastreadora_configuracaoRepositorio repRastCfg = new rastreadora_configuracaoRepositorio(tn.getContext()))
                    {
                        rastCfg = repRastCfg.Get(x => x.grupo == pGrupo && x.empresa == pEmpresa && x.idrastreadora == pIdRastreadora)?.FirstOrDefault();
                    }
                    if (rastCfg == null)
                    {
                        retRastreadora.Sucesso = false;
                        retRastreadora.MensagemErro = "Processo Abortado! Configurações da rastreadora não encontradas.";
                        return retRastreadora;
                    }

                    rastreadora_urlwebservice rastUrlWeb = null;
                    using (rastreadora_urlwebserviceRepositorio repRastCfg = new rastreadora_urlwebserviceRepositorio(tn.getContext()))
                    {
                        rastUrlWeb = repRastCfg.Get(x => x.idrastreadora == pIdRastreadora)?.FirstOrDefault();
                    }

                    retRastreadora = ValidacoesAutoTrac(rastCfg, rastUrlWeb);
                    if (!retRastreadora.Sucesso)
                    {
                        return retRastreadora;
                    }
                    #endregion

                    // With neither account nor main segment, the request is a GET to
                    // {url}/v1/accounts.
                    retornoWSAutoTrac retAutotrac = BuscarContasRastreadora(null, rastUrlWeb.urlproducao, rastCfg);
                    if (retAutotrac.erro)
                    {
                        retRastreadora.Sucesso = false;
                        retRastreadora.MensagemErro = retAutotrac.mensagem;
                    }
                    else
                    {
                        retRastreadora.Sucesso = true;
                        retRastreadora.MensagemErro = "Sucesso!!";
                        // An empty body leaves the message as just "Sucesso!!".
                        if (!string.IsNullOrEmpty(retAutotrac.xmlRetorno))
                        {
                            JavaScriptSerializer serializer = new JavaScriptSerializer();
                            // The body is deserialized as a JSON list of accounts; a parse failure
                            // throws into the catch below, and the call then reports failure.
                            List<retBuscarContasRastreadora> respContas = serializer.Deserialize<List<retBuscarContasRastreadora>>(retAutotrac.xmlRetorno);
                            if (respContas != null && respContas.Count() > 0)
                            {
                                // Each account is appended on its own line after "Sucesso!!". With
                                // two accounts, the message has three lines: the success text,
                                // then one "Code: ..., Name: ..., FamilyDescription: ..., Number:
                                // ...." line per account.
                                respContas.ForEach(x => retRastreadora.MensagemErro += $"{Environment.NewLine}Code: {x.Code}, Name: {x.Name}, FamilyDescription: {x.FamilyDescription}, Number: {x.Number}.");
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                log.GravarLog(enuTipoLog.Error, this.ToString() + ".BuscarContasRastreadora",
                    e, true, this.EventoWindowsLog,
                    this.EventoWindowsFonte);

                retRastreadora.Sucesso = false;
                retRastreadora.MensagemErro = e.Message.ToString();
            }

            return retRastreadora;
        }

        /// <summary>
        /// Queries the vehicles of one account, placing pCodigoConta in the URL as given, without
        /// mapping it through rastreadora_conta as the vehicle methods do.
        /// </summary>
        public RetRastreadora BuscarVeiculoContaRastreadora(int pGrupo, int pEmpresa, int pIdRastreadora, string pCodigoConta)
        {
            RetRastreadora retRastreadora = new RetRastreadora();
            try
            {
                using (Transacao tn = new Transacao())
                {
                    tn.SetProcedureLog(log.GravaLog);

                    // Checked before any query, so an empty code costs no database read.
                    if (string.IsNullOrEmpty(pCodigoConta))
                    {
                        retRastreadora.Sucesso = false;
                        retRastreadora.MensagemErro = "Processo Abortado! Código da Conta não informado.";
                        return retRastreadora;
                    }

                    #region Verifica Configurações Rastreadora
                    rastreadora_configuracao rastCfg = null;
                    using (rastreadora_configuracaoRepositorio repRastCfg = new rastreadora_configuracaoRepositorio(tn.getContext()))
                    {
                        rastCfg = repRastCfg.Get(x => x.grupo == pGrupo && x.empresa == pEmpresa && x.idrastreadora == pIdRastreadora)?.FirstOrDefault();
                    }
                    if (rastCfg == null)
                    {
                        retRastreadora.Sucesso = false;
                        retRastreadora.MensagemErro = "Processo Abortado! Configurações da rastreadora não encontradas.";
                        return retRastreadora;
                    }

                    rastreadora_urlwebservice rastUrlWeb = null;
                    using (rastreadora_urlwebserviceRepositorio repRastCfg = new rastreadora_urlwebserviceRepositorio(tn.getContext()))
                    {
                        rastUrlWeb = repRastCfg.Get(x => x.idrastreadora == pIdRastreadora)?.FirstOrDefault();
                    }

                    retRastreadora = ValidacoesAutoTrac(rastCfg, rastUrlWeb);
                    if (!retRastreadora.Sucesso)
                    {
                        return retRastreadora;
                    }
                    #endregion

                    // Sends a GET to {url}/v1/accounts/{pCodigoConta}/vehicles. Only the success
                    // flag or the API error text reaches the caller; the body in retAutotrac is
                    // not copied into retRastreadora.
                    retornoWSAutoTrac retAutotrac = BuscarVeiculoContaRastreadora(pCodigoConta, null, rastUrlWeb.urlproducao, rastCfg);
                    if (retAutotrac.erro)
                    {
                        retRastreadora.Sucesso = false;
                        retRastreadora.MensagemErro = retAutotrac.mensagem;
                    }
                    else
                    {
                        retRastreadora.Sucesso = true;
                        retRastreadora.MensagemErro = "Sucesso!!";
                    }
                }
            }
            catch (Exception e)
            {
                log.GravarLog(enuTipoLog.Error, this.ToString() + ".BuscarVeiculoContaRastreadora",
                    e, true, this.EventoWindowsLog,
                    this.EventoWindowsFonte);

                retRastreadora.Sucesso = false;
                retRastreadora.MensagemErro = e.Message.ToString();
            }

            return retRastreadora;
        }

        /// <summary>
        /// Checks that a configuration is usable for the API before any call. Sucesso starts false,
        /// so every early return is a failure, and it is set true only after all checks pass.
        /// pRastCfg must be non-null; each caller checks that before calling.
        /// </summary>
        private RetRastreadora ValidacoesAutoTrac(rastreadora_configuracao pRastCfg, rastreadora_urlwebservice pRastUrlWeb)
        {
            RetRastreadora retRastreadora = new RetRastreadora();
            retRastreadora.Sucesso = false;

            // Only connection types 1 and 5 are accepted; any other value is rejected before the
            // type-specific checks.
            List<int> listTipoConexaoHomologada = new List<int>();
            listTipoConexaoHomologada.Add(1); //SqlServer
            listTipoConexaoHomologada.Add(5); //Web Services

            if (!listTipoConexaoHomologada.Contains(pRastCfg.tiposervidorintegracao))
            {
                retRastreadora.MensagemErro = $"Tipo de conexão não homologada para rastreadora autotrac.";
                return retRastreadora;
            }
            else
            {
                // Type 1 requires a host and a database name but does not look at the URL row.
                if (pRastCfg.tiposervidorintegracao == 1)
                {
                    if (String.IsNullOrEmpty(pRastCfg.hostbancodados))
                    {
                        retRastreadora.MensagemErro = $"Host para acesso ao banco de dados sqlServer da autotrac não definido.";
                        return retRastreadora;
                    }
                    if (String.IsNullOrEmpty(pRastCfg.nomebancodados))
                    {
                        retRastreadora.MensagemErro = $"nome para acesso ao banco de dados sqlServer da autotrac não definido.";
                        return retRastreadora;
                    }
                }
                else
                {
                   
                    // For type 5 the filapositronposicao column holds the API key, which
                    // requestATICAPI sends as the Ocp-Apim-Subscription-Key header.
                    if (string.IsNullOrEmpty(pRastCfg.filapositronposicao))
                    {
                        retRastreadora.MensagemErro = $"Chave do ATIC API não definida nas configurações da rastreadora.";
                        return retRastreadora;
                    }
                    // This is the only null check on the URL row, so a null row is rejected only
                    // for type 5.
                    if (pRastUrlWeb == null || string.IsNullOrEmpty(pRastUrlWeb.urlproducao))
                    {
                        retRastreadora.MensagemErro = $"Url webservice autotrac não definida.";
                        return retRastreadora;
                    }
                }
            }
            // User and password are required for both types; requestATICAPI puts them in the
            // Authorization header.
            if (String.IsNullOrEmpty(pRastCfg.usuario) || String.IsNullOrEmpty(pRastCfg.senha))
            {
                retRastreadora.MensagemErro = $"Usuário ou senha não definida nas configurações da rastreadora.";
                return retRastreadora;
            }

            retRastreadora.Sucesso = true;
            return retRastreadora;
        }

        /// <summary>
        /// Values start at 1, so default(MetodoRequisicaoWS), which is 0, matches no branch in
        /// requestATICAPI and produces its "método não homologado" error.
        /// </summary>
        public enum MetodoRequisicaoWS
        {
            Get = 1,
            Post = 2,
            Delete = 3
        }

        /// <summary>
        /// Outcome of one API call: erro flags failure, mensagem holds the error text, xmlEnvio the
        /// URL that was built and xmlRetorno the response body as text.
        /// </summary>
        public class retornoWSAutoTrac
        {
            public bool erro { get; set; }
            public string mensagem { get; set; }
            public string xmlEnvio { get; set; }
            public string xmlRetorno { get; set; }
        }

        /// <summary>
        /// Builds the request URL, sends it with the verb chosen by pMetodoRequisicaoWS and returns
        /// the outcome. It does not throw: any exception becomes erro true with the message, inner
        /// exception and stack trace.
        /// </summary>
        public async Task<retornoWSAutoTrac> requestATICAPI(
            string pCodigoConta, string pNumeroAntena, string pMetodo, DateTime? pDataInicial, DateTime? pDataFinal, 
            bool pUltimoRegistro, string pCnpjCpfCodigoRastreadora, string pUrlWebService,
            rastreadora_configuracao rastCfg, string pMetodoPrincipal = "vehicles", MetodoRequisicaoWS pMetodoRequisicaoWS = MetodoRequisicaoWS.Get)
        {
            retornoWSAutoTrac retornoWS = new retornoWSAutoTrac();            
            try
            {
                CultureInfo culture = new CultureInfo("pt-BR");

                bool paramAdicionado = false;
                // Path segments nest in a fixed order: account, main segment, antenna, then
                // method. The antenna is added only when a main segment exists, and the method
                // only when an antenna exists. Example: account "123", main "vehicles", antenna
                // "456", method "positions", last true gives
                // {url}/v1/accounts/123/vehicles/456/positions?_last=TRUE.
                string pUrlEnvioServico = $"{pUrlWebService}/v1/accounts";
                
                if (!string.IsNullOrEmpty(pCodigoConta))
                {
                    pUrlEnvioServico += $"/{pCodigoConta}";
                }
                if(!string.IsNullOrEmpty(pMetodoPrincipal))
                {
                    pUrlEnvioServico += $"/{pMetodoPrincipal}";
                    if (!string.IsNullOrEmpty(pNumeroAntena))
                    {
                        pUrlEnvioServico += $"/{pNumeroAntena}";
                        if(!string.IsNullOrEmpty(pMetodo))
                        { 
                            pUrlEnvioServico += $"/{pMetodo}";
                        }
                    }
                }

                // paramAdicionado tracks whether the query string has started, so the first
                // parameter gets "?" and later ones "&". With both dates and last set, the order
                // is _dateTimeFrom, _dateTimeTo, _last.
                if (pDataInicial.HasValue)
                {
                    if (paramAdicionado)
                    {
                        pUrlEnvioServico += $"&";
                    }
                    else
                    {
                        pUrlEnvioServico += $"?";
                    }
                    paramAdicionado = true;
                    // The format puts a literal T between date and time, with no fractional
                    // seconds or offset; the pt-BR culture supplies ':' as the time separator.
                    pUrlEnvioServico += $"_dateTimeFrom={pDataInicial.Value.ToString("yyyy-MM-ddTHH:mm:ss", culture)}";
                }
                if (pDataFinal.HasValue)
                {
                    if (paramAdicionado)
                    {
                        pUrlEnvioServico += $"&";
                    }
                    else
                    {
                        pUrlEnvioServico += $"?";
                    }
                    paramAdicionado = true;
                    pUrlEnvioServico += $"_dateTimeTo={pDataFinal.Value.ToString("yyyy-MM-ddTHH:mm:ss", culture)}";
                }
                if (pUltimoRegistro)
                {
                    if (paramAdicionado)
                    {
                        pUrlEnvioServico += $"&";
                    }
                    else
                    {
                        pUrlEnvioServico += $"?";
                    }
                    paramAdicionado = true;
                    pUrlEnvioServico += $"_last=TRUE";
                }

                // Recorded before sending, so the URL is in the result even when the call fails.
                retornoWS.xmlEnvio = pUrlEnvioServico;

                // A new client is created per call; both headers are default headers, so they go
                // on whichever request is sent below.
                var client = new HttpClient();                
                client.DefaultRequestHeaders.Add("Ocp-Apim-Subscription-Key", rastCfg.filapositronposicao);
                client.DefaultRequestHeaders.Add("Authorization", $"Basic {rastCfg.usuario}:{rastCfg.senha}");
                HttpResponseMessage response;
                if (pMetodoRequisicaoWS == MetodoRequisicaoWS.Get)
                {
                    var request = new HttpRequestMessage(HttpMethod.Get, pUrlEnvioServico);
                    response = await client.SendAsync(request);                    
                }
                else if (pMetodoRequisicaoWS == MetodoRequisicaoWS.Post)
                {
                    // The POST has no body; the URL alone identifies the account and vehicle.
                    response = await client.PostAsync(pUrlEnvioServico, null);
                }
                else if (pMetodoRequisicaoWS == MetodoRequisicaoWS.Delete)
                {                     
                    response = await client.DeleteAsync(pUrlEnvioServico);
                }
                else
                {
                    retornoWS.erro = true;
                    retornoWS.mensagem = $"Processo Abortado! Método de requisição não homologado.";
                    return retornoWS;
                }
                
                // For a non-success status, the body is read as text and wrapped with the status
                // code, reason phrase and request into the message.
                if (!response.IsSuccessStatusCode)
                {
                    String respError = await response.Content.ReadAsStringAsync();
                    retornoWS.erro = true;
                    if (String.IsNullOrEmpty(respError))
                    {
                        // pMetodo is named in the message; for calls where it is null, such as
                        // authorization, that part is empty.
                        retornoWS.mensagem = $"Não foi possível consumir o Web Service {pMetodo} - status code: {response.StatusCode}, ReasonPhrase: {response.ReasonPhrase}, RequestMessage: {response.RequestMessage}.";                    
                    }
                    else
                    {
                        // Surrounding double quotes, as a JSON string body has, are trimmed from
                        // the body before it goes into the message.
                        retornoWS.mensagem = $"Não foi possível consumir o Web Service {pMetodo} - status code: {response.StatusCode}, RetornoWS: {respError.TrimStart('"').TrimEnd('"')}, ReasonPhrase: {response.ReasonPhrase}, RequestMessage: {response.RequestMessage}.";
                    }
                    return retornoWS;
                }
                retornoWS.erro = false;
                // The body is stored only on success; on failure xmlRetorno stays null.
                retornoWS.xmlRetorno = await response.Content.ReadAsStringAsync();
            }
            catch (Exception e)
            {
                // Each part is checked for null so the message can always be built.
                String strMessage = e.Message == null ? "" : e.Message.ToString();
                String strInnerException = e.InnerException == null ? "" : e.InnerException.ToString();
                String strStackTrace = e.StackTrace == null ? "" : e.StackTrace.ToString();

                var connString = ConfigurationManager.ConnectionStrings["ConnDB"].ConnectionString;

                retornoWS.erro = true;
                retornoWS.mensagem = $"Message: {strMessage}," + Environment.NewLine + $" InnerException: {strInnerException}," + Environment.NewLine + $" StackTrace: {strStackTrace}.";
            }

            return retornoWS;
        }

        /// <summary>
        /// Sends a GET for the latest position of one vehicle:
        /// {url}/v1/accounts/{account}/vehicles/{antenna}/positions?_last=TRUE, blocking on the
        /// task through .Result.
        /// </summary>
        public retornoWSAutoTrac ConsultarPosicao(string pCodigoConta, string pNumeroAntena, string pCnpjCpfCodigoRastreadora, string pUrlWebService,
            rastreadora_configuracao pRastCfg)
        {
            return requestATICAPI(pCodigoConta, pNumeroAntena, "positions", null, null, true, pCnpjCpfCodigoRastreadora, pUrlWebService, pRastCfg, "vehicles", MetodoRequisicaoWS.Get).Result;
        }

        /// <summary>
        /// Sends a GET for one vehicle's returnmessages, filtered by the optional date range; with
        /// neither date set, no query string is added.
        /// </summary>
        public retornoWSAutoTrac ConsultarMacros(string pCodigoConta, string pNumeroAntena, DateTime? pDataInicial, DateTime? pDataFinal, string pCnpjCpfCodigoRastreadora, string pUrlWebService,
            rastreadora_configuracao pRastCfg)
        {
            return requestATICAPI(pCodigoConta, pNumeroAntena, "returnmessages", pDataInicial, pDataFinal, false, pCnpjCpfCodigoRastreadora, pUrlWebService, pRastCfg, "vehicles", MetodoRequisicaoWS.Get).Result;
        }

        /// <summary>
        /// Sends a POST to {url}/v1/accounts/{account}/authorizedvehicle/{antenna}; pMetodo is
        /// null, so nothing follows the antenna segment.
        /// </summary>
        public retornoWSAutoTrac AutorizarVeiculo(string pCodigoConta, string pNumeroAntena, string pCnpjCpfCodigoRastreadora, string pUrlWebService,
            rastreadora_configuracao pRastCfg)
        {
            return requestATICAPI(pCodigoConta, pNumeroAntena, null, null, null, false, pCnpjCpfCodigoRastreadora, pUrlWebService, pRastCfg, "authorizedvehicle", MetodoRequisicaoWS.Post).Result;
        }

        /// <summary>
        /// Same URL as AutorizarVeiculo, sent as DELETE.
        /// </summary>
        public retornoWSAutoTrac RemoverAutorizarVeiculo(string pCodigoConta, string pNumeroAntena, string pCnpjCpfCodigoRastreadora, string pUrlWebService,
            rastreadora_configuracao pRastCfg)
        {
            return requestATICAPI(pCodigoConta, pNumeroAntena, null, null, null, false, pCnpjCpfCodigoRastreadora, pUrlWebService, pRastCfg, "authorizedvehicle", MetodoRequisicaoWS.Delete).Result;
        }

        /// <summary>
        /// With account and main segment both null, the URL is just {url}/v1/accounts.
        /// </summary>
        public retornoWSAutoTrac BuscarContasRastreadora(string pCnpjCpfCodigoRastreadora, string pUrlWebService,
            rastreadora_configuracao pRastCfg)
        {
            return requestATICAPI(null, null, null ,null, null, false, pCnpjCpfCodigoRastreadora, pUrlWebService, pRastCfg, null, MetodoRequisicaoWS.Get).Result;
        }

        /// <summary>
        /// Sends a GET to {url}/v1/accounts/{account}/vehicles; with no antenna, no further segment
        /// is added.
        /// </summary>
        public retornoWSAutoTrac BuscarVeiculoContaRastreadora(string pCodigoConta, string pCnpjCpfCodigoRastreadora, string pUrlWebService,
            rastreadora_configuracao pRastCfg)
        {
            return requestATICAPI(pCodigoConta, null, null, null, null, false, pCnpjCpfCodigoRastreadora, pUrlWebService, pRastCfg, "vehicles", MetodoRequisicaoWS.Get).Result;
        }
    }
}
