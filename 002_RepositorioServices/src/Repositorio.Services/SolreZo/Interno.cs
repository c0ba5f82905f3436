/*
 * Wraps a remote SOAP service and local database tables to list certificates, create random text
 * tokens, check that a configured service URL answers, and decide whether a product license is
 * authorized. The constructor builds the shared parameter object, logger and SOAP client, and
 * points the client at a URL taken from configuration. Every public method catches its own
 * exceptions, logs them through the shared logger, and reports failure as null or as an error flag
 * and message on a result object. License checks read client, product, branch and license rows,
 * decrypt the stored token with DES, and compare the JSON fields inside it against the request.
 * Dispose releases the SOAP client.
 */
using Repositorio.Entidades;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.Maintenance;
using Repositorio.Services.WS.Drateviovirtual2;
using Repositorio.Services.WS.Interno;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Security.Cryptography;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web.Script.Serialization;

namespace Repositorio.Services.SolreZo
{
    public class Interno : IDisposable
    {
        /// <summary>
        /// Event log name and source, kept so that every later log call writes to the same Windows
        /// event log as the logger built in the constructor.
        /// </summary>
        private string EventoWindowsLog;
        private string EventoWindowsFonte;
        /// <summary>
        /// Holds the log switches and the base service URL read in the constructor; it is created
        /// here when the caller passes null.
        /// </summary>
        private Repositorio.Services.Maintenance.SolreZo ParametroSistema;
        private Repositorio.Services.Maintenance.LogIncluir log;
        private Repositorio.Services.WS.Interno.Interno interno;

        /// <summary>
        /// Order matters: ParametroSistema must exist before the logger is built, because the
        /// logger takes its debug, error, warning and SQL switches from it.
        /// </summary>
        public Interno(Repositorio.Services.Maintenance.SolreZo pParametroSistema, string pEventoWindowsLog, string pEventoWindowsFonte)
        {
            EventoWindowsLog = pEventoWindowsLog;
            EventoWindowsFonte = pEventoWindowsFonte;
            if (pParametroSistema == null)
                ParametroSistema = new Repositorio.Services.Maintenance.SolreZo(EventoWindowsLog, EventoWindowsFonte);
            else
                ParametroSistema = pParametroSistema;
            log = new LogIncluir(Repositorio.Services.Maintenance.Enums.enuCodigoServico.SolreZo, EventoWindowsLog,
                                   EventoWindowsFonte, pCarregarParametro: true, pLogDebug: ParametroSistema.logDebug,
                                   pLogError: ParametroSistema.logError, pLogWarning: ParametroSistema.logWarning, pLogSQL: ParametroSistema.logSQL);
            interno = new Repositorio.Services.WS.Interno.Interno();
            // The timeout is in milliseconds, so 600000 lets one SOAP call run for up to ten
            // minutes.
            interno.Timeout = 600000;
            string url = ParametroSistema.URLEDIWS;
            // With an empty base URL the client keeps whatever default address its proxy class was
            // generated with.
            if (!String.IsNullOrEmpty(url))
            {
                if (url.Substring(url.Length - 1, 1) != "/")
                    url += "/";
                interno.Url = url + "DrateVio/EDIWS/Interno.asmx";
            }
        }

        /// <summary>
        /// Returns the service's certificates as a list, or null after logging if the call fails,
        /// so callers must test for null.
        /// </summary>
        public List<Certificado> GetCertificados()
        {
            List<Certificado> listaCertificado = new List<Certificado>();
            try
            {
                return interno.GetCertificados().ToList();
            }
            catch (Exception ex)
            {
                log.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error, this.ToString() + ".GetCertificados", ex, true, EventoWindowsLog, EventoWindowsFonte);
                return null;
            }
        }

