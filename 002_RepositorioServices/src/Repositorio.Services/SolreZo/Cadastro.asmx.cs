/*
 * Looks up geographic and registration data through external HTTP services and maps the replies
 * into the program's entity objects. Geocoding runs inside a database transaction: APIGeoCode
 * reads the Google Geocoding settings for a group and company from a database function and calls a
 * processing function with the settings id. It then builds an address or lat/lng query, parses the
 * XML reply and fills a Localizacao; Localizacao and BuscaLatLong open the transaction and call
 * it. Cadastros and ConsultaCEP each issue one JSON GET and deserialize the reply. Most failures
 * are logged and become an error flag and message on the result (or null from Localizacao), except
 * in ConsultaCEP, which has no catch.
 */
using System;
using System.Data.Entity;
using System.Linq;
using System.Web.Services;
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Funcoes;
using Repositorio.Entidades.SolreZo.Cadastro;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
using Repositorio.Util;
using System.Net;
using System.Xml.Linq;
using Repositorio.Entidades.Funcoes;
using Newtonsoft.Json;
using System.Web.Script.Serialization;
using System.Text;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Repositorio.Services.SolreZo
{
    /// <summary>
    /// Keeps the event log names and system parameters per instance. The log field built from them
    /// is used by every method; BuscaLatLong swaps it for a transaction-bound logger, and later
    /// calls on the same instance keep using that one.
    /// </summary>
    public class Cadastro
    {
        #region Propriedades
        /// <summary>
        /// Windows event log name; it is passed with EventoWindowsFonte to the logger and to every
        /// error log call.
        /// </summary>
        private string EventoWindowsLog;
        private string EventoWindowsFonte;
        /// <summary>
        /// System parameters whose logDebug, logError, logWarning and logSQL flags configure the
        /// logger.
        /// </summary>
        private Maintenance.SolreZo ParametroSistema;
        private LogIncluir log;
        #endregion

        #region Construtores
        public Cadastro(Maintenance.SolreZo pParametroSistema, string pEventoWindowsLog, string pEventoWindowsFonte)
        {
            EventoWindowsLog = pEventoWindowsLog;
            EventoWindowsFonte = pEventoWindowsFonte;

            // A null pParametroSistema is replaced by a default built from the event log names.
            // ParametroSistema is therefore never null after construction, and the logger below
            // can read its flags.
            if (pParametroSistema == null)
                ParametroSistema = new Maintenance.SolreZo(EventoWindowsLog, EventoWindowsFonte);
            else
                ParametroSistema = pParametroSistema;

            // Logger with a null database context and level switches taken from ParametroSistema,
            // so it must be created after ParametroSistema is assigned.
            log = new LogIncluir(enuCodigoServico.SolreZo, EventoWindowsLog, EventoWindowsFonte
                                    , null, true, ParametroSistema.logDebug, ParametroSistema.logError, ParametroSistema.logWarning, ParametroSistema.logSQL);
        }
        #endregion

        #region BuscaLatLong
        /// <summary>
        /// Geocodes one address, or one coordinate pair when pAdressConsulta is empty, inside its
        /// own transaction. Any exception escaping APIGeoCode is logged and turns into a null
        /// result, so callers must check for null as well as for erro.
        /// </summary>
        public Localizacao Localizacao(int pGrupo
                                            , int pEmpresa
                                            , decimal pLatitude
                                            , decimal pLongitude
                                            , string pAdressConsulta = ""
                                            , string pComponentsConsulta = "")
        {
            try
            {
                using (Transacao t = new Transacao())
                {
                    // Routes the transaction's procedure logging to this instance's logger before
                    // any database function runs.
                    t.SetProcedureLog(log.GravaLog);
                    return APIGeoCode(t, pGrupo, pEmpresa, pLatitude, pLongitude, pAdressConsulta, pComponentsConsulta);
                }
            }
            catch (Exception ex)
            {
                log.GravarLog(enuTipoLog.Error, this.ToString() + ".BuscaLatLong", ex, true, EventoWindowsLog, EventoWindowsFonte);
                return null;
            }

        }

        /// <summary>
        /// Geocodes each item's endereco in place and returns the same list. Coordinates are passed
        /// as zero, so an item with an empty address makes APIGeoCode query latlng=0,0.
        /// </summary>
        public List<BuscaLatLong> BuscaLatLong(List<BuscaLatLong> buscaLatLongList)
        {
            try
            {
                using (Transacao t = new Transacao())
                {
                    // Replaces the shared log field with a logger bound to this transaction's
                    // context, with every flag false. The replacement stays on the instance after
                    // the method returns, and the catch below also uses it.
                    log = new LogIncluir(enuCodigoServico.SolreZo, EventoWindowsLog, EventoWindowsFonte,
                                            t.getContext(),
                                            false, false, false, false, false);

                    t.SetProcedureLog(log.GravaLog);

                    foreach (BuscaLatLong item in buscaLatLongList)
                    {
                        // Group and company 0 are used for the settings lookup. An exception here
                        // ends the loop, for example a null endereco failing at the Split that
                        // comes before APIGeoCode's try. The catch then returns the list with only
                        // the earlier items updated.
                        Localizacao pBuscaLatLong = APIGeoCode(t, 0, 0, 0, 0, item.endereco);

                        item.erro = pBuscaLatLong.erro;
                        item.latitude = pBuscaLatLong.latitude;
                        item.longitude = pBuscaLatLong.longitude;
                    }
                }
                return buscaLatLongList;

            }
            catch (Exception ex)
            {
                log.GravarLog(enuTipoLog.Error, this.ToString() + ".BuscaLatLong", ex, true, EventoWindowsLog, EventoWindowsFonte);
                return buscaLatLongList;
            }

        }

        #region APIGeoCode
        /// <summary>
        /// Returns a Localizacao in every handled case. Early returns for missing settings, a
        /// missing URL or a non-OK status carry erro and mensagem; a successful reply fills the
        /// address parts and coordinates. pAdressConsulta is comma separated, and its parts drive
        /// the country filter, the CENTRO prefix and the city match at index 3. The caller's
        /// transaction supplies the database context for both settings functions.
        /// </summary>
        public Localizacao APIGeoCode(Repositorio.DAL.Contexto.Transacao pTransacao
                                        , int pGrupo
                                        , int pEmpresa
                                        , decimal pLatitude
                                        , decimal pLongitude
                                        , string pAdressConsulta = ""
                                        , string pComponentsConsulta = "")
        {
            Localizacao vLocalizacao = new Localizacao();
            XDocument xdoc = null;
            string url = "";
            XElement resultNode = null;
            vLocalizacao.erro = false;
            // Split once from the original address, so later rewrites of pAdressConsulta do not
            // change procuraCidade. A null address throws here, outside the try.
            var procuraCidade = pAdressConsulta.Split(',');

            try
            {
                #region Consultando Configurações do Google API Geocode
                fnc_googleapigeocode_retornar vfnc_googleapigeocode_retornar = null;
                using (var r = new fnc_googleapigeocode_retornarFuncao(pTransacao.getContext()))
                {
                    // Settings for the group and company. A null result or its erro flag aborts
                    // before any HTTP request is made.
                    vfnc_googleapigeocode_retornar = r.Executar(1, pGrupo, pEmpresa);
                }
                if (vfnc_googleapigeocode_retornar == null)
                {
                    vLocalizacao.erro = true;
                    vLocalizacao.mensagem = "Processo Abortado! Ocorreu um erro ao carregar as configurações do Google APIGeocode.";
                    return vLocalizacao;
                }
                if (vfnc_googleapigeocode_retornar.erro)
                {
                    vLocalizacao.erro = true;
                    vLocalizacao.mensagem = vfnc_googleapigeocode_retornar.mensagem;
                    return vLocalizacao;
                }
                #endregion

                #region Incrementando no Log do Google API Geocode
                string vComputador = null;
                // The host name is optional: a lookup failure is ignored and null is passed on.
                try { vComputador = System.Net.Dns.GetHostName().ToString(); } catch { }
                fnc_googleapigeocode_processar vfnc_googleapigeocode_processar = null;
                using (var r = new fnc_googleapigeocode_processarFuncao(pTransacao.getContext()))
                {
                    // Runs with the settings id before the request; .Value throws if the id is
                    // null, and the outer catch handles it. The checks that follow set erro and
                    // mensagem without returning, so the request still runs and a set erro flag
                    // remains in the final result.
                    vfnc_googleapigeocode_processar = r.Executar(1
                                                                , 0
                                                                , 0
                                                                , vfnc_googleapigeocode_retornar.idgoogleapigeocode.Value
                                                                , "SolreZo"
                                                                , "APIGeocode"
                                                                , null
                                                                , vComputador);
                }
                if (vfnc_googleapigeocode_retornar == null)
                {
                    vLocalizacao.erro = true;
                    vLocalizacao.mensagem = "Processo Abortado! Ocorreu um erro ao atualizar o consumo do Google APIGeocode.";
                }
                if (vfnc_googleapigeocode_processar.erro)
                {
                    vLocalizacao.erro = true;
                    vLocalizacao.mensagem = vfnc_googleapigeocode_retornar.mensagem;
                }
                #endregion

                #region Google API Geocode Consulta
                string vUrlGoogle = "", vKeyGoogleApi = "", vProcuraCidadeGoogle = "", vTipoSaidaGoogle = "";

                if (string.IsNullOrEmpty(vfnc_googleapigeocode_retornar.urlgoogleapigeocode))
                {
                    vLocalizacao.erro = true;
                    vLocalizacao.mensagem = "URL do API Google não informada.";
                    return vLocalizacao;
                }
                else
                    vUrlGoogle = vfnc_googleapigeocode_retornar.urlgoogleapigeocode;

                // The key parameter is appended only when configured; without a key the URL has no
                // key= part.
                if (!string.IsNullOrEmpty(vfnc_googleapigeocode_retornar.chaveapigoogle))
                {
                    vKeyGoogleApi = "&key=" + vfnc_googleapigeocode_retornar.chaveapigoogle;
                }

                // When no explicit components are given and the last address part is BRA or BR,
                // the country is sent as a components filter and removed from the address.
                // Example: "Rua A,10,Centro,Campinas,BR" becomes address "Rua
                // A,10,Centro,Campinas" with &components=country:BR. Leading empty parts are
                // dropped by this rebuild.
                if (string.IsNullOrEmpty(pComponentsConsulta))
                {
                    if (procuraCidade[procuraCidade.Count() - 1] == "BRA" || procuraCidade[procuraCidade.Count() - 1] == "BR")
                    {

                        vProcuraCidadeGoogle = "&components=country:BR";
                        pAdressConsulta = string.Empty;

                        for (int i = 0; i < procuraCidade.Count() - 1; i++)
                        {
                            if (string.IsNullOrEmpty(pAdressConsulta))
                                pAdressConsulta = procuraCidade[i];
                            else
                                pAdressConsulta = string.Format("{0},{1}", pAdressConsulta, procuraCidade[i]);
                        }
                    }
                }

                // An explicit components value replaces any country filter chosen above.
                if (!string.IsNullOrEmpty(pComponentsConsulta))
                    vProcuraCidadeGoogle = "&components=" + pComponentsConsulta;

                // A four-part address whose first part is empty gets CENTRO prepended:
                // ",Jardim,Campinas,SP" becomes "CENTRO,Jardim,Campinas,SP". The test uses the
                // original parts, so it also applies after the BR rewrite.
                if ((procuraCidade.Count() == 4) && string.IsNullOrEmpty(procuraCidade[0]))
                    pAdressConsulta = "CENTRO" + pAdressConsulta;

                // An empty address switches to reverse geocoding. decimal.ToString follows the
                // current culture, so a comma decimal separator is replaced: -23,5 becomes -23.5.
                // In the address form only spaces are replaced, with + (for example "Rua A"
                // becomes "Rua+A").
                if (string.IsNullOrEmpty(pAdressConsulta))
                    url = string.Format("{0}/xml?latlng={1},{2}{3}", vUrlGoogle, pLatitude.ToString().Replace(",", "."), pLongitude.ToString().Replace(",", "."), vKeyGoogleApi);
                else
                    url = string.Format("{0}/xml?address={1}{2}{3}", vUrlGoogle, pAdressConsulta.Replace(" ", "+"), vProcuraCidadeGoogle, vKeyGoogleApi);

                // The URL is stored before the call, so it is present on the result even when the
                // request or the parsing later fails.
                vLocalizacao.xmlEnvio = url;

                // Synchronous request; the response is disposed once the XML has been loaded into
                // memory. Network and HTTP errors throw and end in the outer catch.
                using (WebResponse wrGeoCodeResponse = WebRequest.Create(url).GetResponse())
                {
                    xdoc = XDocument.Load(wrGeoCodeResponse.GetResponseStream());
                }
                #endregion

                #region Tratando Retono Google API Geocode
                vLocalizacao.xmlRetorno = xdoc.Root.ToString();

                // A missing status element throws here and the outer catch handles it. Any status
                // other than OK, compared case-insensitively, returns with erro set.
                vTipoSaidaGoogle = xdoc.Element("GeocodeResponse").Element("status").Value ?? "";

                if (vTipoSaidaGoogle.ToUpper() != "OK")
                {
                    string vErrorMessage = "";
                    // error_message is optional; if it is absent, the exception is swallowed and
                    // an empty text is reported.
                    try { vErrorMessage = xdoc.Element("GeocodeResponse").Element("error_message").Value; } catch { }
                    vLocalizacao.erro = true;
                    vLocalizacao.mensagem = string.Format("Status: {0}," + Environment.NewLine + " Error Message: {1}", vTipoSaidaGoogle, vErrorMessage);
                    return vLocalizacao;
                }

                XElement results = xdoc.Element("GeocodeResponse");
                var vrows = results.Elements(); // Lista de Endereços

                // More than two children means the status plus at least two results. In that case
                // the result whose ADMINISTRATIVE_AREA_LEVEL_2 component matches the fourth
                // address part is chosen.
                if (vrows.Count() > 2)
                {
                    foreach (var row in vrows)
                    {
                        foreach (var node in row.Elements("address_component")
                                                .Select(el => el)
                                                )//Itera por todos os resultados buscando pela Cidade no Resulado que mais se parece com a busca(em requisições com nomes de cidade homonimos)
                        {
                            // Only the first type element of each component is compared.
                            if (node.Element("type").Value.ToUpper() == "ADMINISTRATIVE_AREA_LEVEL_2")
                            {
                                // Accents are stripped by decomposing to FormD and dropping
                                // non-spacing marks, so "São Paulo" becomes "Sao Paulo" before the
                                // case-insensitive comparison with procuraCidade[3].
                                var nomeCidadeGoogleSemAcento = new string(node.Element("long_name").Value.Normalize(System.Text.NormalizationForm.FormD)
                                                                                                            .Where(ch => System.Globalization.CharUnicodeInfo.GetUnicodeCategory(ch)
                                                                                                                != System.Globalization.UnicodeCategory.NonSpacingMark
                                                                                                                 ).ToArray());
                                if (procuraCidade.Length > 3 && nomeCidadeGoogleSemAcento.ToUpper() == procuraCidade[3].ToString().ToUpper()
                                    )//Busca o node correspondente ao resultado da busca na API
                                {
                                    resultNode = row;
                                    // break leaves only the component loop; the outer loop keeps
                                    // scanning results, so when several results match, the last
                                    // one is kept.
                                    break;
                                }
                            }
                        }
                    }
                }

                // Without a match the first result element is used. If there is none,
                // formatted_address below throws and the outer catch reports it.
                if (resultNode == null)
                    results = results.Element("result");
                else
                    results = resultNode;

                vLocalizacao.descricaoposicao = results.Element("formatted_address").Value;
                 var vrows1 = results.Descendants("address_component");

                if (vrows1 != null)
                {
                    foreach (var row in vrows1)
                    {
                        try
                        {
                            // Only the first type of each component selects the field; components
                            // whose first type is not listed are ignored.
                            switch (row.Element("type").Value)
                            {
                                case "country":
                                    vLocalizacao.pais = row.Element("short_name").Value;
                                    break;
                                case "administrative_area_level_1":
                                    vLocalizacao.uf = row.Element("short_name").Value;
                                    break;
                                case "administrative_area_level_2":
                                    vLocalizacao.cidade = row.Element("short_name").Value;
                                    break;
                                case "political":
                                    // A political component fills bairro only when its next two
                                    // sibling nodes are sublocality and sublocality_level_1, in
                                    // that order.
                                    if (row.Element("type").NextNode != null && XElement.Parse(row.Element("type").NextNode.ToString()).Value == "sublocality" &&
                                        row.Element("type").NextNode.NextNode != null && XElement.Parse(row.Element("type").NextNode.NextNode.ToString()).Value == "sublocality_level_1")
                                        vLocalizacao.bairro = row.Element("short_name").Value;
                                    break;
                                case "route":
                                    vLocalizacao.endereco = row.Element("long_name").Value;
                                    break;
                                case "street_number":
                                    vLocalizacao.numero = row.Element("short_name").Value;
                                    break;
                                case "postal_code":
                                    Regex rgx = new Regex("[^0-9]+");
                                    // Keeps digits only: "13010-001" becomes "13010001".
                                    vLocalizacao.cep = rgx.Replace(row.Element("short_name").Value, "");
                                    break;
                                default:
                                    break;
                            }
                        }
                        catch (Exception ex)
                        {
                            // A malformed component is logged and skipped, so the other fields are
                            // still filled.
                            log.GravarLog(enuTipoLog.Error, this.ToString() + ".APIGeoCode", ex, true, EventoWindowsLog, EventoWindowsFonte);
                        }
                    }

                    // Se precisar retornar mais informações da API GeoCode, verificar esse o Geometry
                    XElement element1 = results.Descendants("geometry").FirstOrDefault();
                    if (element1 != null)
                    {
                        XElement elementLocation = element1.Descendants("location").FirstOrDefault();
                        if (elementLocation != null)
                        {
                            // Coordinates are copied as the reply's text, not converted to
                            // numbers.
                            vLocalizacao.latitude = elementLocation.Element("lat").Value;
                            vLocalizacao.longitude = elementLocation.Element("lng").Value;
                        }
                    }
                }

                #endregion
            }
            catch (Exception ex)
            {
                // The result keeps whatever fields were already filled, including xmlEnvio and
                // possibly xmlRetorno, and mensagem carries the exception message.
                log.GravarLog(enuTipoLog.Error, this.ToString() + ".APIGeoCode", ex, true, EventoWindowsLog, EventoWindowsFonte);
                vLocalizacao.erro = true;
                vLocalizacao.mensagem = ex.Message;
            }
            return vLocalizacao;
        }
        #endregion
        #endregion

        #region Cadastros

        /// <summary>
        /// Queries a public CNPJ registry service, inserting cnpjCpfCodigo into the URL path as
        /// given, and maps the JSON reply to a Cadastro.
        /// </summary>
        public Repositorio.Entidades.SolreZo.Cadastro.Cadastro Cadastros(string cnpjCpfCodigo, string dataNascimento)
        {
            Repositorio.Entidades.SolreZo.Cadastro.Cadastro cadastro = new Repositorio.Entidades.SolreZo.Cadastro.Cadastro();
            try
            {
                #region API Receita
                string apiReceita = $@"https://www.receitaws.com.br/v1/cnpj/{cnpjCpfCodigo}/";

                string http_accepts1 = @"application/json";
                RestCliente restCliente = new RestCliente(apiReceita
                                                            , HttpVerb.GET
                                                            , http_accepts1,
                                                            null,
                                                            false);
                TipoClient tipoClient1 = TipoClient.Json;
                // Forces TLS 1.2 for this request. A null reply and a non-success situation are
                // handled separately below.
                RestRetorno restRetorno = restCliente.MakeRequest(tipoClient1, false, SecurityProtocolType.Tls12);

                #endregion
                if (restRetorno != null)
                {
                    if (restRetorno.situacao != SituacaoRetorno.Sucesso)
                    {
                        string logErro = string.Format("Processo Abortado! Erro: {0}", restRetorno.descricaoRetorno);
                        // The service's reply text goes only to the log; the caller gets a fixed
                        // message.
                        log.GravarLog(enuTipoLog.Error, this.ToString() + ".Cadastros", logErro, null);
                        cadastro.contemErro = true;
                        cadastro.descricaoErro = "Processo Abortado! Ocorreu um erro ao conectar ao WebService.";
                    }
                    else
                    {
                        JavaScriptSerializer ser = new JavaScriptSerializer();
                        CadastroReceita cadastroReceita = ser.Deserialize<CadastroReceita>(restRetorno.descricaoRetorno);
                        // The converted object replaces the preset one, so its error fields come
                        // from toCadastro.
                        cadastro =  cadastroReceita.toCadastro();
                    }
                }
                else
                {
                    cadastro.contemErro = true;
                    cadastro.descricaoErro = "Processo Abortado! Não foi possível obter o retorno do WebService.";
                }
            }
            catch (Exception ex)
            {
                #region LOG
                log.GravarLog(enuTipoLog.Error, this.ToString() + ".Cadastros", ex, true, EventoWindowsLog, EventoWindowsFonte);
                string logErrorMessage = (ex.Message == null ? "" : ex.Message.ToString());
                string logInnerException = (ex.InnerException == null ? "" : ex.InnerException.ToString());
                string logStackTrace = (ex.StackTrace == null ? "" : ex.StackTrace.ToString());
                #endregion

                cadastro.contemErro = true;
                // The caller receives the exception message, the inner exception and the stack
                // trace in descricaoErro.
                cadastro.descricaoErro = string.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2}", logErrorMessage, logInnerException, logStackTrace);
            }

            return cadastro;
        }

        #endregion

        #region ConsultaCEP
        /// <summary>
        /// Looks up a postal code through the ViaCEP JSON service. There is no try/catch, so
        /// exceptions from the request or from deserialization reach the caller.
        /// </summary>
        public CEP ConsultaCEP(string pCEP)
        {
            CEP cep = new CEP();

            #region API ViaCEP
            string http = @"https://viacep.com.br/";
            if (http.EndsWith(@"/"))
                http = http;
            else
                http += @"/";
            // pCEP is inserted as given: "01001000" gives ws/01001000/json/.
            http = http + "ws/" + pCEP + "/json/";

            string http_accepts1 = @"application/json";
            RestCliente restCliente = new RestCliente(http
                                                        , HttpVerb.GET
                                                        , http_accepts1,
                                                        null,
                                                        false);
            TipoClient tipoClient1 = TipoClient.Json;
            RestRetorno restRetorno = restCliente.MakeRequest(tipoClient1, false, SecurityProtocolType.Tls12);
            #endregion

            if (restRetorno != null)
            {
                if (restRetorno.situacao != SituacaoRetorno.Sucesso)
                {
                    string logErro = string.Format("Processo Abortado! Erro: {0}", restRetorno.descricaoRetorno);
                    log.GravarLog(enuTipoLog.Error, this.ToString() + ".ConsultaCEP", logErro, null);
                    cep.erro = true;
                    cep.mensagem = "Processo Abortado! Ocorreu um erro ao conectar ao WebService.";
                }
                else
                {
                    JavaScriptSerializer ser = new JavaScriptSerializer();
                    // Deserialization replaces the preset CEP, so erro takes its value from the
                    // JSON; mensagem is then set to Sucesso! in every case.
                    cep = ser.Deserialize<CEP>(restRetorno.descricaoRetorno);
                    cep.mensagem = "Sucesso!";
                }
            }
            else
            {
                cep.erro = true;
                cep.mensagem = "Processo Abortado! Não foi possível obter o retorno do WebService.";
            }

            return cep;
        }
        #endregion
    }
}
