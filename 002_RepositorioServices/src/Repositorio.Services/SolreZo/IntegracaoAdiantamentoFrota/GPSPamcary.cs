/*
 * Sends fleet-advance trip operations to the remote WSTransacional SOAP service and records the
 * results: inserting a trip, querying a parcel's status, and marking a parcel paid and then paying
 * it. Each public operation first loads the administrator and company configuration into shared
 * fields with CarregarConfiguracao, then builds an envelope object. That envelope is flattened by
 * reflection into key/value fieldTO pairs (GetFieldsTO2, MontarFieldTO) and sent through
 * Transmitir with a client certificate and an optional proxy. GeraRetornoWSAdm maps the response
 * fields into a retConsumoWS, and a Processar method turns that into success or failure. The raw
 * payloads (GravarArquivoWS) and the outcome (GravarRetornoWS) are written to
 * pagamentoeletronicofrete tables, and most failures come back as an unsuccessful result with a
 * message rather than an exception.
 */
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Funcoes;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota;
using Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.GPSPamcary;
using Repositorio.Entidades.Funcoes;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
using Repositorio.Services.WS.Pamcard;
using Repositorio.Util;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace Repositorio.Services.SolreZo.IntegracaoAdiantamentoFrota
{
    /// <summary>
    /// Instances keep state between calls: Configuracao, EmpresaConfiguracao and cURLWebService are
    /// overwritten by every public operation and then read during transmission. Two operations
    /// running at the same time on one instance would therefore share those values.
    /// </summary>
    public class GPSPamcary
    {
        /// <summary>
        /// Event log name and source, passed unchanged to every log.GravarLog call and to the
        /// LogIncluir and parameter objects built in the constructor.
        /// </summary>
        string EventoWindowsLog;
        string EventoWindowsFonte;
        /// <summary>
        /// System parameters, either supplied by the caller or created in the constructor; only its
        /// log flags are read here, to configure the logger.
        /// </summary>
        private Repositorio.Services.Maintenance.SolreZo ParametroSistema;
        private Repositorio.Services.Maintenance.LogIncluir log;
        /// <summary>
        /// Administrator configuration for the current operation, filled by CarregarConfiguracao.
        /// TransmitirWSEnvio reads the certificate serial from it, so it must be loaded before any
        /// call to Transmitir.
        /// </summary>
        administradorapef_configuracao Configuracao;
        /// <summary>
        /// Company configuration for the current operation, filled by CarregarConfiguracao and used
        /// only to build the optional web proxy; it may be null when no row matches.
        /// </summary>
        empresa_configuracao EmpresaConfiguracao;
        /// <summary>
        /// Endpoint chosen by CarregarConfiguracao from the production or homologation column,
        /// depending on the administrator's ambienteemissaopef setting.
        /// </summary>
        string cURLWebService;

        /// <summary>
        /// Synchronous entry point used by every operation: it blocks on TransmitirWSEnvio's task
        /// and returns its result. The HTTP verb in pOperacao is not passed on; pMetodo becomes the
        /// request context (for example "InsertTrip", "FindParcelStatus", "UpdateParcelStatus" or
        /// "PayParcel").
        /// </summary>
        public retConsumoWS Transmitir(object pEnvio, string pMetodo, string pUrlWS, string pOperacao = "POST")
        {
            return TransmitirWSEnvio(pEnvio, pUrlWS, pMetodo).Result;
        }
        /// <summary>
        /// Builds the SOAP request, sends it and converts the reply. Exceptions are caught, logged
        /// and reported through Erro and Mensagem, so callers must check Erro instead of expecting
        /// an exception.
        /// </summary>
        private async Task<retConsumoWS> TransmitirWSEnvio(object pEnvio, string pUrlWS, string pMetodo)
        {
            retConsumoWS retorno = new retConsumoWS();
            retorno.Erro = false;
            
            try
            {

                var request = new Repositorio.Services.WS.Pamcard.requestTO();
                request.context = pMetodo;
                // The envelope is flattened with validation on and the "viagem" key prefix. A
                // field whose formatted value fails its attribute's regex therefore throws here,
                // and the exception lands in the catch below before anything is sent.
                request.fields = GetFieldsTO2(pEnvio, true, true).ToArray();

                Repositorio.Services.WS.Pamcard.WSTransacional ws = new Repositorio.Services.WS.Pamcard.WSTransacional();
                ws.Url = pUrlWS;

                // The client certificate is looked up by the serial stored in Configuracao; a null
                // Configuracao fails here and is reported through the catch block.
                ws.ClientCertificates.Add(CertificadoDigital.GetCertificado(Configuracao.numeroserialcertificadodigitalvalepedagio));

                var execute = new Repositorio.Services.WS.Pamcard.execute();
                execute.arg0 = request;

                // CreateWebProxy returns null when the company has no usable proxy settings.
                ws.Proxy = CreateWebProxy(EmpresaConfiguracao);

                var response = ws.execute(execute);

                // The certificate serial and endpoint URL are appended to both serialized payloads
                // so the stored files show which certificate and URL produced each exchange.
                string[] appendContentLate = new string[] { "Serial do Certificado: " + Configuracao.numeroserialcertificadodigitalvalepedagio, "URL Web Service: " + ws.Url };
                // The parsed response replaces the object created above, so Erro and Mensagem on
                // the success path are whatever GeraRetornoWSAdm produced.
                retorno = GeraRetornoWSAdm(response);
                retorno.arquivoEnvio = Serializacao.Serialize(execute, appendContentLate);
                retorno.arquivoRetorno = Serializacao.Serialize(response, appendContentLate);
                return retorno;
            }
            catch (Exception ex)
            {
                log.GravarLog(Maintenance.Enums.enuTipoLog.Error, ToString() + ".TransmitirWSEnvio", ex, true, EventoWindowsLog, EventoWindowsFonte);
                retorno.Erro = true;
                retorno.Mensagem = ex.Message;
                // On failure no response payload exists, so arquivoRetorno is cleared;
                // arquivoEnvio keeps whatever it held at that point.
                retorno.arquivoRetorno = "";
                return retorno;
            }
        }
        
        /// <summary>
        /// Returns a proxy only when a company configuration exists, its address is non-blank and
        /// its port is positive; otherwise it returns null. For example, address "proxy.local" with
        /// port 8080 gives a proxy for "proxy.local:8080" that bypasses local addresses and uses
        /// the configured user and password.
        /// </summary>
        public WebProxy CreateWebProxy(empresa_configuracao pEmpresaConfiguracao)
        {
            WebProxy myProxy = null;
            if (pEmpresaConfiguracao != null && !string.IsNullOrWhiteSpace(pEmpresaConfiguracao.enderecoservidorproxy) && pEmpresaConfiguracao.portaservidorproxy > 0)
            {
                myProxy = new WebProxy(pEmpresaConfiguracao.enderecoservidorproxy + ":" + pEmpresaConfiguracao.portaservidorproxy) { BypassProxyOnLocal = true, Credentials = new NetworkCredential(pEmpresaConfiguracao.usuarioservidorproxy, pEmpresaConfiguracao.senhaservidorproxy) };
            }

            return myProxy;
        }

        /// <summary>
        /// Converts a property value to the text sent to the service, trying the formats in a fixed
        /// order: number, then date, then boolean, then plain text. The order matters because a
        /// string that parses as a number never reaches the date or boolean branches.
        /// </summary>
        public static object FormataCampo(AtributoCampoPEF pAtributoCampoPef, object pValor)
        {
            string valorNoDecimalSeparator = Convert.ToString(pValor);

            DateTime valorConvertidoParaData;
            decimal valorConvertidoParaDecimal;
            Boolean valorConvertidoParaBooleano;

            // Strings with a leading zero followed by more digits, such as "0123", skip the
            // numeric branch so their zeros are not lost when parsed as a decimal. Other numeric
            // strings are rounded to the attribute's Decimais and printed with the invariant
            // culture, so the separator is always a dot. For example, 12.347 with Decimais 2
            // becomes "12.35".
            if (!Regex.IsMatch(valorNoDecimalSeparator, "^0[0-9]+") && decimal.TryParse(valorNoDecimalSeparator, out valorConvertidoParaDecimal))
            {
                // A negative Decimais is treated as zero, which keeps the count passed to new
                // string('0', n) and decimal.Round non-negative.
                var numDecimais = pAtributoCampoPef.Decimais > 0 ? pAtributoCampoPef.Decimais : 0;
                valorNoDecimalSeparator = string.Format(CultureInfo.InvariantCulture, "{0:0." + new string('0', numDecimais) + "}", decimal.Round(valorConvertidoParaDecimal, numDecimais));
            }
            else if (DateTime.TryParse(valorNoDecimalSeparator, out valorConvertidoParaData))
            {
                // A date is reformatted only when the attribute provides a Mascara; without one
                // the text from Convert.ToString is sent unchanged.
                if (!string.IsNullOrEmpty(pAtributoCampoPef.Mascara))
                { valorNoDecimalSeparator = valorConvertidoParaData.ToString(pAtributoCampoPef.Mascara); }
            }
            else if (Boolean.TryParse(valorNoDecimalSeparator, out valorConvertidoParaBooleano))
            {
                // Booleans are sent as single letters: true becomes "S" and false becomes "N".
                valorNoDecimalSeparator = valorConvertidoParaBooleano ? "S" : "N";
            }
            else
            {
                // Any other text is truncated to the attribute's Tamanho when that size is
                // positive. For example, "ABCDEFG" with Tamanho 5 becomes "ABCDE"; a Tamanho of
                // zero means no limit.
                if (pAtributoCampoPef.Tamanho > 0 && valorNoDecimalSeparator.Length > pAtributoCampoPef.Tamanho)
                    valorNoDecimalSeparator = valorNoDecimalSeparator.Substring(0, pAtributoCampoPef.Tamanho);

            }

            return valorNoDecimalSeparator;

        }
        /// <summary>
        /// Checks the formatted value against the attribute's ValidadorRegex and throws a
        /// FormatException naming the value and the full field key when it does not match. An empty
        /// regex or a null value skips the check. Regex.IsMatch looks for a match anywhere in the
        /// value unless the pattern itself is anchored.
        /// </summary>
        public static void ValidarCampoFormatado(AtributoCampoPEF pAtributoCampoPef, object pValor, string pKey)
        {
            if (!string.IsNullOrEmpty(pAtributoCampoPef.ValidadorRegex) && pValor != null && !Regex.IsMatch(pValor.ToString(), pAtributoCampoPef.ValidadorRegex))
                throw new FormatException(string.Format("Valor \"{0}\" é inválido para o campo \"{1}\".", pValor, pKey));
        }

        /// <summary>
        /// Turns the flat key/value list returned by the service into a retConsumoWS. Exactly one
        /// MensagemRetorno is added before the loop and filled in afterwards through the same
        /// reference, so the Processar methods see one message for any parsed response.
        /// </summary>
        public retConsumoWS GeraRetornoWSAdm(WS.Pamcard.executeResponse responseTo)
        {

            var retorno = new retConsumoWS();

            var mensagem = new MensagemRetorno();
            retorno.tagRetorno = null;

            retorno.mensagens.Add(mensagem);

            // Each field is matched by its exact key; keys not listed below are ignored, except
            // the numbered parcel description keys handled in the default branch.
            foreach (Repositorio.Services.WS.Pamcard.fieldTO fieldTO in responseTo.@return)
            {
                int qtdeTags;

                switch (fieldTO.key)
                {
                    case "mensagem.codigo":
                        // The code is stored as returned; the final classification below converts
                        // it with Convert.ToInt32, which gives 0 when no mensagem.codigo field
                        // arrives.
                        mensagem.codigoErroAdministradora = fieldTO.value;
                        break;
                    case "mensagem.descricao":
                        mensagem.descricao = fieldTO.value.ToString();
                        break;
                    case "viagem.id":
                        retorno.idViagemAdministradora = fieldTO.value.ToString();
                        break;
                    case "viagem.digito":
                        retorno.digitoViagemAdministradora = fieldTO.value.ToString();
                        break;
                    case "viagem.parcela.status.id":
                        retorno.statusParcelaConsultada = Convert.ToString(fieldTO.value);
                        break;
                    case "viagem.pedagio.status.id":
                        retorno.statusPedagioConsultado = Convert.ToString(fieldTO.value);
                        break;
                    case "viagem.parcela.pagamento.data":
                        retorno.dataPagamentoParcela = Convert.ToString(fieldTO.value);
                        break;
                    case "viagem.status":
                        retorno.statusViagemConsultada = Convert.ToString(fieldTO.value);
                        break;
                    case "viagem.pedagio.km":
                        retorno.pedagioKm = Convert.ToString(fieldTO.value);
                        break;
                    case "viagem.pedagio.valor":
                        retorno.pedagioValor = Convert.ToString(fieldTO.value);
                        break;
                    case "viagem.pedagio.valor.carregado":
                        retorno.PedagioValorCarregado = Convert.ToString(fieldTO.value);
                        break;
                    case "viagem.rota.id":
                        retorno.rotaID = Convert.ToString(fieldTO.value);
                        break;
                    // tag.qtde tells how many tag groups follow. For each index i from 1 to that
                    // count, six keys such as "tag1.numero" and "tag1.placa" are looked up in the
                    // whole response and gathered into one Tag. A count of 0 leaves tagRetorno
                    // null.
                    case "tag.qtde":
                        qtdeTags = Convert.ToInt32(fieldTO.value);
                        if (qtdeTags > 0)
                        { retorno.tagRetorno = new List<Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.GPSPamcary.Tag>(); }

                        for (int i = 1; i <= qtdeTags; i++)
                        {
                            var tag = new Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.GPSPamcary.Tag();

                            // ToList and Find run over the whole response for each of the six
                            // keys, so the keys may appear anywhere in the list, not only right
                            // after tag.qtde.
                            tag.adesaoData = responseTo.@return.ToList().Find(x => x.key == string.Format("tag{0}.adesao.data", i.ToString())).value.ToString();
                            tag.adesaoStatus = responseTo.@return.ToList().Find(x => x.key == string.Format("tag{0}.adesao.status", i.ToString())).value.ToString();
                            tag.tagNumero = responseTo.@return.ToList().Find(x => x.key == string.Format("tag{0}.numero", i.ToString())).value.ToString();
                            tag.tagPlaca = responseTo.@return.ToList().Find(x => x.key == string.Format("tag{0}.placa", i.ToString())).value.ToString();
                            tag.tagStatus = responseTo.@return.ToList().Find(x => x.key == string.Format("tag{0}.status", i.ToString())).value.ToString();
                            tag.valepedagioIndicador = responseTo.@return.ToList().Find(x => x.key == string.Format("tag{0}.valepedagio.indicador", i.ToString())).value.ToString();

                            // Empty values are turned into null so that absent and blank tag data
                            // look the same to consumers.
                            if (string.IsNullOrEmpty(tag.adesaoData))
                            {
                                tag.adesaoData = null;
                            }

                            if (string.IsNullOrEmpty(tag.adesaoStatus))
                            {
                                tag.adesaoStatus = null;
                            }

                            if (string.IsNullOrEmpty(tag.tagNumero))
                            {
                                tag.tagNumero = null;
                            }

                            if (string.IsNullOrEmpty(tag.tagPlaca))
                            {
                                tag.tagPlaca = null;
                            }

                            if (string.IsNullOrEmpty(tag.tagStatus))
                            {
                                tag.tagStatus = null;
                            }

                            if (string.IsNullOrEmpty(tag.valepedagioIndicador))
                            {
                                tag.valepedagioIndicador = null;
                            }

                            retorno.tagRetorno.Add(tag);
                        }
                        break;
                    default:
                        // Per-parcel descriptions such as "mensagem.parcela3.descricao" are merged
                        // into the single message. The first one fills an empty description; later
                        // ones are appended on a new line unless their text is already contained
                        // in it, which drops duplicates.
                        if (Regex.IsMatch(fieldTO.key, @"mensagem\.parcela\d+\.descricao"))
                        {
                            if (string.IsNullOrEmpty(mensagem.descricao))
                            {
                                mensagem.descricao = fieldTO.value.ToString();
                            }
                            else if (!mensagem.descricao.Contains(fieldTO.value.ToString()))
                            {
                                mensagem.descricao = mensagem.descricao + "\r\n" + fieldTO.value.ToString();
                            }
                        }
                        break;
                }
            }


            // A code of 0, including a missing code, marks the message as a result; any other code
            // marks it as an error description.
            if (Convert.ToInt32(mensagem.codigoErroAdministradora) == 0)
            {
                mensagem.tipo = TipoMensagemRetorno.Resultado;
            }
            else
            {
                mensagem.tipo = TipoMensagemRetorno.Descricao;
            }

            return retorno;
        }
        /// <summary>
        /// Recursively flattens an envelope object into fieldTO pairs, using each public property's
        /// AtributoCampoPEF name as a dotted key under pAcumulativeKey. Properties without the
        /// attribute are skipped entirely, and so are fields flagged for resolution 5867/2019
        /// unless pResolucao5867_2019 is true.
        /// </summary>
        public static List<WS.Pamcard.fieldTO> MontarFieldTO(object pObj, string pAcumulativeKey, bool pValidate, bool pResolucao5867_2019 = false)
        {
            List<WS.Pamcard.fieldTO> listRetorno = new List<WS.Pamcard.fieldTO>();

            // List elements are numbered from 1 by replacing a trailing "N" in the key. For
            // example, key "viagem.parcelaN" gives "viagem.parcela1" and "viagem.parcela2" for a
            // two-item list. A key that does not end in N is passed on unchanged for every
            // element.
            if (pObj.GetType().GetInterface("IList", true) != null)
            {
                var pObjIList = (IList)pObj;
                for (int i = 0; i < pObjIList.Count; i++)
                {
                    var index = Convert.ToInt32(i + 1).ToString();
                    listRetorno.AddRange(MontarFieldTO(pObjIList[i], Regex.Replace(pAcumulativeKey, @"N$", index), pValidate, pResolucao5867_2019));
                }
            }
            else if (pObj.GetType().GetInterface("IDictionary", true) != null)
            {
                // Each dictionary entry is passed back into this method as a DictionaryEntry with
                // the same key prefix.
                foreach (DictionaryEntry item in (IDictionary)pObj)
                {
                    listRetorno.AddRange(MontarFieldTO(item, pAcumulativeKey, pValidate, pResolucao5867_2019));
                }
            }
            else
            {
                foreach (PropertyInfo pi in pObj.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).ToList())
                {
                    var fieldTO = new WS.Pamcard.fieldTO();

                    // Only the first AtributoCampoPEF found on the property is used for naming,
                    // formatting and validation.
                    object[] attrs = pi.GetCustomAttributes(typeof(AtributoCampoPEF), true);
                    if (attrs.Length > 0)
                    {
                        var campo = (AtributoCampoPEF)attrs[0];

                        var piType = pi.PropertyType;
                        var piValor = pi.GetValue(pObj, null);

                        // Enum values equal to 0 are left out of the request; any other enum value
                        // is sent as its integer, and the int type makes it take the scalar branch
                        // below.
                        if (pi.PropertyType.IsEnum)
                        {
                            if ((int)piValor == 0) { continue; }
                            piValor = ((int)piValor);
                            piType = typeof(int);
                        }

                        if (pResolucao5867_2019 || !campo.Resolucao5867_2019)
                        {
                            // The key is normally prefix + "." + attribute name, for example
                            // "viagem" and "veiculo.placa" give "viagem.veiculo.placa". Names
                            // starting with "tag" (case-insensitive; short names are padded before
                            // the check) are sent without the prefix, except "tag.emissor.id". An
                            // empty prefix also leaves the name alone.
                            var fieldTOKey = string.IsNullOrEmpty(pAcumulativeKey) || (campo.Nome.PadRight(3, ' ').Substring(0, 3).ToLower() == "tag" && campo.Nome != "tag.emissor.id") ? campo.Nome : pAcumulativeKey + "." + campo.Nome;
                            // Value types, strings, nullables and null values are treated as
                            // leaves. Including null here keeps a null nested object from being
                            // recursed into, so it simply produces no fields.
                            if (piType.IsValueType || piType.Equals(typeof(string)) || piType.Name.StartsWith("Nullable") || piValor == null)
                            {
                                // Null leaves are omitted, so optional envelope properties left
                                // unset never appear in the request.
                                if (piValor != null)
                                {
                                    piValor = FormataCampo(campo, piValor);
                                    if (pValidate)
                                        ValidarCampoFormatado(campo, piValor, fieldTOKey);
                                    fieldTO.key = fieldTOKey;
                                    fieldTO.value = piValor == null ? null : piValor.ToString();
                                    listRetorno.Add(fieldTO);
                                }
                            }
                            else
                            {
                                // Nested objects recurse with their own full key as the new
                                // prefix, so their children come out as, for example,
                                // "viagem.contratante.documento.numero".
                                listRetorno.AddRange(MontarFieldTO(piValor, fieldTOKey, pValidate, pResolucao5867_2019));
                            }
                        }
                    }
                }
            }
            return listRetorno;
        }

        /// <summary>
        /// Entry point for flattening: pIncluirTagViagem chooses between the "viagem" prefix and no
        /// prefix, and the remaining flags are passed straight to MontarFieldTO.
        /// </summary>
        public static List<WS.Pamcard.fieldTO> GetFieldsTO2(object pObj, bool pValidate, bool pIncluirTagViagem = true, bool pResolucao5867_2019 = false)
        {
            string acumulativeKey = "";

            if (pIncluirTagViagem)
            {
                acumulativeKey = "viagem";
            }
            else
            {
                acumulativeKey = "";
            }

            return MontarFieldTO(pObj, acumulativeKey, pValidate, pResolucao5867_2019);
        }

        
        /// <summary>
        /// Returns the enum member's name, which is the text form a request context takes.
        /// </summary>
        public static string GetContext(Enum pOperacao)
        {
            return pOperacao.ToString();
        }

        /// <summary>
        /// Queries the status of one parcel. The steps are: load configuration, build the query,
        /// send "FindParcelStatus", store both payloads, interpret the reply, store the outcome,
        /// then map it to the result. CarregarConfiguracao runs before the try block, so exceptions
        /// from it reach the caller instead of becoming an unsuccessful result.
        /// </summary>
        public RetornoWSAdiantamentoFrota ConsultarStatusParcela(Transacao pTransacao, contaapagar pContaaPagar, fnc_pef_adiantamento_frotapropria_select pPef)
        {
            RetornoWSAdiantamentoFrota retorno = new RetornoWSAdiantamentoFrota();

            CarregarConfiguracao(pTransacao, pPef);

            try
            {
                object envio = null;
                envio = GerarConsultaStatusParcela(pTransacao, pPef, pContaaPagar);

                retConsumoWS retornoWs = Transmitir(envio, "FindParcelStatus", cURLWebService, "POST");
                // Payloads are stored even when transmission failed; in that case the response
                // side is empty.
                GravarArquivoWS(pTransacao, TipoProcessamento.ConsultaStatusParcela, pPef, retornoWs.arquivoEnvio, retornoWs.arquivoRetorno);

                // The interpretation turns transport errors, non-zero codes and empty replies into
                // sucesso = false with a descriptive message instead of throwing.
                retPagarParcela retornoPamcard = ProcessarRetornoConsultaStatusParcela(pTransacao, retornoWs, pPef);
                GravarRetornoWS(pTransacao, retornoPamcard, TipoProcessamento.ConsultaStatusParcela, pPef);

                if (retornoPamcard.sucesso == false)
                {
                    retorno.sucesso = false;
                    retorno.mensagem = string.Format("ConsultarStatusParcela {0}, Retorno: {1}", pPef.sequenciapef, retornoPamcard.descricao);
                    retorno.codigoSituacaoAdministradora = retornoPamcard.codigoSituacaoAdministradora;
                    return retorno;
                }

                // On success the returned situation code is the parcel status taken from the
                // "viagem.parcela.status.id" field.
                retorno.codigoSituacaoAdministradora = retornoPamcard.codigoSituacaoAdministradora;
                retorno.sucesso = true;
                retorno.mensagem = "Sucesso!";
            }
            catch (Exception ex)
            {
                retorno.sucesso = false;
                retorno.mensagem = ex.Message;
            }
            return retorno;
        }

        /// <summary>
        /// Interprets a status query reply. A transport error, an empty message list or any message
        /// with a code other than "0" produces sucesso = false with the reason in descricao. For
        /// example, code 17 with description "X" gives "... - 17/X". When every message has code
        /// "0", the parcel status from the reply is copied and sucesso is set.
        /// </summary>
        private retPagarParcela ProcessarRetornoConsultaStatusParcela(Transacao pTransacao, retConsumoWS pRetornoWS, fnc_pef_adiantamento_frotapropria_select pPef)
        {
            var retorno = new retPagarParcela();

            try
            {
                if (pRetornoWS.Erro == true)
                { throw new Exception("Ocorreu erro ao consumir o webservice: " + pRetornoWS.Mensagem); }

                if (pRetornoWS.mensagens.Count > 0)
                {
                    string descricao = "";
                    foreach (var mensagem in pRetornoWS.mensagens)
                    {
                        // The code is copied before it is checked, so a failed result still
                        // carries the administrator's error code.
                        retorno.codigoErroAdministradora = mensagem.codigoErroAdministradora.ToString();
                        if (mensagem.codigoErroAdministradora.ToString() != "0")
                        {
                            descricao += " - " + mensagem.codigoErroAdministradora + "/" + mensagem.descricao;
                            throw new Exception("Ocorreu erro ao consumir o webservice: " + descricao);
                        }
                        retorno.codigoSituacaoAdministradora = pRetornoWS.statusParcelaConsultada;
                        retorno.sucesso = true;
                    }
                }
                else
                {
                    throw new Exception("Sem retorno da administradora");
                }
            }
            catch (Exception ex)
            {
                retorno.sucesso = false;
                retorno.descricao = ex.Message;
                return retorno;
            }

            return retorno;
        }
        /// <summary>
        /// Records the outcome of an operation as a new pagamentoeletronicofrete_retorno row under
        /// the trip's grupo, empresa and sequence, numbered by GeraSequencia. Only descricao is
        /// stored as the message, the administrator code is left null and situacao is set to 2.
        /// Exceptions are logged and not rethrown, so a failed write does not change the
        /// operation's result.
        /// </summary>
        private void GravarRetornoWS(Transacao pTransacao, retConsultarStatusParcela pRetornoWS, Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.Extratta.TipoProcessamento pTipoProcessamento, fnc_pef_adiantamento_frotapropria_select pPef)
        {
            try
            {
                using (pagamentoeletronicofrete_retornoRepositorio retornoRepositorio = new pagamentoeletronicofrete_retornoRepositorio(pTransacao.getContext()))
                {
                    Repositorio.Entidades.Repositorios.pagamentoeletronicofrete_retorno retorno = new pagamentoeletronicofrete_retorno();

                    retorno.sequencia = pPef.sequenciapef;
                    retorno.grupo = pPef.grupo;
                    retorno.empresa = pPef.empresa;
                    retorno.sequenciaretorno = retornoRepositorio.GeraSequencia(pPef.grupo, pPef.empresa, pPef.sequenciapef);
                    retorno.operacao = (int)pTipoProcessamento;
                    retorno.codigoretornoadministradora = null;
                    retorno.mensagemretornoadministradora = pRetornoWS.descricao;
                    retorno.situacao = 2;

                    retorno.dtinc = DateTime.Now;

                    retornoRepositorio.Adicionar(retorno);
                    retornoRepositorio.SaveAll();
                }
            }
            catch (Exception ex)
            {
                log.GravarLog(Maintenance.Enums.enuTipoLog.Error, ToString() + ".GravarRetornoWS", ex, true, EventoWindowsLog, EventoWindowsFonte);
            }
        }
        /// <summary>
        /// Builds the status query envelope. The contracting company is always identified by the
        /// head office CNPJ. The unit document is filled only when the contracting branch differs
        /// from the head office, typed as passport for a foreign branch and as a legal entity
        /// otherwise.
        /// </summary>
        public envConsultarStatusParcela GerarConsultaStatusParcela(Transacao transacao, fnc_pef_adiantamento_frotapropria_select pPef, contaapagar pContaaPagar)
        {
            envConsultarStatusParcela consultaStatus = new envConsultarStatusParcela();
            consultaStatus.parcelaN = new List<Parcela>();
            consultaStatus.contratante = new Contratante();
            consultaStatus.contratante.documento = new Documento();
            consultaStatus.contratante.documento.numero = pPef.cnpjfilialmatriz;
            
            consultaStatus.unidade = new Unidade();
            consultaStatus.unidade.documento = new Documento();
            
            if (pPef.cnpjfilialmatriz != pPef.cnpjfilialcontratante)
            {
                if (pPef.filialcontratanteexterior == 1)
                {
                    consultaStatus.unidade.documento.tipo = TipoDocumentoPessoa.EmPassaporte;
                }
                else
                {
                    consultaStatus.unidade.documento.tipo = TipoDocumentoPessoa.PessoaJuridica;
                }
                consultaStatus.unidade.documento.numero = pPef.cnpjfilialcontratante;                
            }
            // The trip's own sequence number is sent as the client id so the service can find the
            // trip without its own id.
            consultaStatus.idCliente = pPef.sequenciapef;
            consultaStatus.parcela = new Parcela();
            // The client's parcel number is padded to nine digits with zeros, for example 1234
            // becomes "000001234". This must match the numeroCliente format GeraParcela used when
            // the trip was inserted.
            consultaStatus.parcela.numeroCliente = pContaaPagar.idparcelapef.ToString().PadLeft(9, '0');
            return consultaStatus;
        }

        /// <summary>
        /// Uses the supplied system parameters, or builds new ones from the event log settings when
        /// null. The logger's debug, error, warning and SQL switches are then taken from those
        /// parameters.
        /// </summary>
        public GPSPamcary(Repositorio.Services.Maintenance.SolreZo pParametroSistema, string pEventoWindowsLog, string pEventoWindowsFonte)
        {
            EventoWindowsLog = pEventoWindowsLog;
            EventoWindowsFonte = pEventoWindowsFonte;
            if (pParametroSistema == null)
            {
                ParametroSistema = new Repositorio.Services.Maintenance.SolreZo(EventoWindowsLog, EventoWindowsFonte);
            }
            else
            {
                ParametroSistema = pParametroSistema;
            }
            log = new Repositorio.Services.Maintenance.LogIncluir(Repositorio.Services.Maintenance.Enums.enuCodigoServico.SolreZo, EventoWindowsLog, EventoWindowsFonte, null, true, ParametroSistema.logDebug, ParametroSistema.logError, ParametroSistema.logWarning, ParametroSistema.logSQL);
        }

        /// <summary>
        /// Loads the configuration shared by every later step: the administrator's configuration
        /// for the trip's administrator, group and company, the web service URL row with operation
        /// 1 for that administrator, and the company configuration used for the proxy.
        /// </summary>
        private void CarregarConfiguracao(Transacao transacao, fnc_pef_adiantamento_frotapropria_select pef)
        {
            using (administradorapef_configuracaoRepositorio configuracaoRepositorio = new administradorapef_configuracaoRepositorio(transacao.getContext()))
            {
                Configuracao = configuracaoRepositorio.Get(x => (x.codigo == pef.codigoadministradora) && x.grupo == pef.grupo && x.empresa == pef.empresa).FirstOrDefault();
                administradorapef_urlwebserviceRepositorio internalRepository = new administradorapef_urlwebserviceRepositorio(transacao.getContext());
                var urlwebservice = internalRepository.Get(x => x.codigo == pef.codigoadministradora && x.operacao == 1).FirstOrDefault();
                // ambienteemissaopef equal to 1 selects the production URL; any other value
                // selects the homologation URL.
                if (Configuracao.ambienteemissaopef == 1)
                {
                    cURLWebService = urlwebservice.urlwebserviceproducao;
                }
                else
                {
                    cURLWebService = urlwebservice.urlwebservicehomologacao;
                }
            }

            using (empresa_configuracaoRepositorio empresaConfiguracaoRepositorio = new empresa_configuracaoRepositorio(transacao.getContext()))
            {
                // FirstOrDefault may leave EmpresaConfiguracao null; CreateWebProxy accepts that
                // and returns no proxy.
                EmpresaConfiguracao = empresaConfiguracaoRepositorio.Get(x => x.grupo == pef.grupo && x.empresa == pef.empresa).FirstOrDefault();
            }
        }
        

        /// <summary>
        /// Registers a trip with the remote service and reports the result. Unlike the other
        /// operations, a transport error returns immediately, before any payload or outcome row is
        /// stored. Exceptions thrown while building the envelope, such as a missing toll path, are
        /// reported as "Processo Abortado! Mensagem: ...".
        /// </summary>
        public RetornoWSAdiantamentoFrota InserirViagem(Transacao transacao, fnc_pef_adiantamento_frotapropria_select pPef)
        {
            RetornoWSAdiantamentoFrota retorno = new RetornoWSAdiantamentoFrota();

            CarregarConfiguracao(transacao, pPef);

            try
            {
                object envio = null;
                envio = GerarInserirViagem(transacao, pPef);

                retConsumoWS retornoWs = Transmitir(envio, "InsertTrip", cURLWebService, "POST");
                if (retornoWs.Erro == true)
                {
                    retorno.sucesso = false;
                    retorno.mensagem = string.Format("InserirViagem {0}, Retorno: {1}", pPef.sequenciapef, retornoWs.Mensagem);
                    return retorno;
                }

                GravarArquivoWS(transacao, TipoProcessamento.IntegrarViagem, pPef, retornoWs.arquivoEnvio, retornoWs.arquivoRetorno);

                // On a zero code this step also stores the returned trip id on the trip's
                // pagamentoeletronicofrete row.
                retInserirViagem retornoPamcard = ProcessarRetornoIntegrarViagem(transacao, retornoWs, pPef);
                GravarRetornoWS(transacao, retornoPamcard, Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.Extratta.TipoProcessamento.IntegrarViagem, pPef);

                if (retornoPamcard.sucesso == false)
                {
                    retorno.sucesso = false;
                    retorno.mensagem = string.Format("InserirViagem {0}, Retorno: {1}", pPef.sequenciapef, retornoPamcard.descricao);
                    retorno.codigoSituacaoAdministradora = retornoPamcard.codigoSituacaoAdministradora;
                    return retorno;
                }

                retorno.codigoSituacaoAdministradora = retornoPamcard.codigoSituacaoAdministradora;
                retorno.sucesso = true;
                retorno.mensagem = "Adiantamento de frota própria realizado com sucesso!";
            }
            catch (Exception ex)
            {
                retorno.sucesso = false;
                retorno.mensagem = "Processo Abortado! Mensagem: " + ex.Message;
            }
            return retorno;
        }
        /// <summary>
        /// Stores the request and response payloads as XML text in a new
        /// pagamentoeletronicofrete_arquivo row, numbered by GeraSequencia, with tipoarquivo 1 and
        /// the operation code. Each payload is passed through Serializacao.Serialize again and its
        /// OuterXml is kept. Errors are logged and not rethrown.
        /// </summary>
        private void GravarArquivoWS(Transacao pTransacao, TipoProcessamento pTipoProcessamento, fnc_pef_adiantamento_frotapropria_select pPef, object pArquivoEnvio, object pArquivoRetorno)
        {
            try
            {
                using (pagamentoeletronicofrete_arquivoRepositorio arquivoRepositorio = new pagamentoeletronicofrete_arquivoRepositorio(pTransacao.getContext()))
                {
                    Repositorio.Entidades.Repositorios.pagamentoeletronicofrete_arquivo arquivo = new pagamentoeletronicofrete_arquivo();
                    arquivo.sequenciaarquivo = arquivoRepositorio.GeraSequencia(pPef.grupo, pPef.empresa, pPef.sequenciapef);
                    arquivo.sequencia = pPef.sequenciapef;
                    arquivo.grupo = pPef.grupo;
                    arquivo.empresa = pPef.empresa;
                    arquivo.operacao = (int)pTipoProcessamento;
                    arquivo.arquivoenvio = Serializacao.Serialize(pArquivoEnvio).OuterXml;
                    arquivo.arquivoretorno = Serializacao.Serialize(pArquivoRetorno).OuterXml;
                    arquivo.tipoarquivo = 1;

                    arquivo.dtinc = DateTime.Now;

                    arquivoRepositorio.Adicionar(arquivo);
                    arquivoRepositorio.SaveAll();
                }
            }
            catch (Exception ex)
            {
                log.GravarLog(Maintenance.Enums.enuTipoLog.Error, ToString() + ".GravarArquivoWS", ex, true, EventoWindowsLog, EventoWindowsFonte);
            }
        }

        /// <summary>
        /// Interprets the trip insertion reply in the same way as the other Processar methods. It
        /// adds one step for each message with code "0": the trip id from "viagem.id" is written to
        /// the trip's pagamentoeletronicofrete row and saved.
        /// </summary>
        private retInserirViagem ProcessarRetornoIntegrarViagem(Transacao pTransacao, retConsumoWS pRetornoWS, fnc_pef_adiantamento_frotapropria_select pPef)
        {
            retInserirViagem retorno = new retInserirViagem();

            try
            {
                if (pRetornoWS.Erro == true)
                { throw new Exception("Ocorreu erro ao consumir o webservice: " + pRetornoWS.Mensagem); }


                if (pRetornoWS.mensagens.Count > 0)
                {

                    string errosAdministradora = "";

                    foreach (var mensagem in pRetornoWS.mensagens)
                    {
                        retorno.codigoErroAdministradora = mensagem.codigoErroAdministradora.ToString();
                        if (mensagem.codigoErroAdministradora.ToString() != "0")
                        {
                            errosAdministradora += " - " + mensagem.codigoErroAdministradora + "/" + mensagem.descricao;
                            throw new Exception("Ocorreu erro ao consumir o webservice: " + errosAdministradora);
                        }

                        using (pagamentoeletronicofreteRepositorio pagamentoeletronicofreteRepositorio = new pagamentoeletronicofreteRepositorio(pTransacao.getContext()))
                        {
                            pagamentoeletronicofrete regPagamentoEletronicoFreteSemViagem = pagamentoeletronicofreteRepositorio.Get(x => x.grupo == pPef.grupo && x.empresa == pPef.empresa && x.sequencia == pPef.sequenciapef).FirstOrDefault();

                            // When no row matches the group, company and sequence, nothing is
                            // updated, but the result is still marked successful.
                            if (regPagamentoEletronicoFreteSemViagem != null)
                            {
                                regPagamentoEletronicoFreteSemViagem.idviagemadministradora = pRetornoWS.idViagemAdministradora;

                                pagamentoeletronicofreteRepositorio.Atualizar(regPagamentoEletronicoFreteSemViagem);
                                pagamentoeletronicofreteRepositorio.SaveAll();
                             }

                        }

                        // The situation code reported here comes from the parcel status field of
                        // the reply, which may be absent for an insertion and then stays as
                        // GeraRetornoWSAdm left it.
                        retorno.codigoSituacaoAdministradora = pRetornoWS.statusParcelaConsultada;
                        retorno.sucesso = true;

                    }
                }
                else
                {
                    throw new Exception("Sem retorno da administradora");
                }

            }
            catch (Exception ex)
            {
                retorno.sucesso = false;
                retorno.descricao = ex.Message;
                return retorno;
            }
            return retorno;
        }

        /// <summary>
        /// Same as the other GravarRetornoWS overloads, for trip insertion results: one return row
        /// with descricao as the message and situacao 2, with errors logged and not rethrown.
        /// </summary>
        private void GravarRetornoWS(Transacao pTransacao, retInserirViagem pRetornoWS, Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.Extratta.TipoProcessamento pTipoProcessamento, fnc_pef_adiantamento_frotapropria_select pPef)
        {
            try
            {
                using (pagamentoeletronicofrete_retornoRepositorio retornoRepositorio = new pagamentoeletronicofrete_retornoRepositorio(pTransacao.getContext()))
                {
                    Repositorio.Entidades.Repositorios.pagamentoeletronicofrete_retorno retorno = new pagamentoeletronicofrete_retorno();

                    retorno.sequencia = pPef.sequenciapef;
                    retorno.grupo = pPef.grupo;
                    retorno.empresa = pPef.empresa;
                    retorno.sequenciaretorno = retornoRepositorio.GeraSequencia(pPef.grupo, pPef.empresa, pPef.sequenciapef);
                    retorno.operacao = (int)pTipoProcessamento;
                    retorno.codigoretornoadministradora = null;
                    retorno.mensagemretornoadministradora = pRetornoWS.descricao;
                    retorno.situacao = 2;

                    retorno.dtinc = DateTime.Now;

                    retornoRepositorio.Adicionar(retorno);
                    retornoRepositorio.SaveAll();
                }
            }
            catch (Exception ex)
            {
                log.GravarLog(Maintenance.Enums.enuTipoLog.Error, ToString() + ".GravarRetornoWS", ex, true, EventoWindowsLog, EventoWindowsFonte);
            }
        }
        /// <summary>
        /// Builds the full trip insertion envelope from the trip record. It fills the head office
        /// and contracting unit, client id, contract 0, vehicle, departure date, origin and
        /// destination, toll settings, documents, parcels and the advance card.
        /// </summary>
        public envInserirViagem GerarInserirViagem(Transacao transacao, fnc_pef_adiantamento_frotapropria_select pPef)
        {
            envInserirViagem envioInsercaoViagem = new envInserirViagem();
            envioInsercaoViagem.contratante = new Contratante();
            envioInsercaoViagem.contratante.documento = new Documento();
            envioInsercaoViagem.contratante.documento.numero = pPef.cnpjfilialmatriz;
            
            envioInsercaoViagem.unidade = new Unidade();
            envioInsercaoViagem.unidade.documento = new Documento();
            
            if (pPef.cnpjfilialmatriz != pPef.cnpjfilialcontratante)
            {
                if (pPef.filialcontratanteexterior == 1)
                {
                    envioInsercaoViagem.unidade.documento.tipo = TipoDocumentoPessoa.EmPassaporte;
                }
                else
                {
                    envioInsercaoViagem.unidade.documento.tipo = TipoDocumentoPessoa.PessoaJuridica;
                }
                envioInsercaoViagem.unidade.documento.numero = pPef.cnpjfilialcontratante;                
            }
            // The trip sequence becomes the client id; later status and payment envelopes send the
            // same value, so the service can relate them to this trip.
            envioInsercaoViagem.idCliente = pPef.sequenciapef;

            envioInsercaoViagem.contrato = new Contrato();
            envioInsercaoViagem.contrato.numero = 0;

            envioInsercaoViagem.veiculoPlaca = pPef.veiculo;
            envioInsercaoViagem.veiculoCategoria = pPef.categoriaveiculo;
            envioInsercaoViagem.dtPartida = pPef.dtprevisaosaida;

            envioInsercaoViagem.origemCidade = new Cidade();
            
            // When an IBGE city code is known, only that code is sent. Otherwise country, state
            // and city names are sent instead, and the country and state objects are created only
            // in that case so they are left out of the request otherwise.
            if (pPef.codigoibgecidadeorigem.HasValue)
            {
                envioInsercaoViagem.origemCidade.ibge = pPef.codigoibgecidadeorigem;
            }
            else
            {
                envioInsercaoViagem.origemPais = new Pais();
                envioInsercaoViagem.origemEstado = new Estado();
                envioInsercaoViagem.origemPais.nome = pPef.paisorigem;
                envioInsercaoViagem.origemEstado.nome = pPef.uforigem;
                envioInsercaoViagem.origemCidade.nome = pPef.cidadeorigem;
            }

            envioInsercaoViagem.destinoCidade = new Cidade();
            
            if (pPef.codigoibgecidadedestino.HasValue)
            {
                envioInsercaoViagem.destinoCidade.ibge = pPef.codigoibgecidadedestino;
            }
            else
            {
                envioInsercaoViagem.destinoEstado = new Estado();
                envioInsercaoViagem.destinoPais = new Pais();
                envioInsercaoViagem.destinoPais.nome = pPef.paisdestino;
                envioInsercaoViagem.destinoEstado.nome = pPef.ufdestino;
                envioInsercaoViagem.destinoCidade.nome = pPef.cidadedestino;
            }

            // GerarPedagio may throw when routing is requested without a path; the exception
            // reaches InserirViagem's catch block.
            envioInsercaoViagem.pedagio = GerarPedagio(transacao, pPef);
            envioInsercaoViagem.documentoN = GerarDocumentos(transacao, pPef);
            // The quantities are taken from the built lists so they always match the number of
            // document and parcel entries sent.
            envioInsercaoViagem.DocumentoQuantidade = envioInsercaoViagem.documentoN.Count();
            envioInsercaoViagem.parcelaN = GerarParcelas(transacao, pPef);
            envioInsercaoViagem.ParcelaQuantidade = envioInsercaoViagem.parcelaN.Count();
            envioInsercaoViagem.cartao = GerarCartao(transacao, pPef);
            
            return envioInsercaoViagem;
        }
        /// <summary>
        /// Groups the trip's parcel rows, read with the function's last argument set to 1, into one
        /// Parcela per idParcelaPef, summing the row values. Rows of the same parcel must be
        /// adjacent for the totals to be correct. For example, rows (A, 10, seq 1), (A, 5, seq 2),
        /// (B, 7, seq 3) produce A = 15 when B is reached, then B = 7 when sequencialParcela 3
        /// equals the row count.
        /// </summary>
        private List<Parcela> GerarParcelas(Transacao transacao, fnc_pef_adiantamento_frotapropria_select pPef)
        {
            List<Parcela> pefParcelas = new List<Parcela>();

            List<fnc_pef_adiantamento_frotapropria_select_parcelas> registroparcelasensaio = new fnc_pef_adiantamento_frotapropria_select_parcelasFuncao(transacao.getContext()).Executar(pPef.grupo, pPef.empresa, pPef.sequenciapef, 1);
            
            // -1 marks that no parcel has been started yet, so the first row always opens a group.
            long idPEFParcelaAnterior = -1;
            decimal valorTotalParcela = 0;
            foreach (var parcelaRegistro in registroparcelasensaio)
            {
                if (idPEFParcelaAnterior == -1 ||  idPEFParcelaAnterior == parcelaRegistro.idParcelaPef)
                {
                    valorTotalParcela += parcelaRegistro.valor;
                    idPEFParcelaAnterior = parcelaRegistro.idParcelaPef;
                }

                // A change of idParcelaPef closes the previous group with its total and starts a
                // new total from the current row's value.
                if (idPEFParcelaAnterior != parcelaRegistro.idParcelaPef)
                {
                    Parcela p = GeraParcela(registroparcelasensaio, idPEFParcelaAnterior, valorTotalParcela);
                    pefParcelas.Add(p);
                    valorTotalParcela = parcelaRegistro.valor;
                    idPEFParcelaAnterior = parcelaRegistro.idParcelaPef;
                }

                //Se for a mesma parcela e a última adiciona
                if (registroparcelasensaio.Count == 1)
                {
                    Parcela p = GeraParcela(registroparcelasensaio, idPEFParcelaAnterior, valorTotalParcela);
                    pefParcelas.Add(p);
                }

                //Se for a mesma parcela e a última adiciona
                if (registroparcelasensaio.Count > 1 && registroparcelasensaio.Count == parcelaRegistro.sequencialParcela)
                {
                    Parcela p = GeraParcela(registroparcelasensaio, idPEFParcelaAnterior, valorTotalParcela);
                    pefParcelas.Add(p);
                    
                }

                

            }

            return pefParcelas;
        }

        /// <summary>
        /// Builds the Parcela sent for one group. It takes the first row with that id for the
        /// number, due date and status, and uses the summed total as the value. An administrator
        /// situation of "4" forces Cancelada; otherwise the internal situation number is cast
        /// directly to StatusParcela.
        /// </summary>
        private static Parcela GeraParcela(List<fnc_pef_adiantamento_frotapropria_select_parcelas> pefParcelas, long idPEFParcelaAnterior, decimal valorTotalParcela)
        {
            fnc_pef_adiantamento_frotapropria_select_parcelas parcelaRegistro = pefParcelas
                .Where(p => p.idParcelaPef == idPEFParcelaAnterior).FirstOrDefault();

            Parcela parcela = new Parcela();
            // The number is padded to nine characters with '0', matching the format used by the
            // status and payment envelopes.
            parcela.numeroCliente = parcelaRegistro.idParcelaPef.ToString().LPad(9, '0');
            parcela.efetivacaoTipo = TipoEfetivacao.Pamcard;


            parcela.valor =  valorTotalParcela;
            parcela.data = parcelaRegistro.dtVencimento;
            if (parcelaRegistro.situacaoPefAdministradora == "4")
            {
                parcela.statusID = StatusParcela.Cancelada;
            }
            else
            {
                parcela.statusID = (StatusParcela)parcelaRegistro.situacaoPefInterno;
            }
            
            parcela.tipo = TipoParcela.Rota;
            return parcela;
        }

        /// <summary>
        /// Lists the trip's documents, each sent as a CTe whose number is the row's
        /// sequencialDocumento. The quantity is set only when the row has one.
        /// </summary>
        private List<DocumentoViagem> GerarDocumentos(Transacao transacao, fnc_pef_adiantamento_frotapropria_select pPef)
        {
            List<DocumentoViagem> retorno = new List<DocumentoViagem>();

            List<fnc_pef_adiantamento_frotapropria_select_documentos> registroDocumentos = new fnc_pef_adiantamento_frotapropria_select_documentosFuncao(transacao.getContext()).Executar(pPef.grupo, pPef.empresa, pPef.sequenciapef);


            foreach (var documentoRegistro in registroDocumentos)
            {
                DocumentoViagem documentoViagem = new DocumentoViagem();
                documentoViagem.tipo = TipoDocumentoViagem.CTe;
                documentoViagem.numero = documentoRegistro.sequencialDocumento.ToString();
                if (documentoRegistro.quantidade.HasValue)
                    documentoViagem.quantidade = documentoRegistro.quantidade.Value;

                retorno.Add(documentoViagem);
            }

            return retorno;
        }
        /// <summary>
        /// Builds the toll section: always the COMTAG solution, without route lookup or state
        /// lookup. When routing is enabled, a toll path must be present or the method throws; the
        /// sent path is then always FAZER_A_MELHOR_ROTA, with round trip taken from
        /// idavoltavalepedagio and plazas requested.
        /// </summary>
        private Pedagio GerarPedagio(Transacao transacao, fnc_pef_adiantamento_frotapropria_select pPef)
        {
            Pedagio pedagio = new Pedagio();
            pedagio.obterRota = false;
            pedagio.solucao = new PedagioSolucao();
            pedagio.solucao.id = Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.GPSPamcary.SolucaoPedagio.COMTAG;
            if (pPef.roteirizarvalepedagio == 1)
            {
                if (string.IsNullOrEmpty(pPef.caminhovalepedagio))
                {
                    throw new Exception("Processo abortado: Caminho do vale pedágio não foi definido. Está informação é obrigatória para utilização da forma de pagamento TAG.");
                }
                pedagio.caminho = CaminhoPedagio.FAZER_A_MELHOR_ROTA;
                pedagio.idaVolta = pPef.idavoltavalepedagio == 1 ? true : false;
                pedagio.roteirizar = true;
                pedagio.obterPraca = true;
            }
            else
            {
                pedagio.roteirizar = false;
                pedagio.obterPraca = false;
            }
            pedagio.obterUF = false;

            using (valepedagio_parametroRepositorio internalRepository = new valepedagio_parametroRepositorio(transacao.getContext()))
            {
                // The toll is released at once only when a parameter row exists for the trip's
                // group, company, branch and unit and has automatic release set to 1; a missing
                // row leaves it pending.
                var valepedagio_parametro = internalRepository.Get(x => x.grupo == pPef.grupo && x.empresa == pPef.empresa && x.filial == pPef.filial && x.unidade == pPef.unidade).FirstOrDefault();
                if (valepedagio_parametro != null && valepedagio_parametro.liberarvalepedagioautomaticamente == 1)
                {
                    pedagio.statusId = StatusPedagio.Liberado;
                }
                else
                {
                    pedagio.statusId = StatusPedagio.Pendente;
                }
            }

            return pedagio;
        }

        /// <summary>
        /// Builds the advance card from the trip's card number and a holder read from the registry
        /// entry of the advance's favoured CNPJ/CPF.
        /// </summary>
        private Cartao GerarCartao(Transacao pTransacao, fnc_pef_adiantamento_frotapropria_select pPef)
        {
            Cartao cartao = new Cartao();

            cartao.numero = pPef.numerocartaoadiantamento;
            cartao.portador = new Portador();
            cartao.portador = Portador(pTransacao, pPef, pPef.cnpjcpfcodigofavorecidoadiantamento);

            return cartao;
        }

        /// <summary>
        /// Fills the card holder from the registry entry whose code equals the given CNPJ/CPF. When
        /// no entry exists, an empty Portador is returned. An entry without a tipo throws, and the
        /// resulting message reaches InserirViagem's caller through its catch block.
        /// </summary>
        private Portador Portador(Transacao pTransacao, fnc_pef_adiantamento_frotapropria_select pPef, string cnpjCpfCadastro)
        {
            Portador portador = new Portador();
            
            using (cadastroRepositorio cadastroRepositorio = new cadastroRepositorio(pTransacao.getContext()))
            {
                var dadoscadastro = cadastroRepositorio.Get(x => x.codigo == cnpjCpfCadastro).FirstOrDefault();
                if (dadoscadastro != null)
                {
                    Repositorio.Entidades.Repositorios.cadastro dadoscadastroPF = null;
                    if (dadoscadastro.tipo == null)
                    {
                        throw new Exception(string.Format("Tipo não informado no cadastro de portador CNPJ/CPF: \"{0}\".", dadoscadastro.codigo));
                    }
                    if (dadoscadastro.tipo == (int)TipoCadastro.PESSOAJURIDICA)
                    {
                        if (dadoscadastro.codigo == null)
                        {
                            throw new Exception(string.Format("Portador pessoa jurídica é obrigatório informar o responsável - CNPJ: \"{0}\".", dadoscadastro.codigo));
                        }
                        dadoscadastroPF = dadoscadastro; 
                    }
                    else
                    {
                        dadoscadastroPF = dadoscadastro;

                    }
                    portador.documentonumero = dadoscadastroPF.codigo;
                    // Registry type maps to the document type: natural person to CPF, legal entity
                    // to PessoaJuridica, and any other type to EmPassaporte.
                    switch (Convert.ToInt32(dadoscadastroPF.tipo))
                    {
                        case (int)TipoCadastro.PESSOAFISICA:
                            portador.documentotipo = TipoDocumentoPessoa.CPF;
                            break;
                        case (int)TipoCadastro.PESSOAJURIDICA:
                            portador.documentotipo = TipoDocumentoPessoa.PessoaJuridica;
                            break;
                        default:
                            portador.documentotipo = TipoDocumentoPessoa.EmPassaporte;
                            break;
                    }
                    portador.nome = dadoscadastroPF.razaosocial;
                    if (!string.IsNullOrEmpty(dadoscadastroPF.identidade))
                    {
                        portador.rg = dadoscadastroPF.identidade;
                    }
                    // The issuing state of the identity document is sent only together with an
                    // identity number.
                    if (!string.IsNullOrEmpty(dadoscadastroPF.identidade) && !string.IsNullOrEmpty(dadoscadastroPF.ufexpedicaoidentidade))
                    {
                        portador.ufrg = dadoscadastroPF.ufexpedicaoidentidade;
                    }

                    if (dadoscadastroPF.dtnascimento.HasValue)
                    {
                        portador.dtNascimento = Convert.ToDateTime(dadoscadastroPF.dtnascimento);
                    }
                    portador.enderecologradouro = dadoscadastroPF.endereco;
                    if (dadoscadastroPF.numero.HasValue)
                    {
                        portador.endereconumero = Convert.ToInt32(dadoscadastroPF.numero);
                    }
                    if (!string.IsNullOrEmpty(dadoscadastroPF.complemento))
                    {
                        portador.enderecocomplemento = dadoscadastroPF.complemento;
                    }
                    portador.enderecobairro = dadoscadastroPF.bairro;
                    // The country is stored as a code in the registry; its name is looked up in
                    // the country table and sent only when not empty.
                    if (!string.IsNullOrEmpty(dadoscadastroPF.pais))
                    {
                        using (paisRepositorio paisRep = new paisRepositorio(pTransacao.getContext()))
                        {
                            var paiscadastro = paisRep.Get(x => x.codigo == dadoscadastroPF.pais).FirstOrDefault();
                            if (!string.IsNullOrEmpty(paiscadastro.nome))
                            {
                                portador.enderecopais = paiscadastro.nome;
                            }
                        }
                    }
                    if (!string.IsNullOrEmpty(dadoscadastroPF.uf))
                    {
                        portador.enderecouf = dadoscadastroPF.uf;
                    }
                    portador.enderecocidade = dadoscadastroPF.cidade;
                    if (dadoscadastroPF.cep.HasValue)
                    {
                        // The postal code is sent as eight digits padded with zeros on the left,
                        // for example 1234567 becomes "01234567".
                        portador.enderecocep = Convert.ToInt32(dadoscadastroPF.cep).ToString().PadLeft(8, '0'); ;
                    }
                    if (!string.IsNullOrEmpty(dadoscadastroPF.dddfone))
                    {
                        // Area codes are trimmed and passed through LPad(3, '0') before sending;
                        // the same treatment is applied to the mobile area code below.
                        portador.telefoneddd = Convert.ToString(dadoscadastroPF.dddfone).Trim().LPad(3, '0');
                    }
                    if (!string.IsNullOrEmpty(dadoscadastroPF.fonesemddd))
                    {
                        portador.telefonenumero = dadoscadastroPF.fonesemddd;
                    }
                    if (!string.IsNullOrEmpty(dadoscadastroPF.dddcelular))
                    {
                        portador.celularddd = Convert.ToString(dadoscadastroPF.dddcelular).Trim().LPad(3, '0');
                    }
                    if (!string.IsNullOrEmpty(dadoscadastroPF.celularsemddd))
                    {
                        portador.celularnumero = dadoscadastroPF.celularsemddd;
                    }
                    if (!string.IsNullOrEmpty(dadoscadastroPF.email))
                    {
                        portador.email = dadoscadastroPF.email;
                    }

                }
            }
            return portador;
        }

        /// <summary>
        /// Pays one parcel in two service calls. First "UpdateParcelStatus" marks the parcel as
        /// Pago, then "PayParcel" pays it, and the second call is made only when the first
        /// succeeded. Each call stores its payloads and outcome. The trip record is read from the
        /// payable's group, company and trip sequence before the try block, so failures there reach
        /// the caller.
        /// </summary>
        public RetornoWSAdiantamentoFrota PagarParcela(Transacao pTransacao, contaapagar pContaaPagar)
        {
            RetornoWSAdiantamentoFrota retorno = new RetornoWSAdiantamentoFrota();
            fnc_pef_adiantamento_frotapropria_select pPef = new fnc_pef_adiantamento_frotapropria_selectFuncao(pTransacao.getContext()).Executar(pContaaPagar.grupo, pContaaPagar.empresa, (long)pContaaPagar.sequenciapef);

            CarregarConfiguracao(pTransacao, pPef);

            try
            {
                object envio = null;
                envio = GerarAlteracaoDeParcela(pTransacao, pPef, pContaaPagar);

                retConsumoWS retornoWs = Transmitir(envio, "UpdateParcelStatus", cURLWebService, "POST");
                GravarArquivoWS(pTransacao, TipoProcessamento.AlterarStatusParcela, pPef, retornoWs.arquivoEnvio, retornoWs.arquivoRetorno);

                retPagarParcela retornoPamcard = ProcessarRetornoAtualizacaoStatusParcela(pTransacao, retornoWs, pPef);
                GravarRetornoWS(pTransacao, retornoPamcard, TipoProcessamento.AlterarStatusParcela, pPef);

                if (retornoPamcard.sucesso == false)
                {
                    retorno.sucesso = false;
                    retorno.mensagem = string.Format("AlterarStatusParcela {0}, Retorno: {1}", pPef.sequenciapef, retornoPamcard.descricao);
                    // When the status change fails, the returned situation code is the
                    // administrator's error code from that reply, not a parcel status.
                    retorno.codigoSituacaoAdministradora = retornoPamcard.codigoErroAdministradora;
                    return retorno;
                }

                object envio1 = null;
                envio1 = GerarPagamentoParcela(pTransacao, pPef, pContaaPagar);

                retConsumoWS retornoWs1 = Transmitir(envio1, "PayParcel", cURLWebService, "POST");
                GravarArquivoWS(pTransacao, TipoProcessamento.PagarParcela, pPef, retornoWs1.arquivoEnvio, retornoWs1.arquivoRetorno);

                retPagarParcela retornoPamcard1 = ProcessarRetornoPagamentoParcela(pTransacao, retornoWs1, pPef);
                GravarRetornoWS(pTransacao, retornoPamcard1, TipoProcessamento.PagarParcela, pPef);

                // A failed payment is reported with the situation code the payment reply left,
                // which ProcessarRetornoPagamentoParcela does not set.
                if (retornoPamcard1.sucesso == false)
                {
                    retorno.sucesso = false;
                    retorno.mensagem = string.Format("PagarParcela {0}, Retorno: {1}", pPef.sequenciapef, retornoPamcard1.descricao);
                    retorno.codigoSituacaoAdministradora = retornoPamcard1.codigoSituacaoAdministradora;
                    return retorno;
                }

                retorno.codigoSituacaoAdministradora = retornoPamcard1.codigoSituacaoAdministradora;
                retorno.sucesso = true;
                retorno.mensagem = "Sucesso!";
            }
            catch (Exception ex)
            {
                retorno.sucesso = false;
                retorno.mensagem = ex.Message;
            }
            return retorno;
        }
        /// <summary>
        /// Interprets the payment reply. It has the same error rules as the other Processar
        /// methods, but success only sets sucesso and records the code, without any parcel status.
        /// </summary>
        private retPagarParcela ProcessarRetornoPagamentoParcela(Transacao pTransacao, retConsumoWS pRetornoWS, fnc_pef_adiantamento_frotapropria_select pPef)
        {
            var retorno = new retPagarParcela();

            try
            {
                if (pRetornoWS.Erro == true)
                { throw new Exception("Ocorreu erro ao consumir o webservice: " + pRetornoWS.Mensagem); }

                if (pRetornoWS.mensagens.Count > 0)
                {
                    string descricao = "";
                    foreach (var mensagem in pRetornoWS.mensagens)
                    {
                        retorno.codigoErroAdministradora = mensagem.codigoErroAdministradora.ToString();
                        if (mensagem.codigoErroAdministradora.ToString() != "0")
                        {
                            descricao += " - " + mensagem.codigoErroAdministradora + "/" + mensagem.descricao;
                            throw new Exception("Ocorreu erro ao consumir o webservice: " + descricao);
                        }
                        retorno.sucesso = true;
                    }
                }
                else
                {
                    throw new Exception("Sem retorno da administradora");
                }
            }
            catch (Exception ex)
            {
                retorno.sucesso = false;
                retorno.descricao = ex.Message;
                return retorno;
            }

            return retorno;
        }
        /// <summary>
        /// Interprets the status change reply. A zero code copies the parcel status from the reply
        /// and sets sucesso; a transport error, a non-zero code or an empty message list produce
        /// sucesso = false with the reason in descricao.
        /// </summary>
        private retPagarParcela ProcessarRetornoAtualizacaoStatusParcela(Transacao pTransacao, retConsumoWS pRetornoWS, fnc_pef_adiantamento_frotapropria_select pPef)
        {
            var retorno = new retPagarParcela();

            try
            {
                if (pRetornoWS.Erro == true)
                { throw new Exception("Ocorreu erro ao consumir o webservice: " + pRetornoWS.Mensagem); }

                if (pRetornoWS.mensagens.Count > 0)
                {
                    string descricao = "";
                    foreach (var mensagem in pRetornoWS.mensagens)
                    {
                        retorno.codigoErroAdministradora = mensagem.codigoErroAdministradora.ToString();
                        if (mensagem.codigoErroAdministradora.ToString() != "0")
                        {
                            descricao += " - " + mensagem.codigoErroAdministradora + "/" + mensagem.descricao;
                            throw new Exception("Ocorreu erro ao consumir o webservice: " + descricao);
                        }
                        retorno.codigoSituacaoAdministradora = pRetornoWS.statusParcelaConsultada;
                        retorno.sucesso = true;
                    }
                }
                else
                {
                    throw new Exception("Sem retorno da administradora");
                }
            }
            catch (Exception ex)
            {
                retorno.sucesso = false;
                retorno.descricao = ex.Message;
                return retorno;
            }

            return retorno;
        }
        /// <summary>
        /// Overload used by the status query and both payment steps. It stores one return row with
        /// descricao as the message, situacao 2 and no administrator code, and it logs and swallows
        /// any error.
        /// </summary>
        private void GravarRetornoWS(Transacao pTransacao, retPagarParcela pRetornoWS, TipoProcessamento pTipoProcessamento, fnc_pef_adiantamento_frotapropria_select pPef)
        {
            try
            {
                using (pagamentoeletronicofrete_retornoRepositorio retornoRepositorio = new pagamentoeletronicofrete_retornoRepositorio(pTransacao.getContext()))
                {
                    Repositorio.Entidades.Repositorios.pagamentoeletronicofrete_retorno retorno = new pagamentoeletronicofrete_retorno();

                    retorno.sequencia = pPef.sequenciapef;
                    retorno.grupo = pPef.grupo;
                    retorno.empresa = pPef.empresa;
                    retorno.sequenciaretorno = retornoRepositorio.GeraSequencia(pPef.grupo, pPef.empresa, pPef.sequenciapef);
                    retorno.operacao = (int)pTipoProcessamento;
                    retorno.codigoretornoadministradora = null;
                    retorno.mensagemretornoadministradora = pRetornoWS.descricao;
                    retorno.situacao = 2;

                    retorno.dtinc = DateTime.Now;

                    retornoRepositorio.Adicionar(retorno);
                    retornoRepositorio.SaveAll();
                }
            }
            catch (Exception ex)
            {
                log.GravarLog(Maintenance.Enums.enuTipoLog.Error, ToString() + ".GravarRetornoWS", ex, true, EventoWindowsLog, EventoWindowsFonte);
            }
        }
        /// <summary>
        /// Builds the payment envelope: head office, optional contracting unit, the service's trip
        /// id, the client id and a single parcel identified only by its nine-digit client number.
        /// The count is fixed to 1 to match the one parcel added.
        /// </summary>
        public envInserirViagem GerarPagamentoParcela(Transacao transacao, fnc_pef_adiantamento_frotapropria_select pPef, contaapagar pContaaPagar)
        {
            envInserirViagem envioInsercaoViagem = new envInserirViagem();
            envioInsercaoViagem.parcelaN = new List<Parcela>();
            envioInsercaoViagem.contratante = new Contratante();
            envioInsercaoViagem.contratante.documento = new Documento();
            envioInsercaoViagem.contratante.documento.numero = pPef.cnpjfilialmatriz;
            
            envioInsercaoViagem.unidade = new Unidade();
            envioInsercaoViagem.unidade.documento = new Documento();
            if (pPef.cnpjfilialmatriz != pPef.cnpjfilialcontratante)
            {
                if (pPef.filialcontratanteexterior == 1)
                {
                    envioInsercaoViagem.unidade.documento.tipo = TipoDocumentoPessoa.EmPassaporte;
                }
                else
                {
                    envioInsercaoViagem.unidade.documento.tipo = TipoDocumentoPessoa.PessoaJuridica;
                }
                envioInsercaoViagem.unidade.documento.numero = pPef.cnpjfilialcontratante;
                
            }
            // The service's trip id is read from the trip record loaded in PagarParcela.
            envioInsercaoViagem.id = pPef.idviagemadministradora;
            envioInsercaoViagem.idCliente = pPef.sequenciapef;
            Parcela parcela = new Parcela();
            parcela.numeroCliente = pContaaPagar.idparcelapef.ToString().PadLeft(9, '0');
            envioInsercaoViagem.ParcelaQuantidade = 1;
            envioInsercaoViagem.parcelaN.Add(parcela);
            return envioInsercaoViagem;
        }
        /// <summary>
        /// Builds the status change envelope sent before payment. It is the same as the payment
        /// envelope, except that the single parcel also carries statusID Pago.
        /// </summary>
        public envInserirViagem GerarAlteracaoDeParcela(Transacao transacao, fnc_pef_adiantamento_frotapropria_select pPef, contaapagar pContaaPagar)
        {
            envInserirViagem envioInsercaoViagem = new envInserirViagem();
            envioInsercaoViagem.parcelaN = new List<Parcela>();
            envioInsercaoViagem.contratante = new Contratante();
            envioInsercaoViagem.contratante.documento = new Documento();
            envioInsercaoViagem.contratante.documento.numero = pPef.cnpjfilialmatriz;
            
            envioInsercaoViagem.unidade = new Unidade();
            envioInsercaoViagem.unidade.documento = new Documento();
            if (pPef.cnpjfilialmatriz != pPef.cnpjfilialcontratante)
            {               
                if (pPef.filialcontratanteexterior == 1)
                {
                    envioInsercaoViagem.unidade.documento.tipo = TipoDocumentoPessoa.EmPassaporte;
                }
                else
                {
                    envioInsercaoViagem.unidade.documento.tipo = TipoDocumentoPessoa.PessoaJuridica;
                }
                envioInsercaoViagem.unidade.documento.numero = pPef.cnpjfilialcontratante;
            }
            envioInsercaoViagem.id = pPef.idviagemadministradora;
            envioInsercaoViagem.idCliente = pPef.sequenciapef;

            Parcela parcela = new Parcela();
            parcela.numeroCliente = pContaaPagar.idparcelapef.ToString().PadLeft(9, '0');
            parcela.statusID = StatusParcela.Pago;

            envioInsercaoViagem.ParcelaQuantidade = 1;
            envioInsercaoViagem.parcelaN.Add(parcela);
            return envioInsercaoViagem;                       
        }
    }
}