        /// <summary>
        /// Builds the text complement + "-" + new GUID + "-" + local timestamp, then returns it as
        /// Base64 of its ASCII bytes. For "abc" the encoded text has the form
        /// "abc-&lt;guid&gt;-&lt;14 digits&gt;", and a new GUID makes each call differ.
        /// </summary>
        public string GerarToken(string complementotoken)
        {
            try
            {
                string basetoken = Guid.NewGuid().ToString();
                basetoken = complementotoken + "-" + basetoken + "-" + DateTime.Now.ToString("yyyymmddhhmmss");
                var plainTextBytes = System.Text.Encoding.ASCII.GetBytes(basetoken);
                return Convert.ToBase64String(plainTextBytes);
            }
            catch (Exception ex)
            {
                log.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error, this.ToString() + ".GerarToken", ex, true, EventoWindowsLog, EventoWindowsFonte);
                return null;
            }
        }

        /// <summary>
        /// Looks up a stored base URL by service code and parameter name, appends the
        /// DrateVioVirtual2 endpoint path, and calls its Versao method to prove the endpoint
        /// answers. On success the result carries the full URL and the reported version.
        /// </summary>
        public Repositorio.Entidades.SolreZo.Interno.retValidarUrlEDIWSServico ValidarUrlEDIWSServico(int pCodigoServico, string pNomeParametro)
        {
            Repositorio.Entidades.SolreZo.Interno.retValidarUrlEDIWSServico retorno = new Entidades.SolreZo.Interno.retValidarUrlEDIWSServico();
            try
            {
                string urlvalidacao = "";
                using (var contexto = new Repositorio.DAL.Contexto.Transacao())
                {
                    // Routes the context's procedure logging into this class's logger, so database
                    // activity lands in the same log as the errors written here.
                    contexto.SetProcedureLog(log.GravaLog);
                    using (var gerenciamentoservico_parametroRepositorio = new Repositorio.DAL.Repositorios.gerenciamentoservico_parametroRepositorio(contexto.getContext()))
                    {
                        // Only the first matching parameter row is used if several share the same
                        // code and name.
                        var gerenciamentoservico_parametro = gerenciamentoservico_parametroRepositorio.Get(x => x.codigoservico == pCodigoServico && x.nomeparametro == pNomeParametro).FirstOrDefault();
                        if (gerenciamentoservico_parametro == null)
                        {
                            retorno.erro = true;
                            retorno.mensagem = "Processo abortado! Parametro não encontrado.";
                            return retorno;
                        }
                        urlvalidacao = gerenciamentoservico_parametro.valorparametro;
                    }
                }
                if (String.IsNullOrEmpty(urlvalidacao))
                {
                    retorno.erro = true;
                    retorno.mensagem = "Processo abortado! Url WS não definada.";
                    return retorno;
                }
                if (urlvalidacao.Substring(urlvalidacao.Length - 1, 1) != "/")
                    urlvalidacao += "/";
                urlvalidacao = urlvalidacao + "DrateVio/EDIWS/DrateVioVirtual2.asmx";
                retorno.urlvalidacaows = urlvalidacao;

                using (var ws = new DrateVioVirtual2())
                {
                    ws.Url = urlvalidacao;
                    retorno.versaoediws = ws.Versao();
                }
                retorno.erro = false;
                retorno.mensagem = "WebService consumido com sucesso!";
            }
            catch (Exception ex)
            {
                log.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error, this.ToString() + ".ValidarUrlEDIWSServico", ex, true, EventoWindowsLog, EventoWindowsFonte);
                // Any failure, whether database, network or SOAP fault, ends here, and the
                // exception message is passed back to the caller inside mensagem.
                string Message = ex.Message == null ? "" : ex.Message.ToString();
                retorno.erro = true;
                retorno.mensagem = String.Format("Processo abortado! Ocorreu um erro ao acessar o EDIWS: {0}", Message);
            }
            return retorno;
        }

        /// <summary>
        /// Decides whether product pIDProd is licensed, either for the whole installation when
        /// pCNPJ is empty or for the branch with that CNPJ. erro marks a failed check, and
        /// autorizado carries the answer. A missing license is a normal "not available" result, not
        /// an error.
        /// </summary>
        public Repositorio.Entidades.TelnetoIntegra.Licenca.retStatusTokenLicenca StatusTokenLicenca(int pIDProd, string pCNPJ)
        {
            Repositorio.Entidades.TelnetoIntegra.Licenca.retStatusTokenLicenca retorno = new Repositorio.Entidades.TelnetoIntegra.Licenca.retStatusTokenLicenca();
            try
            {
                string constring = System.Configuration.ConfigurationManager.ConnectionStrings["ConnDB"].ConnectionString;
                // The lazy group stops at the first semicolon after the key. For
                // "...;EntityAdminDatabase=db01_trunk;..." it captures "db01_trunk". Without that
                // key followed by a semicolon, nothing matches the list and the normal license
                // check runs.
                String bancodados = Regex.Match(constring, "EntityAdminDatabase=(?<bancodados>.*?);").Groups["bancodados"].Value;
                //Sem bloqueio de licença em ambiente de desenvolvimento.
                List<string> bancoliberado = new List<string>() { "db01_branch", "db01_trunk", "windev3_trunk" };
                if (bancoliberado.Contains(bancodados))
                {
                    retorno.erro = false;
                    retorno.mensagem = "Ambiente de desenvolvimento.";
                    retorno.autorizado = true;
                    return retorno;
                }
                produtodistribuicao_licenca produtodistribuicao_licenca = null;
                long? idclienteTelnetoIntegra = null;
                using (var contexto = new Repositorio.DAL.Contexto.Transacao())
                {
                    using (var aboutjetclassRepositorio = new Repositorio.DAL.Repositorios.aboutjetclassRepositorio(contexto.getContext()))
                    {
                        // The client id comes from the first row of this table; the token must
                        // later name the same client.
                        idclienteTelnetoIntegra = aboutjetclassRepositorio.GetAll().FirstOrDefault().idclientepraxiointegra;
                        if (idclienteTelnetoIntegra == null)
                        {
                            retorno.erro = true;
                            retorno.mensagem = "Processo Abortado Validando Licença! Cliente não encontrado.";
                            retorno.autorizado = false;
                            return retorno;
                        }
                    }
                    using (var produtodistribuicaoRepositorio = new Repositorio.DAL.Repositorios.produtodistribuicaoRepositorio(contexto.getContext()))
                    {
                        // The product must exist locally before any license row is searched.
                        if (produtodistribuicaoRepositorio.Get(x => x.id == pIDProd).FirstOrDefault() == null)
                        {
                            retorno.erro = true;
                            retorno.mensagem = "Processo Abortado Validando Licença! Produto não encontrado.";
                            retorno.autorizado = false;
                            return retorno;
                        }
                    }
                    using (var produtodistribuicao_licencaRepositorio = new Repositorio.DAL.Repositorios.produtodistribuicao_licencaRepositorio(contexto.getContext()))
                    {
                        if (String.IsNullOrEmpty(pCNPJ))
                        {
                            // With no CNPJ, only a license row with no branch (filial null) counts
                            // as the installation-wide license.
                            produtodistribuicao_licenca = produtodistribuicao_licencaRepositorio.Get(x => (x.idproddist == pIDProd) && (x.filial == null)).FirstOrDefault();
                        }
                        else
                        {
                            using (var filialRepositorio = new Repositorio.DAL.Repositorios.filialRepositorio(contexto.getContext()))
                            {
                                // With a CNPJ, the branch row supplies group, company and branch
                                // code, and the license must match all three. An unknown CNPJ
                                // leaves the license null and falls through to "not available".
                                filial filial = filialRepositorio.Get(x => (x.cnpj == pCNPJ)).FirstOrDefault();
                                if (filial != null)
                                {
                                    produtodistribuicao_licenca = produtodistribuicao_licencaRepositorio.Get(x => ((x.idproddist == pIDProd) && (x.grupo == filial.grupo) && (x.empresa == filial.empresa) && (x.filial == filial.codigo))).FirstOrDefault();
                                }
                            }
                        }
                    }
                }
                if (produtodistribuicao_licenca == null)
                {
                    retorno.erro = false;
                    retorno.mensagem = "Licença não disponível.";
                    retorno.autorizado = false;
                    return retorno;
                }
                if (String.IsNullOrEmpty(produtodistribuicao_licenca.token))
                {
                    retorno.erro = true;
                    retorno.mensagem = "Processo Abortado Validando Licença! Token não definido.";
                    retorno.autorizado = false;
                    return retorno;
                }
                // The stored token is Base64 DES ciphertext of a JSON object. Decrypting it yields
                // the client, product, CNPJ, block flag and expiry fields checked below.
                var textotoken = ObterTextoToken("CHANGEME", "SECRET_PLACEHOLDER", produtodistribuicao_licenca.token);
                var js = new JavaScriptSerializer();
                var tokenlicenca = js.Deserialize<Repositorio.Entidades.TelnetoIntegra.Licenca.tokenLicenca>(textotoken);
                // The checks run in a fixed order: client, then product, then CNPJ. The first
                // mismatch returns its own message and later checks are skipped.
                if (idclienteTelnetoIntegra != tokenlicenca.idCli)
                {
                    retorno.erro = true;
                    retorno.mensagem = "Processo Abortado Validando Licença! Token com divergência de cliente.";
                    retorno.autorizado = false;
                    return retorno;
                }
                if (pIDProd != tokenlicenca.idProd)
                {
                    retorno.erro = true;
                    retorno.mensagem = "Processo Abortado Validando Licença! Token com divergência de produto.";
                    retorno.autorizado = false;
                    return retorno;
                }
                if (!String.IsNullOrEmpty(pCNPJ))
                {
                    // A branch request needs a token issued for a branch. A token with an empty
                    // CNPJ is installation-wide and is rejected here as the wrong license type.
                    if (String.IsNullOrEmpty(tokenlicenca.cnpj))
                    {
                        retorno.erro = true;
                        retorno.mensagem = "Processo Abortado Validando Licença! Token com divergência de Tipo de licença.";
                        retorno.autorizado = false;
                        return retorno;
                    }
                    if (pCNPJ != tokenlicenca.cnpj)
                    {
                        retorno.erro = true;
                        retorno.mensagem = "Processo Abortado Validando Licença! Token com divergência de CNPJ.";
                        retorno.autorizado = false;
                        return retorno;
                    }
                }
                retorno.erro = false;
                // A block flag of 1 refuses the license whatever the date. Otherwise only dates
                // are compared, so a token valid through today is still accepted, and one whose
                // date is yesterday is expired.
                if (tokenlicenca.bloq == 1)
                {
                    retorno.autorizado = false;
                    retorno.mensagem = "Licença expirada.";
                }
                else
                {
                    if (tokenlicenca.dtval.Date < DateTime.Now.Date)
                    {
                        retorno.autorizado = false;
                        retorno.mensagem = "Licença expirada.";
                    }
                    else
                    {
                        retorno.autorizado = true;
                        retorno.mensagem = "Licença liberada.";
                    }
                }
            }
            catch (Exception ex)
            {
                log.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error, this.ToString() + ".StatusTokenLicenca", ex, true, EventoWindowsLog, EventoWindowsFonte);
                string Message = ex.Message == null ? "" : ex.Message.ToString();
                string InnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string StackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                // Only the exception message is returned to the caller. The full exception,
                // including any inner exception and stack trace, goes to the log in the call
                // above.
                string erro = String.Format("{0}", Message);
                String.Format("Message: {0}," + Environment.NewLine + " InnerException: {1}," + Environment.NewLine + " StackTrace: {2}", Message, InnerException, StackTrace);
                retorno.erro = true;
                retorno.mensagem = erro;
                retorno.autorizado = false;
            }
            return retorno;
        }

        /// <summary>
        /// Reverse of ObterTextoToken: encrypts UTF-8 text with DES, using the first string as key
        /// and the second as IV, and returns Base64. Both strings must encode to 8 bytes, or the
        /// provider throws.
        /// </summary>
        private string ObterTokenTexto(string pPublicKey, string pSecretKey, string pTexto)
        {
            string token = "";

            byte[] SecretKeyByte = new byte[0];
            SecretKeyByte = System.Text.Encoding.UTF8.GetBytes(pSecretKey);

            byte[] PublicKeyByte = new byte[0];
            PublicKeyByte = System.Text.Encoding.UTF8.GetBytes(pPublicKey);
            byte[] EncryptedDataByte = System.Text.Encoding.UTF8.GetBytes(pTexto);
            using (DESCryptoServiceProvider cryptProvider = new DESCryptoServiceProvider())
            {
                MemoryStream memoryStreamString = new MemoryStream();
                var CS = new CryptoStream(memoryStreamString, cryptProvider.CreateEncryptor(PublicKeyByte, SecretKeyByte), CryptoStreamMode.Write);
                CS.Write(EncryptedDataByte, 0, EncryptedDataByte.Length);
                // FlushFinalBlock writes the last padded block. Without it the ciphertext would be
                // cut short and could not be decrypted.
                CS.FlushFinalBlock();
                token = Convert.ToBase64String(memoryStreamString.ToArray());
            }
            return token;
        }

        /// <summary>
        /// Decrypts a Base64 DES token back to UTF-8 text with the same key/IV pairing as
        /// ObterTokenTexto, so a token is only readable with the same two strings it was made with.
        /// </summary>
        private string ObterTextoToken(string pPublicKey, string pSecretKey, string pToken)
        {
            string texto = "";

            byte[] SecretKeyByte = new byte[0];
            SecretKeyByte = System.Text.Encoding.UTF8.GetBytes(pSecretKey);

            byte[] PublicKeyByte = new byte[0];
            PublicKeyByte = System.Text.Encoding.UTF8.GetBytes(pPublicKey);

            MemoryStream memoryStreamString = null;
            // Spaces are turned back into '+', since '+' is a Base64 digit and a space is not;
            // FromBase64String would otherwise reject or misread the token.
            byte[] tokenByte = new byte[pToken.Replace(" ", "+").Length];
            tokenByte = System.Convert.FromBase64String(pToken.Replace(" ", "+"));
            using (DESCryptoServiceProvider cryptProvider = new DESCryptoServiceProvider())
            {
                memoryStreamString = new MemoryStream();
                var CS = new CryptoStream(memoryStreamString, cryptProvider.CreateDecryptor(PublicKeyByte, SecretKeyByte), CryptoStreamMode.Write);
                CS.Write(tokenByte, 0, tokenByte.Length);
                // Checks and strips the padding. A wrong key or a damaged token usually throws
                // here, and StatusTokenLicenca turns that into an error result.
                CS.FlushFinalBlock();
                texto = System.Text.Encoding.UTF8.GetString(memoryStreamString.ToArray());
            }
            return texto;
        }

        /// <summary>
        /// Only the SOAP client needs releasing. The database contexts and repositories are created
        /// and disposed inside each method.
        /// </summary>
        public void Dispose()
        {
            if (interno != null)
                interno.Dispose();
        }
    }
}
