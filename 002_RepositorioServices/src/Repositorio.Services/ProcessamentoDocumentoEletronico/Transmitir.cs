/*
 * Sends lots and events to one of two web-service clients and records each outcome through
 * repositories and database functions sharing the caller's Transacao context. processarLote sends
 * a lot, and for EDIWS lots it stores the receipt number that processarRetornoEnvioLote later uses
 * to query the result. Both methods call RegistraQtdDeTentativas on any answer other than Item1,
 * and GravarRetorno records accepted results. EncerrarMDFeAnteriorEmAberto and EncerrarMDFe close
 * open manifests: they register an event, send its lot through processarLote, then read the stored
 * event state. Each EDIWS call gets a fresh client from EDIWS(), which is disposed right after the
 * call.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Funcoes;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.Maintenance;
using Repositorio.Services.WS.Drateviovirtual2;
using static Repositorio.Services.Maintenance.Enums;

namespace Repositorio.Services.ProcessamentoDocumentoEletronico
{
    /// <summary>
    /// Transmissão dos lotes de documentos eletrônicos do ZaldeTor: o CT-e 4.00 vai à SEFAZ pelo SolreZo (DratevioVirtual2),
    /// os demais documentos e os eventos vão ao EDIWS (DrateVioVirtual2.asmx em EDIWS_RaizUrl). O resultado de cada
    /// envio e de cada retorno fica gravado no lote e nos seus documentos.
    /// </summary>
    public class Transmitir
    {
        /// <summary>
        /// This event code is used both as the event argument and inside the event ID built in
        /// EncerrarMDFe.
        /// </summary>
        private const int EventoEncerramentoMDFe = 110112;
        /// <summary>
        /// These are the event log and source names handed to the SolreZo client.
        /// </summary>
        private static string EventoWindowsLog = "ZaldeTor";
        private static string EventoWindowsFonte = "ServicoProcessarDocumentoEletronico";
        /// <summary>
        /// This is the base URL; each EDIWS endpoint is this value plus a fixed relative path.
        /// </summary>
        private readonly string cUrlWebService;

        public Transmitir(Repositorio.Services.Maintenance.ZaldeTor pParametroSistema, string pCUrlWebService, string pCUrlWebServiceSolreZo)
        {
            cUrlWebService = pCUrlWebService;
        }

        /// <summary>
        /// Envia o lote pendente. No EDIWS o lote recebido passa a aguardar o retorno (situação 2, com o recibo que vem na
        /// mensagem); o lote de evento é respondido no envio e fica processado. Envio recusado conta mais uma tentativa.
        /// </summary>
        public void processarLote(documentoeletronicolote pDocumentoeletronicolote, Transacao pTransacao, LogIncluir pPlog)
        {
            var lote = pDocumentoeletronicolote;
            // The configuration is looked up per lot by grupo and empresa. Without it the lot is
            // not sent, and one attempt is counted with the missing-configuration message.
            empresa_configuracao conf = new empresa_configuracaoRepositorio(pTransacao.getContext()).Find(lote.grupo, lote.empresa);
            if (conf == null)
            {
                RegistraQtdDeTentativas(pTransacao, pPlog, lote, string.Format("Grupo: {0}, Empresa: {1} não possui configuração definida.", lote.grupo, lote.empresa));
                return;
            }

            RetornoDrateVioVirtual2 retorno;
            // Type 171 joins CT-e on the SolreZo path, but only with layout "4.00". Any other
            // version goes to EDIWS.
            if ((lote.tipodocumento == (int)enuTipoDocEmissao.CTe || lote.tipodocumento == 171) && lote.versaolayout == "4.00")
            {
                using (var solreZo = new SolreZo.DratevioVirtual2.DratevioVirtual2(null, EventoWindowsLog, EventoWindowsFonte))
                {
                    retorno = solreZo.EnviarLoteDocumentoEletronicoLote(conf.chaveacessowebservicedocumentoeletronico, lote.grupo, lote.empresa, lote.uf, lote.tipodocumento, lote.numerolote);
                }
                // On this path a successful answer writes nothing to the lot here; only a refusal
                // is recorded.
                if (retorno.SituacaoProcessamento != SituacaoProcessamento.Item1)
                {
                    RegistraQtdDeTentativas(pTransacao, pPlog, lote, retorno.Mensagem);
                }
                return;
            }

            // The client is created and disposed around the single call.
            using (var ws = EDIWS())
            {
                retorno = ws.EnviarLoteDocumentoEletronicoLote(conf.chaveacessowebservicedocumentoeletronico, lote.grupo, lote.empresa, lote.uf, lote.tipodocumento, lote.numerolote);
            }
            if (retorno.SituacaoProcessamento != SituacaoProcessamento.Item1)
            {
                RegistraQtdDeTentativas(pTransacao, pPlog, lote, retorno.Mensagem);
                return;
            }

            // Lots of type 143 skip the receipt step; their result is written at once with status
            // 135.
            if (lote.tipodocumento == 143)
            {
                GravarRetorno(pTransacao, lote, 135, retorno.Mensagem);
                return;
            }

            using (var repositorio = new documentoeletronicoloteRepositorio(pTransacao.getContext()))
            {
                // The receipt is read from the message text: "... recibo 42" yields 42. With no
                // match or a null message, 0 is stored, and the later return query then uses 0. A
                // digit run too long for a long makes long.Parse throw.
                Match recibo = Regex.Match(retorno.Mensagem ?? "", @"recibo (\d+)");
                // Situação 2 marks the lot as waiting for processarRetornoEnvioLote.
                lote.situacao = 2;
                lote.dtenvio = DateTime.Now;
                lote.numeroreciboentrega = recibo.Success ? long.Parse(recibo.Groups[1].Value) : 0;
                // Only these three columns are written.
                repositorio.Atualizar(lote, "situacao", "dtenvio", "numeroreciboentrega");
                repositorio.SaveAll();
            }
            pPlog.GravarLog(enuTipoLog.Debug, ToString() + ".processarLote", retorno.Mensagem, null, lote.tipodocumento, lote.grupo, lote.empresa, lote.filial, lote.unidade);
        }

        /// <summary>
        /// Consulta no EDIWS o retorno do lote enviado e grava nos documentos a autorização (ou a rejeição) com o lote
        /// processado; com pProcessarAcao, executa a ação de cada documento autorizado (o CT-e passa a emitido). Consulta
        /// recusada conta mais uma tentativa.
        /// </summary>
        public void processarRetornoEnvioLote(documentoeletronicolote pDocumentoeletronicolote, empresa_configuracao pEmpresaConfiguracao, Transacao pTransacao, LogIncluir pPlog, bool pProcessarAcao = false)
        {
            var lote = pDocumentoeletronicolote;
            // A configuration passed in skips the lookup; otherwise it is fetched by the lot's
            // grupo and empresa.
            empresa_configuracao conf = pEmpresaConfiguracao ?? new empresa_configuracaoRepositorio(pTransacao.getContext()).Find(lote.grupo, lote.empresa);
            RetornoDrateVioVirtual2 retorno;
            using (var ws = EDIWS())
            {
                // The query uses the receipt number stored by processarLote.
                retorno = ws.RetornoRecepcaoDocumentoEletronicoLote(conf.chaveacessowebservicedocumentoeletronico, lote.tipodocumento, lote.grupo, lote.empresa, lote.filial, lote.unidade, lote.numeroreciboentrega);
            }
            if (retorno.SituacaoProcessamento != SituacaoProcessamento.Item1)
            {
                RegistraQtdDeTentativas(pTransacao, pPlog, lote, retorno.Mensagem);
                return;
            }

            // The document query below runs after this call, so it sees whatever situations the
            // database function wrote.
            GravarRetorno(pTransacao, lote, 100, retorno.Mensagem);
            if (!pProcessarAcao)
            {
                return;
            }
            using (var documentos = new documentoeletronicolote_documentoRepositorio(pTransacao.getContext()))
            {
                // Only this lot's documents with situacao 3 get an action. ToList reads them all
                // before the function runs once per document.
                foreach (var documento in documentos.Get(x => x.grupo == lote.grupo && x.empresa == lote.empresa && x.uf == lote.uf
                    && x.tipodocumento == lote.tipodocumento && x.numerolote == lote.numerolote && x.situacao == 3).ToList())
                {
                    var acao = new fnc_documentoeletronicolote_documento_processar_acaoFuncao(pTransacao.getContext()).Executar(documento.tipodocumento, documento.grupo, documento.empresa,
                        documento.filialdocumento, documento.unidadedocumento, documento.diferenciadornumerodocumento, documento.seriedocumento, documento.numerosequenciadocumento,
                        documento.uf, documento.numerolote, documento.chaveacesso);
                    // An action error is only logged. The loop goes on to the next document, and
                    // no attempt is counted for the lot.
                    if (acao.erro)
                    {
                        pPlog.GravarLog(enuTipoLog.Warning, ToString() + ".processarRetornoEnvioLote", acao.mensagem, null, documento.tipodocumento, documento.grupo, documento.empresa,
                            documento.filialdocumento, documento.unidadedocumento, documento.diferenciadornumerodocumento, documento.seriedocumento, documento.numerosequenciadocumento);
                    }
                }
            }
        }

        /// <summary>
        /// Conta mais uma tentativa de transmissão do lote (com três o lote não é mais transmitido) e, quando há mensagem,
        /// grava-a como motivo nos documentos do lote e no log.
        /// </summary>
        public void RegistraQtdDeTentativas(Transacao pTransacao, LogIncluir pPlog, documentoeletronicolote pDocele, string pMensagem)
        {
            using (var repositorio = new documentoeletronicoloteRepositorio(pTransacao.getContext()))
            {
                // The lot is reloaded by its five-part key, so the increment starts from the
                // stored value rather than the caller's copy.
                var lote = repositorio.Find(pDocele.grupo, pDocele.empresa, pDocele.uf, pDocele.tipodocumento, pDocele.numerolote);
                lote.qtdtentativatransmissao++;
                repositorio.Atualizar(lote, "qtdtentativatransmissao");
                repositorio.SaveAll();
                // The new count is copied back so the caller's object and the log line below both
                // show it; a stored 1 becomes 2 in both.
                pDocele.qtdtentativatransmissao = lote.qtdtentativatransmissao;
            }
            // Only a null message stops here. An empty string still overwrites motivo and is
            // logged.
            if (pMensagem == null)
            {
                return;
            }
            using (var repositorio = new documentoeletronicolote_documentoRepositorio(pTransacao.getContext()))
            {
                foreach (var documento in repositorio.Get(x => x.grupo == pDocele.grupo && x.empresa == pDocele.empresa && x.uf == pDocele.uf
                    && x.tipodocumento == pDocele.tipodocumento && x.numerolote == pDocele.numerolote).ToList())
                {
                    // Every document in the lot gets the same reason, replacing any earlier one.
                    // All are saved once after the loop.
                    documento.motivo = pMensagem;
                    repositorio.Atualizar(documento, "motivo");
                }
                repositorio.SaveAll();
            }
            pPlog.GravarLog(enuTipoLog.Warning, ToString() + ".RegistraQtdDeTentativas", string.Format("Tentativa {0} do lote {1}: {2}", pDocele.qtdtentativatransmissao, pDocele.numerolote, pMensagem),
                null, pDocele.tipodocumento, pDocele.grupo, pDocele.empresa, pDocele.filial, pDocele.unidade);
        }

        /// <summary>
        /// Sincroniza com a SEFAZ, pelo EDIWS, a situação do documento do lote (pela chave de acesso).
        /// </summary>
        public void SincronizarLoteDocumento(documentoeletronicolote_documento pDoc, empresa_configuracao pEmpresaConfiguracaoParamEnvio, Transacao pTransacao, LogIncluir pPlog)
        {
            RetornoDrateVioVirtual2Simples retorno;
            using (var ws = EDIWS())
            {
                // The result is only logged; nothing is written to the document.
                retorno = ws.SincronizarDocumentoEletronico(pEmpresaConfiguracaoParamEnvio.chaveacessowebservicedocumentoeletronico, pDoc.chaveacesso);
            }
            pPlog.GravarLog(retorno.CodigoRetorno ? enuTipoLog.Debug : enuTipoLog.Warning, ToString() + ".SincronizarLoteDocumento", retorno.DescricaoRetorno,
                null, pDoc.tipodocumento, pDoc.grupo, pDoc.empresa, pDoc.filialdocumento, pDoc.unidadedocumento, pDoc.diferenciadornumerodocumento, pDoc.seriedocumento, pDoc.numerosequenciadocumento);
        }

        /// <summary>
        /// Antes de transmitir o lote de MDF-e, encerra os MDF-e autorizados e ainda abertos do mesmo veículo. Retorna
        /// falso quando algum não pôde ser encerrado (o lote espera).
        /// </summary>
        public bool EncerrarMDFeAnteriorEmAberto(documentoeletronicolote pRow, Transacao pTransacao, LogIncluir pPlog)
        {
            using (var documentos = new documentoeletronicolote_documentoRepositorio(pTransacao.getContext()))
            using (var manifestos = new manifestoeletronicoRepositorio(pTransacao.getContext()))
            {
                foreach (var documento in documentos.Get(x => x.grupo == pRow.grupo && x.empresa == pRow.empresa && x.uf == pRow.uf
                    && x.tipodocumento == pRow.tipodocumento && x.numerolote == pRow.numerolote).ToList())
                {
                    // numerosequenciadocumento is cast to int to match the manifest key.
                    var mdfe = manifestos.Find(documento.grupo, documento.empresa, documento.filialdocumento, documento.unidadedocumento,
                        documento.diferenciadornumerodocumento, documento.seriedocumento, (int)documento.numerosequenciadocumento);
                    // Documents without a manifest or without a plate are skipped and never block
                    // the lot.
                    if (mdfe == null || mdfe.placa == null)
                    {
                        continue;
                    }
                    // This selects open, keyed manifests of the same grupo, empresa and plate,
                    // whatever their filial or série. A manifest whose number equals this one is
                    // left out even in another série.
                    foreach (var anterior in manifestos.Get(x => x.grupo == mdfe.grupo && x.empresa == mdfe.empresa && x.placa == mdfe.placa
                        && x.chaveacessomdfe != null && x.dtencerramento == null && x.numero != mdfe.numero).ToList())
                    {
                        // The loop stops at the first manifest that cannot be closed; those closed
                        // before it stay closed.
                        if (!EncerrarMDFe(anterior, pTransacao, pPlog))
                        {
                            return false;
                        }
                    }
                }
            }
            // The result is also true for an empty lot or when nothing needed closing.
            return true;
        }

        /// <summary>
        /// Registra o evento de encerramento (110112) do MDF-e, transmite o lote do evento e, registrado, grava a data de
        /// encerramento no MDF-e.
        /// </summary>
        public bool EncerrarMDFe(manifestoeletronico pMDFe, Transacao pTransacao, LogIncluir pPlog)
        {
            var conf = new empresa_configuracaoRepositorio(pTransacao.getContext()).Find(pMDFe.grupo, pMDFe.empresa);
            // The event ID is "ID", then the event code, then the manifest's access key, then
            // "01"; a key K gives "ID110112" + K + "01".
            var evento = new fnc_documentoeletronicoeventoregistrado_processarFuncao(pTransacao.getContext()).Executar("I", 142, pMDFe.grupo, pMDFe.empresa, pMDFe.filial,
                pMDFe.unidade, pMDFe.diferenciadornumero, pMDFe.serie, pMDFe.numero, null, 1, 1, EventoEncerramentoMDFe, "Encerramento", 1, conf.ambienteemissao, DateTime.Now, 1,
                "ID" + EventoEncerramentoMDFe + pMDFe.chaveacessomdfe + "01", null);
            // When registration fails, nothing is sent and the manifest stays open.
            if (evento.erro)
            {
                pPlog.GravarLog(enuTipoLog.Warning, ToString() + ".EncerrarMDFe", evento.mensagem, null, 142, pMDFe.grupo, pMDFe.empresa, pMDFe.filial, pMDFe.unidade, pMDFe.diferenciadornumero, pMDFe.serie, pMDFe.numero);
                return false;
            }

            using (var lotes = new documentoeletronicoloteRepositorio(pTransacao.getContext()))
            {
                // processarLote returns nothing, so the outcome of sending is read back from the
                // event row below.
                processarLote(lotes.BuscarLoteEvento(evento.sequencia.Value), pTransacao, pPlog);
            }
            using (var eventos = new documentoeletronicoeventoregistradoRepositorio(pTransacao.getContext()))
            {
                // Only situacao 3 on the event counts as closed. Any other value leaves
                // dtencerramento null and returns false.
                if (eventos.Find(evento.sequencia.Value).situacao != 3)
                {
                    return false;
                }
            }
            using (var manifestos = new manifestoeletronicoRepositorio(pTransacao.getContext()))
            {
                // The date is set on the caller's object, so the caller sees it after return.
                pMDFe.dtencerramento = DateTime.Now;
                manifestos.Atualizar(pMDFe, "dtencerramento");
                manifestos.SaveAll();
            }
            return true;
        }

        /// <summary>
        /// Transmite o evento do destinatário pendente (pelo seu lote) ou, já registrado, baixa pelo EDIWS o XML da NF-e da
        /// chave do evento; grava a resposta no evento.
        /// </summary>
        public void processarEventoRegistrado(documentoeletronicoeventoregistrado pItem, empresa_configuracao pEmpresaCfg, Transacao pTransacao, LogIncluir pPlog)
        {
            // An event already in situação 3 is not sent again; the NF-e XML for its key is
            // downloaded instead.
            if (pItem.situacao == 3)
            {
                RetornoDrateVioVirtual2Simples download;
                using (var ws = EDIWS())
                {
                    // This takes characters 8 to 51 of idevento. In the ID layout built by
                    // EncerrarMDFe, "ID" plus a six-digit event code fills the first eight,
                    // leaving the 44-character key. A shorter idevento makes Substring throw.
                    download = ws.DownloadNFeDistribuicaoDFe(pItem.grupodocumento, pItem.empresadocumento, pItem.filialdocumento, pItem.idevento.Substring(8, 44));
                }
                using (var eventos = new documentoeletronicoeventoregistradoRepositorio(pTransacao.getContext()))
                {
                    pItem.descricaostatusresposta = download.DescricaoRetorno;
                    // datahash holds the time of a successful download and is cleared when the
                    // download fails.
                    pItem.datahash = download.CodigoRetorno ? DateTime.Now : (DateTime?)null;
                    eventos.Atualizar(pItem, "descricaostatusresposta", "datahash");
                    eventos.SaveAll();
                }
                return;
            }

            using (var lotes = new documentoeletronicoloteRepositorio(pTransacao.getContext()))
            {
                var lote = lotes.BuscarLoteEvento(pItem.sequencia);
                // Without a lot nothing is sent; this is only logged, and no attempt is counted.
                if (lote == null)
                {
                    pPlog.GravarLog(enuTipoLog.Warning, ToString() + ".processarEventoRegistrado", string.Format("Evento {0} sem lote para a transmissão.", pItem.sequencia),
                        null, pItem.tipodocumento, pItem.grupodocumento, pItem.empresadocumento, pItem.filialdocumento);
                    return;
                }
                RetornoDrateVioVirtual2 retorno;
                using (var ws = EDIWS())
                {
                    // The event is sent by its lot's key, not by the event's own fields.
                    retorno = ws.EnviarEventoCCe(lote.grupo, lote.empresa, lote.uf, lote.numerolote);
                }
                // An answer other than Item1 is recorded through GravarRetorno with status 999
                // instead of counting an attempt.
                GravarRetorno(pTransacao, lote, retorno.SituacaoProcessamento == SituacaoProcessamento.Item1 ? 135 : 999, retorno.Mensagem);
            }
        }

        /// <summary>
        /// Each call gets a new client for the EDIWS endpoint with a ten-minute timeout.
        /// </summary>
        private DrateVioVirtual2 EDIWS()
        {
            return new DrateVioVirtual2() { Url = cUrlWebService + "DrateVio/EDIWS/DrateVioVirtual2.asmx", Timeout = 600000 };
        }

        /// <summary>
        /// Grava o retorno do lote nos seus documentos (e eventos): 100, 135 e 136 autorizam; o lote fica processado.
        /// </summary>
        private static void GravarRetorno(Transacao pTransacao, documentoeletronicolote pLote, int pCStat, string pMotivo)
        {
            // The function's remaining parameters are passed as null, and the time written is the
            // local time of this call.
            new fnc_documentoeletronicolote_processar_retornowsFuncao(pTransacao.getContext()).Executar(pLote.grupo, pLote.empresa, pLote.uf, pLote.tipodocumento, pLote.numerolote,
                null, pCStat, pMotivo, DateTime.Now, null, null, null, null, null, null);
        }
    }
}
