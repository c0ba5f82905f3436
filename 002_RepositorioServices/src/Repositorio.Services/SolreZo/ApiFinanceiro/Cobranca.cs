/*
 * Runs billing operations for invoices and cedent accounts: registering an invoice with the bank,
 * listing slips, Baixar, and generating, querying and cancelling Pix charges. Each public method
 * opens its own Contexto.Transacao and builds a LogIncluir on that transaction's context, which
 * also becomes the transaction's procedure log. It then loads the invoice or cedent account
 * through repositories that share the same context, validates the API licence and hands the
 * transaction, invoice and account to Cobranca.BancoBrasil.Transmissao. Failures caught inside
 * each method's try block are logged and returned as a retornoWsFinanceiro with erro set and
 * mensagem filled, not rethrown. The only state kept between calls is the three constructor
 * values, used for the licence check and Windows event logging.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using Repositorio.Entidades.Repositorios;
using Repositorio.DAL.Repositorios;
using static Repositorio.Services.Maintenance.Enums;
using Repositorio.Services.Maintenance;
using System.Threading.Tasks;
using Repositorio.Util;
using System.Diagnostics;
using Repositorio.Entidades.SolreZo.ApiFinanceiro;
using DrateVio.Virtual.OpenAccess;
using Contexto = Repositorio.DAL.Contexto;

namespace Repositorio.Services.SolreZo.ApiFinanceiro
{
    /// <summary>
    /// Holds no per-call state: every method creates its own transaction, logger and repositories,
    /// so one instance can serve calls one after another without reset.
    /// </summary>
    public class Cobranca1
    {
        /// <summary>
        /// Windows event log name, passed both to LicencaAPI and to the GravarLog overload that
        /// takes an exception object.
        /// </summary>
        string EventoWindowsLog;
        /// <summary>
        /// Windows event source name, used alongside EventoWindowsLog in the same two places.
        /// </summary>
        string EventoWindowsFonte;
        /// <summary>
        /// System parameters object, read only by LicencaAPI during licence validation.
        /// </summary>
        Repositorio.Services.Maintenance.SolreZo ParametroSistema;

        /// <summary>
        /// Only stores the three values; nothing is validated or opened here, so a null argument
        /// surfaces only when a method later uses it.
        /// </summary>
        public Cobranca1(Repositorio.Services.Maintenance.SolreZo pParametroSistema, string pcEventoWindowsLog, string pcEventoWindowsFonte)
        {
            this.EventoWindowsLog = pcEventoWindowsLog;
            this.EventoWindowsFonte = pcEventoWindowsFonte;
            this.ParametroSistema = pParametroSistema;
        }

        /// <summary>
        /// Applies the longest chain of checks in the class before registering: the invoice must
        /// exist, the licence must pass, posicaocnab must be 1, banco must be set and pass In(1),
        /// the cedent account must exist and its convênio must be seven characters. Only then does
        /// it await EnviaBoleto and return that result unchanged. Each rejection returns early with
        /// erro true and a Portuguese message.
        /// </summary>
        public async Task<retornoWsFinanceiro> RegistraFaturaNoBanco(int pnGrupo, int pnEmpresa, int pnFilial, int pnUnidade, int pnSequencia)
        {
            retornoWsFinanceiro loRetorno = new retornoWsFinanceiro();
            // The await further down sits inside this using, so the transaction is disposed only
            // after EnviaBoleto has finished or thrown.
            using (var loTransacao = new Contexto.Transacao())
            {
                // The logger writes through the transaction's context, so log entries go through
                // the same connection as the invoice and account lookups.
                LogIncluir lo = new LogIncluir(enuCodigoServico.SolreZo,
                    null, null, loTransacao.getContext(),
                    false, false, false, false, false);
                // Wraps lo.GravaLog as an Action<string> for SetProcedureLog; lo has to exist
                // before this line because the delegate is bound to that instance.
                loTransacao.SetProcedureLog(new Action<string>(lo.GravaLog));
                try
                {
                    // busca o faturamento
                    fatura loFatura = new fatura();
                    faturaRepositorio loFatBoletoRepo = new faturaRepositorio(loTransacao.getContext());
                    // Looks the invoice up by the five-part key grupo, empresa, filial, unidade,
                    // sequencia; a null result means no row matched that key.
                    loFatura = loFatBoletoRepo.BuscarFaturaByPK(pnGrupo, pnEmpresa, pnFilial, pnUnidade, pnSequencia);
                    if (loFatura == null)
                    {
                        loRetorno.erro = true;
                        loRetorno.mensagem = string.Format("A fatura com a sequencia {0} da filial {1}, não foi encontrada", pnSequencia, pnFilial);
                        // This entry carries no invoice fields because there is no invoice to take
                        // them from, unlike the later rejections.
                        lo.GravarLog(enuTipoLog.Error, string.Concat(this.ToString(), ".RegistraFaturaNoBanco"), loRetorno.mensagem, "");
                        return loRetorno;
                    }
                    int nTipoConvenio = 0;
                    // banco is nullable, and Nullable.Equals(1) is true only when a value is
                    // present and equals 1. So banco 1 gives type 21, while banco null or banco
                    // 237 leaves 0 for the licence check.
                    if (loFatura.banco.Equals(1)) nTipoConvenio = 21;
                    //Valida Licença para Processamento
                    var licenca = new Repositorio.Services.Helpers.Licenca.LicencaAPI(lo, EventoWindowsLog, EventoWindowsFonte,ParametroSistema).ValidaLicencaAPI(nTipoConvenio);
                    // The licence is checked before the position and bank checks, so a licence
                    // failure is reported even for an invoice that would be rejected later for
                    // another reason.
                    if (licenca.erro)
                    {
                        loRetorno.erro = true;
                        loRetorno.mensagem = licenca.mensagem;
                        // From this point every log entry passes the invoice's type, keys,
                        // diferenciadornumero, sequencia, client and issue date, so the entry can
                        // be traced back to the invoice.
                        lo.GravarLog(enuTipoLog.Error, string.Concat(this.ToString(), ".RegistraFaturaNoBanco"), loRetorno.mensagem, "", 
                            loFatura.tipodocumentofaturado, loFatura.grupo
                            , loFatura.empresa, loFatura.filial, loFatura.unidade, loFatura.diferenciadornumero, 0, loFatura.sequencia
                            , loFatura.cliente, loFatura.dtemissao);
                        return loRetorno;
                    }

                    // Only invoices whose posicaocnab is exactly 1 go on to the bank; any other
                    // value stops here.
                    if (!loFatura.posicaocnab.Equals(1))
                    {
                        loRetorno.erro = true;
                        loRetorno.mensagem = string.Format("A fatura {0} da filial {1}, não esta definida para envio ao banco", loFatura.numero, loFatura.filial);
                        // Only this rejection and the missing-bank one below also write the
                        // message into the invoice history through GravaHistorico. The other
                        // rejections only reach the log.
                        loFatBoletoRepo.GravaHistorico(loFatura, loRetorno.mensagem);
                        lo.GravarLog(enuTipoLog.Error, string.Concat(this.ToString(), ".RegistraFaturaNoBanco"), loRetorno.mensagem, "", 
                            loFatura.tipodocumentofaturado, loFatura.grupo
                            , loFatura.empresa, loFatura.filial, loFatura.unidade, loFatura.diferenciadornumero, 0, loFatura.sequencia
                            , loFatura.cliente, loFatura.dtemissao);
                        return loRetorno;
                    }

                    // This guard has to come before loFatura.banco.Value is read for the account
                    // lookup, because Value throws on a null bank.
                    if (!loFatura.banco.HasValue)
                    {
                        loRetorno.erro = true;
                        loRetorno.mensagem = string.Format("A fatura {0} da filial {1}, não possui banco informado", loFatura.numero, loFatura.filial);
                        loFatBoletoRepo.GravaHistorico(loFatura, loRetorno.mensagem);
                        lo.GravarLog(enuTipoLog.Error, string.Concat(this.ToString(), ".RegistraFaturaNoBanco"), loRetorno.mensagem, "", 
                            loFatura.tipodocumentofaturado, loFatura.grupo
                            , loFatura.empresa, loFatura.filial, loFatura.unidade, loFatura.diferenciadornumero, 0, loFatura.sequencia
                            , loFatura.cliente, loFatura.dtemissao);
                        return loRetorno;
                    }
                    // Banks that fail In(1) stop here. The message pads the bank number to three
                    // digits, so 33 is shown as "033".
                    if (!loFatura.banco.In(1))
                    {
                        loRetorno.erro = true;
                        loRetorno.mensagem = string.Concat("Integração via API para o banco ",
                            loFatura.banco.HasValue ? ((int)(loFatura.banco)).ToString("000") : null, ", não esta disponível");
                        
                        lo.GravarLog(enuTipoLog.Error, string.Concat(this.ToString(), ".RegistraFaturaNoBanco"), loRetorno.mensagem, "", 
                            loFatura.tipodocumentofaturado, loFatura.grupo
                            , loFatura.empresa, loFatura.filial, loFatura.unidade, loFatura.diferenciadornumero, 0, loFatura.sequencia
                            , loFatura.cliente, loFatura.dtemissao);
                        return loRetorno;
                    }

                    // This inner try covers the steps after the invoice is known, so its catches
                    // can log with the invoice fields. It swallows the exception and execution
                    // falls through to the final return.
                    try
                    {
                        // busca os dados da conta cedente
                        banco_conta_cedente loConta = new banco_conta_cedente();
                        banco_conta_cedenteRepositorio loContaRepo = new banco_conta_cedenteRepositorio(loTransacao.getContext());
                        // Every key of the account lookup comes from the invoice: grupo, empresa,
                        // bank, agência, conta, código cedente and modalidade de cobrança.
                        loConta = loContaRepo.BuscarContaCedente(loFatura.grupo, loFatura.empresa, loFatura.banco.Value, loFatura.agencia, loFatura.conta,
                                        loFatura.codigocedente, loFatura.modalidadecobranca);
                        if (loConta == null)
                        {
                            loRetorno.erro = true;
                            // The object array fills the four placeholders in order: cedent code,
                            // account, branch, bank.
                            loRetorno.mensagem = string.Format("Conta cedente {0} não encontrada para a conta {1} da agência {2} do banco {3}",
                            new object[] { loFatura.codigocedente, loFatura.conta, loFatura.agencia, loFatura.banco });
                            lo.GravarLog(enuTipoLog.Error, string.Concat(this.ToString(), ".RegistraFaturaNoBanco"), loRetorno.mensagem, "", 
                                loFatura.tipodocumentofaturado, loFatura.grupo
                                , loFatura.empresa, loFatura.filial, loFatura.unidade, loFatura.diferenciadornumero, 0, loFatura.sequencia
                                , loFatura.cliente, loFatura.dtemissao);
                            return loRetorno;
                        }
                        // Count() over a string counts its characters, so "1234567" passes while
                        // "123456" or "12345678" is rejected. A null codigoconvenio makes Count
                        // throw ArgumentNullException, which the ArgumentException catch below
                        // turns into the reply message.
                        if (loConta.codigoconvenio.Count() != 7)
                        {
                            loRetorno.erro = true;
                            loRetorno.mensagem = "Tipo de convênio não suportado para este tipo de integração, são permitidos somente convênios de 7 dígitos";
                            lo.GravarLog(enuTipoLog.Error, string.Concat(this.ToString(), ".RegistraFaturaNoBanco"), loRetorno.mensagem, "", 
                                loFatura.tipodocumentofaturado, loFatura.grupo
                                , loFatura.empresa, loFatura.filial, loFatura.unidade, loFatura.diferenciadornumero, 0, loFatura.sequencia
                                , loFatura.cliente, loFatura.dtemissao);
                            return loRetorno;
                        }
                        // registra o boleto no banco
                        Services.SolreZo.ApiFinanceiro.Cobranca.BancoBrasil.Transmissao loTransmissao = new Cobranca.BancoBrasil.Transmissao();
                        // The Transmissao result is returned as it is. An exception thrown while
                        // awaiting it is caught by the inner catches below and does not leave the
                        // method.
                        return await loTransmissao.EnviaBoleto(loTransacao, loFatura, loConta);
                    }
                    catch (ArgumentException ex)
                    {
                        // ArgumentException and its subclasses are caught before the general
                        // Exception, so their plain message reaches the caller without the
                        // stack-trace dump.
                        loRetorno.erro = true;
                        loRetorno.mensagem = ex.Message;
                        lo.GravarLog(enuTipoLog.Error, string.Concat(this.ToString(), ".RegistraFaturaNoBanco"), loRetorno.mensagem, "", 
                            loFatura.tipodocumentofaturado, loFatura.grupo
                            , loFatura.empresa, loFatura.filial, loFatura.unidade, loFatura.diferenciadornumero, 0, loFatura.sequencia
                            , loFatura.cliente, loFatura.dtemissao);
                    }
                    catch (Exception erro)
                    {
                        // Unexpected errors are logged twice: first the exception object, with the
                        // Windows event log and source names, and then the composed message
                        // together with the invoice fields.
                        lo.GravarLog(enuTipoLog.Error, string.Concat(this.ToString(), ".RegistraFaturaNoBanco"), erro, true, EventoWindowsLog, EventoWindowsFonte);
                        // Each part is reduced to an empty string when absent. For an exception
                        // with no inner exception, the reply reads "Erro SolreZo, Message:
                        // <text>;" followed by an empty InnerException part and the stack trace.
                        string cLogMess = erro.Message == null ? "" : erro.Message.ToString();
                        string cLogInnerException = erro.InnerException == null ? "" : erro.InnerException.ToString();
                        string cLogStackTrace = erro.StackTrace == null ? "" : erro.StackTrace.ToString();

                        loRetorno.erro = true;
                        loRetorno.mensagem = string.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2}", cLogMess, cLogInnerException, cLogStackTrace);
                        lo.GravarLog(enuTipoLog.Error, string.Concat(this.ToString(), ".RegistraFaturaNoBanco"), loRetorno.mensagem, "", 
                            loFatura.tipodocumentofaturado, loFatura.grupo
                            , loFatura.empresa, loFatura.filial, loFatura.unidade, loFatura.diferenciadornumero, 0, loFatura.sequencia
                            , loFatura.cliente, loFatura.dtemissao);
                    }

                }
                catch (ArgumentException ex)
                {
                    // The outer catches cover the invoice lookup, the licence call and the early
                    // checks. Their log entries omit invoice fields because loFatura may still be
                    // null here.
                    loRetorno.erro = true;
                    loRetorno.mensagem = ex.Message;
                    lo.GravarLog(enuTipoLog.Error, string.Concat(this.ToString(), ".RegistraFaturaNoBanco"), loRetorno.mensagem, "");
                }
                catch (Exception erro)
                {
                    // Same double logging as the inner general catch, but without invoice
                    // identification.
                    lo.GravarLog(enuTipoLog.Error, string.Concat(this.ToString(), ".RegistraFaturaNoBanco"), erro, true, EventoWindowsLog, EventoWindowsFonte);
                    string cLogMess = erro.Message == null ? "" : erro.Message.ToString();
                    string cLogInnerException = erro.InnerException == null ? "" : erro.InnerException.ToString();
                    string cLogStackTrace = erro.StackTrace == null ? "" : erro.StackTrace.ToString();

                    loRetorno.erro = true;
                    loRetorno.mensagem = string.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2}", cLogMess, cLogInnerException, cLogStackTrace);
                    lo.GravarLog(enuTipoLog.Error, string.Concat(this.ToString(), ".RegistraFaturaNoBanco"), loRetorno.mensagem, "");
                }
                // Reached only after one of the catches has filled loRetorno; every successful or
                // rejected path has already returned.
                return loRetorno;
            }
        }

        /// <summary>
        /// Works from cedent account data given by the caller rather than from an invoice. Unlike
        /// the other methods it checks that the account exists before it validates the licence. The
        /// method is not async: rejections are wrapped with Task.FromResult, and on success the
        /// Transmissao task is returned directly.
        /// </summary>
        public Task<retornoWsFinanceiro> ListaBoletos(int pGrupo, int pEmpresa, int pBanco, string pAgencia, string pConta
            , string pCodigocedente, string pModalidadecobranca, string pIndicadorSituacao, DateTime pDataInicial)
        {
            retornoWsFinanceiro loRetorno = new retornoWsFinanceiro();
            using (var loTransacao = new Contexto.Transacao())
            {
                LogIncluir lo = new LogIncluir(enuCodigoServico.SolreZo,
                    null, null, loTransacao.getContext(), false, false, false, false, false);
                loTransacao.SetProcedureLog(new Action<string>(lo.GravaLog));
                try
                {
                    // busca os dados da conta cedente
                    var loConta = new Repositorio.Entidades.Repositorios.banco_conta_cedente();
                    // The seven account keys come straight from the parameters, so pBanco must be
                    // given as a plain int here instead of being read from an invoice.
                    loConta = new banco_conta_cedenteRepositorio(loTransacao.getContext())
                        .BuscarContaCedente(pGrupo, pEmpresa, pBanco, pAgencia, pConta, pCodigocedente, pModalidadecobranca);
                    if (loConta == null)
                    {
                        loRetorno.erro = true;
                        loRetorno.mensagem = string.Format("Conta cedente {0} não encontrada para a conta {1} da agência {2} do banco {3}"
                            , pCodigocedente, pConta, pAgencia, pBanco);
                        lo.GravarLog(enuTipoLog.Error, string.Concat(this.ToString(), ".ListaBoletos"), loRetorno.mensagem, "");
                        // Task.FromResult wraps the rejection so that callers always receive a
                        // completed task for early failures.
                        return Task.FromResult(loRetorno);
                    }
                    // Realiza a validação da licença para consumo da API
                    int nTipoConvenio = 0;
                    // Same mapping as in the invoice methods: bank 1 selects licence type 21, and
                    // any other bank number leaves 0.
                    if (pBanco.Equals(1)) nTipoConvenio = 21;
                    // This is the only licence call in the class that passes an explicit second
                    // argument (null); the invoice-based methods use the one-argument form.
                    var licenca = new Repositorio.Services.Helpers.Licenca.LicencaAPI(lo, EventoWindowsLog, EventoWindowsFonte, ParametroSistema).ValidaLicencaAPI(nTipoConvenio, null);
                    if (licenca.erro)
                    {
                        loRetorno.erro = true;
                        loRetorno.mensagem = licenca.mensagem;
                        lo.GravarLog(enuTipoLog.Error, string.Concat(this.ToString(), ".RegistraFaturaNoBanco"), loRetorno.mensagem, "");
                        return Task.FromResult(loRetorno);
                    }
                    // Same seven-character convênio rule as in RegistraFaturaNoBanco. A null
                    // convênio throws ArgumentNullException, which the ArgumentException catch
                    // below handles.
                    if (loConta.codigoconvenio.Count() != 7)
                    {
                        loRetorno.erro = true;
                        loRetorno.mensagem = "Tipo de convênio não suportado para este tipo de integração, são permitidos somente convênios de 7 dígitos";
                        lo.GravarLog(enuTipoLog.Error, string.Concat(this.ToString(), ".RegistraFaturaNoBanco"), loRetorno.mensagem, "");
                        return Task.FromResult(loRetorno);
                    }

                    Services.SolreZo.ApiFinanceiro.Cobranca.BancoBrasil.Transmissao loTransmissao = new Cobranca.BancoBrasil.Transmissao();
                    // pIndicadorSituacao and pDataInicial are passed through without any check in
                    // this method. Whatever filtering applies to them happens inside
                    // Transmissao.ListaBoletos.
                    return loTransmissao.ListaBoletos(loTransacao, loConta, pIndicadorSituacao, pDataInicial);
                }
                catch (ArgumentException ex)
                {
                    // Reports the exception message directly, without the stack-trace dump built
                    // in the general catch.
                    loRetorno.erro = true;
                    loRetorno.mensagem = ex.Message;
                    lo.GravarLog(enuTipoLog.Error, string.Concat(this.ToString(), ".RegistraFaturaNoBanco"), loRetorno.mensagem, "");
                }
                catch (Exception erro)
                {
                    // For unexpected errors the exception object is logged first, and then the
                    // composed Message/InnerException/StackTrace text is logged and returned.
                    lo.GravarLog(enuTipoLog.Error, string.Concat(this.ToString(), ".RegistraFaturaNoBanco"), erro, true, EventoWindowsLog, EventoWindowsFonte);
                    string cLogMess = erro.Message == null ? "" : erro.Message.ToString();
                    string cLogInnerException = erro.InnerException == null ? "" : erro.InnerException.ToString();
                    string cLogStackTrace = erro.StackTrace == null ? "" : erro.StackTrace.ToString();

                    loRetorno.erro = true;
                    loRetorno.mensagem = string.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2}", cLogMess, cLogInnerException, cLogStackTrace);
                    lo.GravarLog(enuTipoLog.Error, string.Concat(this.ToString(), ".RegistraFaturaNoBanco"), loRetorno.mensagem, "");
                }
                // Reached only after a catch; the result is wrapped so the method still returns a
                // Task.
                return Task.FromResult(loRetorno);
            }
        }

        /// <summary>
        /// Runs the Baixar operation for one invoice. It loads the invoice, validates the licence,
        /// looks up the cedent account and delegates to Transmissao.Baixar. The posicaocnab, bank
        /// presence, In(1), account-found and convênio-length checks of RegistraFaturaNoBanco are
        /// not applied here.
        /// </summary>
        public Task<retornoWsFinanceiro> Baixar(int pnGrupo, int pnEmpresa, int pnFilial, int pnUnidade, int pnSequencia)
        {
            retornoWsFinanceiro loRetorno = new retornoWsFinanceiro();
            // The transaction lives only as long as this synchronous method body, and all lookups
            // below share its context.
            using (var loTransacao = new Contexto.Transacao())
            {
                LogIncluir lo = new LogIncluir(enuCodigoServico.SolreZo,
                    null, null, loTransacao.getContext(),
                    false, false, false, false, false);
                loTransacao.SetProcedureLog(new Action<string>(lo.GravaLog));
                try
                {
                    // busca o faturamento
                    fatura loFatura = new fatura();
                    faturaRepositorio loFatBoletoRepo = new faturaRepositorio(loTransacao.getContext());
                    // Same five-part key lookup as in the other invoice methods; a null result is
                    // the only lookup failure reported by message.
                    loFatura = loFatBoletoRepo.BuscarFaturaByPK(pnGrupo, pnEmpresa, pnFilial, pnUnidade, pnSequencia);
                    if (loFatura == null)
                    {
                        loRetorno.erro = true;
                        loRetorno.mensagem = string.Format("A fatura com a sequencia {0} da filial {1}, não foi encontrada", pnSequencia, pnFilial);
                        lo.GravarLog(enuTipoLog.Error, string.Concat(this.ToString(), ".CancelarPix"), loRetorno.mensagem, "");
                        return Task.FromResult(loRetorno);
                    }
                    int nTipoConvenio = 0;
                    // A null bank gives licence type 0 here, because Nullable.Equals(1) is false
                    // when no value is present.
                    if (loFatura.banco.Equals(1)) nTipoConvenio = 21;
                    //Valida Licença para Processamento
                    var licenca = new Repositorio.Services.Helpers.Licenca.LicencaAPI(lo, EventoWindowsLog, EventoWindowsFonte, ParametroSistema).ValidaLicencaAPI(nTipoConvenio);
                    if (licenca.erro)
                    {
                        loRetorno.erro = true;
                        loRetorno.mensagem = licenca.mensagem;
                        lo.GravarLog(enuTipoLog.Error, string.Concat(this.ToString(), ".RegistraFaturaNoBanco"), loRetorno.mensagem, "",
                            loFatura.tipodocumentofaturado, loFatura.grupo
                            , loFatura.empresa, loFatura.filial, loFatura.unidade, loFatura.diferenciadornumero, 0, loFatura.sequencia
                            , loFatura.cliente, loFatura.dtemissao);
                        return Task.FromResult(loRetorno);
                    }

                    // busca os dados da conta cedente
                    var loConta = new Repositorio.Entidades.Repositorios.banco_conta_cedente();
                    // Because no bank check precedes this lookup, a null loFatura.banco makes
                    // .Value throw InvalidOperationException, which the general catch below turns
                    // into the "Erro SolreZo" message.
                    loConta = new banco_conta_cedenteRepositorio(loTransacao.getContext())
                        .BuscarContaCedente(loFatura.grupo, loFatura.empresa, loFatura.banco.Value, loFatura.agencia, loFatura.conta,
                                    loFatura.codigocedente, loFatura.modalidadecobranca);

                    Services.SolreZo.ApiFinanceiro.Cobranca.BancoBrasil.Transmissao loTransmissao = new Cobranca.BancoBrasil.Transmissao();
                    // Returns Transmissao's task directly, together with the account as the lookup
                    // returned it.
                    return loTransmissao.Baixar(loTransacao, loFatura, loConta);

                }
                catch (ArgumentException ex)
                {
                    // ArgumentException messages are passed back as they are and logged under the
                    // ".Baixar" label.
                    loRetorno.erro = true;
                    loRetorno.mensagem = ex.Message;
                    lo.GravarLog(enuTipoLog.Error, string.Concat(this.ToString(), ".Baixar"), loRetorno.mensagem, "");
                }
                catch (Exception erro)
                {
                    // Logs the exception object to the Windows event log and source configured in
                    // the constructor before building the reply text.
                    lo.GravarLog(enuTipoLog.Error, string.Concat(this.ToString(), ".Baixar"), erro, true, EventoWindowsLog, EventoWindowsFonte);
                    string cLogMess = erro.Message == null ? "" : erro.Message.ToString();
                    string cLogInnerException = erro.InnerException == null ? "" : erro.InnerException.ToString();
                    string cLogStackTrace = erro.StackTrace == null ? "" : erro.StackTrace.ToString();

                    loRetorno.erro = true;
                    loRetorno.mensagem = string.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2}", cLogMess, cLogInnerException, cLogStackTrace);
                    lo.GravarLog(enuTipoLog.Error, string.Concat(this.ToString(), ".Baixar"), loRetorno.mensagem, "");
                }
                // Reached only when one of the catches ran; loRetorno then always has erro set to
                // true.
                return Task.FromResult(loRetorno);
            }
        }

        /// <summary>
        /// Cancels the Pix charge linked to an invoice. It follows the same invoice, licence and
        /// account sequence as Baixar and differs only in delegating to Transmissao.CancelarPix.
        /// </summary>
        public Task<retornoWsFinanceiro> CancelarPix(int pnGrupo, int pnEmpresa, int pnFilial, int pnUnidade, int pnSequencia)
        {
            retornoWsFinanceiro loRetorno = new retornoWsFinanceiro();
            using (var loTransacao = new Contexto.Transacao())
            {
                LogIncluir lo = new LogIncluir(enuCodigoServico.SolreZo,
                    null, null, loTransacao.getContext(),
                    false, false, false, false, false);
                loTransacao.SetProcedureLog(new Action<string>(lo.GravaLog));
                try
                {
                    // busca o faturamento
                    fatura loFatura = new fatura();
                    faturaRepositorio loFatBoletoRepo = new faturaRepositorio(loTransacao.getContext());
                    // The invoice key comes entirely from the parameters; if no invoice matches,
                    // the method returns early and never reaches the licence check.
                    loFatura = loFatBoletoRepo.BuscarFaturaByPK(pnGrupo, pnEmpresa, pnFilial, pnUnidade, pnSequencia);
                    if (loFatura == null)
                    {
                        loRetorno.erro = true;
                        loRetorno.mensagem = string.Format("A fatura com a sequencia {0} da filial {1}, não foi encontrada", pnSequencia, pnFilial);
                        lo.GravarLog(enuTipoLog.Error, string.Concat(this.ToString(), ".CancelarPix"), loRetorno.mensagem, "");
                        return Task.FromResult(loRetorno);
                    }
                    int nTipoConvenio = 0;
                    // Bank 1 maps to licence type 21 and anything else, including no bank, maps to
                    // 0.
                    if (loFatura.banco.Equals(1)) nTipoConvenio = 21;
                    //Valida Licença para Processamento
                    var licenca = new Repositorio.Services.Helpers.Licenca.LicencaAPI(lo, EventoWindowsLog, EventoWindowsFonte, ParametroSistema).ValidaLicencaAPI(nTipoConvenio);
                    // A failed licence ends the call before any account lookup or Pix request is
                    // made.
                    if (licenca.erro)
                    {
                        loRetorno.erro = true;
                        loRetorno.mensagem = licenca.mensagem;
                        lo.GravarLog(enuTipoLog.Error, string.Concat(this.ToString(), ".RegistraFaturaNoBanco"), loRetorno.mensagem, "",
                            loFatura.tipodocumentofaturado, loFatura.grupo
                            , loFatura.empresa, loFatura.filial, loFatura.unidade, loFatura.diferenciadornumero, 0, loFatura.sequencia
                            , loFatura.cliente, loFatura.dtemissao);
                        return Task.FromResult(loRetorno);
                    }

                    // busca os dados da conta cedente
                    var loConta = new Repositorio.Entidades.Repositorios.banco_conta_cedente();
                    // The account is looked up with the invoice's own bank, branch, account,
                    // cedent code and modalidade de cobrança; the result goes to Transmissao
                    // without a null check.
                    loConta = new banco_conta_cedenteRepositorio(loTransacao.getContext())
                        .BuscarContaCedente(loFatura.grupo, loFatura.empresa, loFatura.banco.Value, loFatura.agencia, loFatura.conta,
                                    loFatura.codigocedente, loFatura.modalidadecobranca);

                    Services.SolreZo.ApiFinanceiro.Cobranca.BancoBrasil.Transmissao loTransmissao = new Cobranca.BancoBrasil.Transmissao();
                    // The transaction, invoice and account are handed over together, so
                    // Transmissao works with the same context the lookups used.
                    return loTransmissao.CancelarPix(loTransacao, loFatura, loConta);

                }
                catch (ArgumentException ex)
                {
                    // Argument errors raised by the lookup or by Transmissao.CancelarPix before it
                    // returns its task end up here with their original message.
                    loRetorno.erro = true;
                    loRetorno.mensagem = ex.Message;
                    lo.GravarLog(enuTipoLog.Error, string.Concat(this.ToString(), ".CancelarPix"), loRetorno.mensagem, "");
                }
                catch (Exception erro)
                {
                    // Exceptions of any other type are logged with the exception object and then
                    // returned as the composed diagnostic message.
                    lo.GravarLog(enuTipoLog.Error, string.Concat(this.ToString(), ".CancelarPix"), erro, true, EventoWindowsLog, EventoWindowsFonte);
                    string cLogMess = erro.Message == null ? "" : erro.Message.ToString();
                    string cLogInnerException = erro.InnerException == null ? "" : erro.InnerException.ToString();
                    string cLogStackTrace = erro.StackTrace == null ? "" : erro.StackTrace.ToString();

                    loRetorno.erro = true;
                    loRetorno.mensagem = string.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2}", cLogMess, cLogInnerException, cLogStackTrace);
                    lo.GravarLog(enuTipoLog.Error, string.Concat(this.ToString(), ".CancelarPix"), loRetorno.mensagem, "");
                }
                // The caught error is returned as an already completed task.
                return Task.FromResult(loRetorno);
            }
        }

        /// <summary>
        /// Creates a Pix charge for an invoice using the same invoice, licence and account steps,
        /// delegating to Transmissao.GerarPix.
        /// </summary>
        public Task<retornoWsFinanceiro> GerarPix(int pnGrupo, int pnEmpresa, int pnFilial, int pnUnidade, int pnSequencia)
        {
            retornoWsFinanceiro loRetorno = new retornoWsFinanceiro();
            using (var loTransacao = new Contexto.Transacao())
            {
                LogIncluir lo = new LogIncluir(enuCodigoServico.SolreZo,
                    null, null, loTransacao.getContext(),
                    false, false, false, false, false);
                loTransacao.SetProcedureLog(new Action<string>(lo.GravaLog));
                try
                {
                    // busca o faturamento
                    fatura loFatura = new fatura();
                    faturaRepositorio loFatBoletoRepo = new faturaRepositorio(loTransacao.getContext());
                    // Uses the same five-part key as the other invoice methods; the invoice found
                    // is later passed on whole to Transmissao.
                    loFatura = loFatBoletoRepo.BuscarFaturaByPK(pnGrupo, pnEmpresa, pnFilial, pnUnidade, pnSequencia);
                    if (loFatura == null)
                    {
                        loRetorno.erro = true;
                        loRetorno.mensagem = string.Format("A fatura com a sequencia {0} da filial {1}, não foi encontrada", pnSequencia, pnFilial);
                        lo.GravarLog(enuTipoLog.Error, string.Concat(this.ToString(), ".GerarPix"), loRetorno.mensagem, "");
                        return Task.FromResult(loRetorno);
                    }
                    int nTipoConvenio = 0;
                    // Only bank 1 yields licence type 21; every other value, and a null bank,
                    // yields 0.
                    if (loFatura.banco.Equals(1)) nTipoConvenio = 21;
                    //Valida Licença para Processamento
                    var licenca = new Repositorio.Services.Helpers.Licenca.LicencaAPI(lo, EventoWindowsLog, EventoWindowsFonte, ParametroSistema).ValidaLicencaAPI(nTipoConvenio);
                    if (licenca.erro)
                    {
                        loRetorno.erro = true;
                        loRetorno.mensagem = licenca.mensagem;
                        // The licence rejection is logged with the invoice's identifying fields,
                        // in the same way as in RegistraFaturaNoBanco.
                        lo.GravarLog(enuTipoLog.Error, string.Concat(this.ToString(), ".GerarPix"), loRetorno.mensagem, "",
                            loFatura.tipodocumentofaturado, loFatura.grupo
                            , loFatura.empresa, loFatura.filial, loFatura.unidade, loFatura.diferenciadornumero, 0, loFatura.sequencia
                            , loFatura.cliente, loFatura.dtemissao);
                        return Task.FromResult(loRetorno);
                    }

                    // busca os dados da conta cedente
                    var loConta = new Repositorio.Entidades.Repositorios.banco_conta_cedente();
                    // Shares the transaction context with the invoice lookup. The bank must be
                    // non-null here or .Value throws and the general catch reports it.
                    loConta = new banco_conta_cedenteRepositorio(loTransacao.getContext())
                        .BuscarContaCedente(loFatura.grupo, loFatura.empresa, loFatura.banco.Value, loFatura.agencia, loFatura.conta,
                                    loFatura.codigocedente, loFatura.modalidadecobranca);

                    Services.SolreZo.ApiFinanceiro.Cobranca.BancoBrasil.Transmissao loTransmissao = new Cobranca.BancoBrasil.Transmissao();
                    // Whatever task Transmissao.GerarPix returns is passed back to the caller
                    // unchanged.
                    return loTransmissao.GerarPix(loTransacao, loFatura, loConta);
                }
                catch (ArgumentException ex)
                {
                    // Only ArgumentException and its subclasses reach this branch; all other
                    // exception types fall to the next catch.
                    loRetorno.erro = true;
                    loRetorno.mensagem = ex.Message;
                    lo.GravarLog(enuTipoLog.Error, string.Concat(this.ToString(), ".GerarPix"), loRetorno.mensagem, "");
                }
                catch (Exception erro)
                {
                    // Writes the exception object to the Windows event log before the textual
                    // reply is assembled.
                    lo.GravarLog(enuTipoLog.Error, string.Concat(this.ToString(), ".GerarPix"), erro, true, EventoWindowsLog, EventoWindowsFonte);
                    string cLogMess = erro.Message == null ? "" : erro.Message.ToString();
                    string cLogInnerException = erro.InnerException == null ? "" : erro.InnerException.ToString();
                    // A missing stack trace becomes an empty string, so the formatted message
                    // never contains a null.
                    string cLogStackTrace = erro.StackTrace == null ? "" : erro.StackTrace.ToString();

                    loRetorno.erro = true;
                    loRetorno.mensagem = string.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2}", cLogMess, cLogInnerException, cLogStackTrace);
                    lo.GravarLog(enuTipoLog.Error, string.Concat(this.ToString(), ".GerarPix"), loRetorno.mensagem, "");
                }
                // Reached only after one of the catches has filled loRetorno.
                return Task.FromResult(loRetorno);
            }
        }

        /// <summary>
        /// Queries the Pix charge of an invoice through Transmissao.ConsultarPix, after the same
        /// invoice lookup, licence check and account lookup used by the other Pix methods.
        /// </summary>
        public Task<retornoWsFinanceiro> ConsultarPix(int pnGrupo, int pnEmpresa, int pnFilial, int pnUnidade, int pnSequencia)
        {
            retornoWsFinanceiro loRetorno = new retornoWsFinanceiro();
            using (var loTransacao = new Contexto.Transacao())
            {
                LogIncluir lo = new LogIncluir(enuCodigoServico.SolreZo,
                    null, null, loTransacao.getContext(),
                    false, false, false, false, false);
                loTransacao.SetProcedureLog(new Action<string>(lo.GravaLog));
                try
                {
                    // busca o faturamento
                    fatura loFatura = new fatura();
                    faturaRepositorio loFatBoletoRepo = new faturaRepositorio(loTransacao.getContext());
                    // If nothing matches the key, the reply names the requested sequencia and
                    // filial, because there is no invoice number to show.
                    loFatura = loFatBoletoRepo.BuscarFaturaByPK(pnGrupo, pnEmpresa, pnFilial, pnUnidade, pnSequencia);
                    if (loFatura == null)
                    {
                        loRetorno.erro = true;
                        loRetorno.mensagem = string.Format("A fatura com a sequencia {0} da filial {1}, não foi encontrada", pnSequencia, pnFilial);
                        lo.GravarLog(enuTipoLog.Error, string.Concat(this.ToString(), ".ConsultarPix"), loRetorno.mensagem, "");
                        return Task.FromResult(loRetorno);
                    }
                    int nTipoConvenio = 0;
                    // Bank 1 selects licence type 21; other values select 0.
                    if (loFatura.banco.Equals(1)) nTipoConvenio = 21;
                    //Valida Licença para Processamento
                    var licenca = new Repositorio.Services.Helpers.Licenca.LicencaAPI(lo, EventoWindowsLog, EventoWindowsFonte, ParametroSistema).ValidaLicencaAPI(nTipoConvenio);
                    // A licence failure stops the query before the account lookup or any call to
                    // Transmissao.
                    if (licenca.erro)
                    {
                        loRetorno.erro = true;
                        loRetorno.mensagem = licenca.mensagem;
                        lo.GravarLog(enuTipoLog.Error, string.Concat(this.ToString(), ".GerarPix"), loRetorno.mensagem, "",
                            loFatura.tipodocumentofaturado, loFatura.grupo
                            , loFatura.empresa, loFatura.filial, loFatura.unidade, loFatura.diferenciadornumero, 0, loFatura.sequencia
                            , loFatura.cliente, loFatura.dtemissao);
                        return Task.FromResult(loRetorno);
                    }

                    // busca os dados da conta cedente
                    var loConta = new Repositorio.Entidades.Repositorios.banco_conta_cedente();
                    // The account lookup takes all seven keys from the invoice. A null bank throws
                    // at .Value and is handled by the general catch.
                    loConta = new banco_conta_cedenteRepositorio(loTransacao.getContext())
                        .BuscarContaCedente(loFatura.grupo, loFatura.empresa, loFatura.banco.Value, loFatura.agencia, loFatura.conta,
                                    loFatura.codigocedente, loFatura.modalidadecobranca);

                    Services.SolreZo.ApiFinanceiro.Cobranca.BancoBrasil.Transmissao loTransmissao = new Cobranca.BancoBrasil.Transmissao();
                    // The query's task comes directly from Transmissao.ConsultarPix; this method
                    // adds no handling of its result.
                    return loTransmissao.ConsultarPix(loTransacao, loFatura, loConta);
                }
                catch (ArgumentException ex)
                {
                    // The argument error text goes to the caller unchanged and is logged under the
                    // ".ConsultarPix" label.
                    loRetorno.erro = true;
                    loRetorno.mensagem = ex.Message;
                    lo.GravarLog(enuTipoLog.Error, string.Concat(this.ToString(), ".ConsultarPix"), loRetorno.mensagem, "");
                }
                catch (Exception erro)
                {
                    // Other exception types are logged first as the exception object and then as
                    // the composed message with the inner exception and stack trace.
                    lo.GravarLog(enuTipoLog.Error, string.Concat(this.ToString(), ".ConsultarPix"), erro, true, EventoWindowsLog, EventoWindowsFonte);
                    string cLogMess = erro.Message == null ? "" : erro.Message.ToString();
                    string cLogInnerException = erro.InnerException == null ? "" : erro.InnerException.ToString();
                    string cLogStackTrace = erro.StackTrace == null ? "" : erro.StackTrace.ToString();

                    loRetorno.erro = true;
                    loRetorno.mensagem = string.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2}", cLogMess, cLogInnerException, cLogStackTrace);
                    lo.GravarLog(enuTipoLog.Error, string.Concat(this.ToString(), ".ConsultarPix"), loRetorno.mensagem, "");
                }
                // Reached only after a catch; the filled loRetorno is returned as a completed
                // task.
                return Task.FromResult(loRetorno);
            }
        }
    }


    
}
