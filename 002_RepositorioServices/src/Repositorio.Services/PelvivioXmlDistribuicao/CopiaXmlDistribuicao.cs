/*
 * Runs a background service that writes electronic-document XML and generated PDF files into
 * folders, sends XML batches over FTP or SFTP, answers SAC download requests, and pushes
 * storage-sync items to a web service. ExecutarProcedimento loads or reloads the shared
 * ParametroSistema and starts one thread per enabled feature. Those threads are tracked in
 * ControleEmissao lists, and ended threads are pruned from the lists first. Each worker loops,
 * opens a fresh Transacao and LogIncluir per pass, reads rows by state and writes results back on
 * them, queue rows mostly through MarcarItemFilaGerado. The SAC dispatcher starts its own workers:
 * one for XML and one per request for PDFs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Repositorio.Util;
using Repositorio.DAL.Funcoes;
using System.IO;
using Repositorio.DAL.Repositorios;
using Repositorio.DAL.Contexto;
using Repositorio.Entidades.Repositorios;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Net;
using System.Xml;
using System.Globalization;

namespace Repositorio.Services.PelvivioXmlDistribuicao
{
    /// <summary>
    /// Holds the state shared by every worker. ParametroSistema is read by all threads.
    /// ControleExecucaoThread is touched only by ExecutarProcedimento and RemoveThreadLista.
    /// ControleExecucaoThreadSAC is touched only by the SAC dispatcher and RemoveThreadListaSAC.
    /// </summary>
    public class CopiaXmlDistribuicao
    {
        /// <summary>
        /// Event log name and source, used whenever a failure reaches the Windows event log, either
        /// directly through EventoWindows or passed into plog.GravarLog.
        /// </summary>
        private static string EventoWindowsLog = "Pelvivio_XMLDistribuicaoService";
        private static string EventoWindowsFonte = "ServicoCopiaXMLDistribuicao";
        /// <summary>
        /// Entries for the four top-level workers started by ExecutarProcedimento, keyed by
        /// processo and controle. RemoveThreadLista drops entries whose thread has ended, so the
        /// same key can be started again.
        /// </summary>
        private List<ControleEmissao> ControleExecucaoThread = new List<ControleEmissao>();
        /// <summary>
        /// Entries for SAC worker threads: at most one with processo "XML", plus "PDF" entries
        /// keyed by request id and capped at QuantidadeLimiteThreadPDF.
        /// </summary>
        private List<ControleEmissao> ControleExecucaoThreadSAC = new List<ControleEmissao>();
        /// <summary>
        /// Moment of the last parameter load. ExecutarProcedimento compares it with the clock to
        /// decide when to reload.
        /// </summary>
        private DateTime dtHoraCarregamentoParametro;
        /// <summary>
        /// Shared parameter object, null until the first ExecutarProcedimento call creates it.
        /// Every worker reads its flags and intervals on each pass, so workers only run after it
        /// exists.
        /// </summary>
        public Repositorio.Services.Maintenance.Pelvivio_XMLDISTRIBUICAOService ParametroSistema;
        /// <summary>
        /// Read only by the SAC dispatcher loop and RemoveThreadListaSAC. Setting it false ends the
        /// dispatcher after its current pass and skips its sleep. It also makes the dispatcher join
        /// every SAC worker still running before it returns.
        /// </summary>
        public bool bNonStop = true;

        #region - Thread - Armazenamento e Sincronizacao

        /// <summary>
        /// Worker loop for storage synchronization. Each pass opens a fresh Transacao and
        /// LogIncluir, so nothing from one pass's context carries into the next. The loop ends when
        /// processarSincronizacaoArmazenamento is false after a pass. An exception escaping a pass
        /// ends the thread after a Windows event is written; RemoveThreadLista then drops the dead
        /// entry, so a later ExecutarProcedimento call can start a new one.
        /// </summary>
        private void ThreadArmazenamentoSincronizacao()
        {
            try
            {
                while (true)
                {

                    using (Transacao pTransacao = new Transacao())
                    {
                        Repositorio.Services.Maintenance.LogIncluir plog = new Repositorio.Services.Maintenance.LogIncluir(Repositorio.Services.Maintenance.Enums.enuCodigoServico.Pelvivio_XMLDISTRIBUICAOService, EventoWindowsLog, EventoWindowsFonte, pTransacao.getContext()
                                                                                                                            , manutencao: false, comunicacao: false, coleta: false, processamento: false, log: false);
    
                        // The transaction receives plog.GravaLog before any repository work runs,
                        // the same wiring every worker pass in this class uses.
                        pTransacao.SetProcedureLog(plog.GravaLog);

                        ExecutarProcedimentoArmazenamentoSincronizacao(pTransacao, plog);
                    }

                    //Se o usuário pediu para sair da Thread não faz novamente o processamento.
                    if (!ParametroSistema.processarSincronizacaoArmazenamento)
                        break;

                    //Pausa de tempo para nova execução.
                    Thread.Sleep(BuscaTempoPadrao(ParametroSistema.TempoPadraoSincronizacaoArmazenamento));
                    
                }
            }
            catch (Exception ex)
            {
                // Reached only by failures outside the procedure's own catch, such as building the
                // Transacao or LogIncluir, or the sleep. The thread ends after this.
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, ex);
            }
        }

        /// <summary>
        /// Sends the id of every pending armazenamentosincronizacao row to the web service whose
        /// base URL is read from the first aboutjetclass row. A null or empty URL logs a warning
        /// and ends the pass before any row is read. Each row is sent in its own try, so a failing
        /// row is logged with its id and the loop moves on. This method does not change row state
        /// itself.
        /// </summary>
        public void ExecutarProcedimentoArmazenamentoSincronizacao(Transacao pTransacao, Repositorio.Services.Maintenance.LogIncluir plog)
        {
            try
            {
                String strurlwsimpressao = null;

                using (aboutjetclassRepositorio repo = new aboutjetclassRepositorio(pTransacao.getContext()))
                {
                    // Only the first row returned is used. With no rows the URL stays null and the
                    // abort below applies.
                    var item = repo.GetAll().FirstOrDefault();

                    if (item != null)
                        strurlwsimpressao = item.urlwsimpressao;
                }

                if (String.IsNullOrEmpty(strurlwsimpressao))
                {
                    var strinformacoes1 = $@"Processo Abortado! Não foi possível determinar a url do SolreZo";

                    plog.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Warning, $@"{ToString()}.ExecutarProcedimentoArmazenamentoSincronizacao", strinformacoes1);

                    return;
                }

                // Normalises the base URL so it ends in a slash: a root without one gains it, and
                // a root that already has one is unchanged. The empty check above keeps Length - 1
                // from being negative.
                if (strurlwsimpressao.Substring(strurlwsimpressao.Length - 1, 1) != @"/")
                    strurlwsimpressao += @"/";

                using (armazenamentosincronizacaoRepositorio repositorio = new armazenamentosincronizacaoRepositorio(pTransacao.getContext()))
                {
                    // ToList takes the pending rows before any call is made, so rows that change
                    // state during the loop do not alter this pass's set.
                    foreach (armazenamentosincronizacao item in repositorio.Get(x => x.situacao == (int)armazenamentosincronizacao.Situacao.Pendente).ToList())
                    {
                        try
                        {
                            var objRetornoWS = TransmitirSolreZo(item.id, strurlwsimpressao);

                            // A reply flagged erro is logged as a warning with the row id and
                            // counts as handled. Only thrown exceptions reach the error branch.
                            if (objRetornoWS.erro)
                                plog.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Warning, $@"{ToString()}.ExecutarProcedimentoArmazenamentoSincronizacao.TransmitirWS", objRetornoWS.mensagem, numero: item.id);
                        }
                        catch (Exception ex)
                        {
                            plog.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error, $@"{ToString()}.ExecutarProcedimentoArmazenamentoSincronizacao.TransmitirWS", excecao: ex, numero: item.id, EventoWindowsLog: EventoWindowsLog, EventoWindowsFonte: EventoWindowsFonte);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                plog.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error, $@"{ToString()}.ExecutarProcedimentoArmazenamentoSincronizacao", excecao: ex, EventoWindowsLog: EventoWindowsLog, EventoWindowsFonte: EventoWindowsFonte);
            }
        }

        /// <summary>
        /// Runs the async WebServiceSolreZo call synchronously: it spins on IsCompleted, keeping
        /// the calling thread busy until the task finishes, and then reads Result. If the task
        /// faulted, Result throws an AggregateException, which reaches the per-row catch in
        /// ExecutarProcedimentoArmazenamentoSincronizacao.
        /// </summary>
        public SolreZo.retornoWSSolreZo TransmitirSolreZo(long pID, string pUrlWS)
        {
            SolreZo SolreZo = new SolreZo();
            Task<SolreZo.retornoWSSolreZo> retorno = SolreZo.WebServiceSolreZo(pID, pUrlWS);

            while (!retorno.IsCompleted)
            {
                //Aguarda
            }
            return retorno.Result;
        }

        #endregion


        #region - Thread - Copia PDF

        /// <summary>
        /// Worker loop for PDF copies. It runs passes while PDF_Salvar stays true and sleeps
        /// TempoPadraoProcessamento minutes between them; a value of 2 gives a two-minute pause.
        /// The flag is checked after a pass, so once the thread starts, one pass runs even if the
        /// flag has just been switched off.
        /// </summary>
        public void ThreadCopiaPDF()
        {
            try
            {
                while (true)
                {
                    using (Transacao pTransacao = new Transacao())
                    {
                        Repositorio.Services.Maintenance.LogIncluir plog = new Repositorio.Services.Maintenance.LogIncluir(Repositorio.Services.Maintenance.Enums.enuCodigoServico.Pelvivio_XMLDISTRIBUICAOService, EventoWindowsLog, EventoWindowsFonte, pTransacao.getContext()
                                                                                                                        , manutencao: false, comunicacao: false, coleta: false, processamento: false, log: false);

                        pTransacao.SetProcedureLog(plog.GravaLog);

                        ExecutarProcedimentoCopiaPDF(pTransacao, plog);
                    }

                    if (!ParametroSistema.PDF_Salvar)
                        break;

                    Thread.Sleep(BuscaTempoPadrao(ParametroSistema.TempoPadraoProcessamento));
                }
            }
            catch (Exception ex)
            {
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, ex);
            }
        }

        /// <summary>
        /// Handles every filaxmldistribuicao row with situacaopdf 1, in sequencia order, with one
        /// PelvivioProc shared across the pass. ProcessarCopiaPDF catches its own failures per row.
        /// This catch therefore mainly sees errors from the query, from the PelvivioProc
        /// constructor, or from the error handling inside ProcessarCopiaPDF.
        /// </summary>
        public void ExecutarProcedimentoCopiaPDF(Transacao pTransacao, Repositorio.Services.Maintenance.LogIncluir plog)
        {
            try
            {
                PelvivioProc.PelvivioProc PelvivioProc = new PelvivioProc.PelvivioProc();

                using (filaxmldistribuicaoRepositorio repositorio = new filaxmldistribuicaoRepositorio(pTransacao.getContext()))
                {
                    foreach (var item in repositorio.Get(x => x.situacaopdf == 1).OrderBy(x => x.sequencia).ToList())
                    {
                        ProcessarCopiaPDF(item, PelvivioProc, pTransacao, plog);
                    }
                }
            }
            catch (Exception ex)
            {
                plog.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error, $@"{ToString()}.ExecutarProcedimentoPDF", excecao: ex, EventoWindowsLog: EventoWindowsLog, EventoWindowsFonte: EventoWindowsFonte);
            }
        }

        /// <summary>
        /// Renders one queued document's PDF and writes it under PDF_Caminho. The row's keys are
        /// copied into a fnc_avaproc_filaemail, then the guards run in order: type 6 or 142, row
        /// tipo 1, unit parameters present, PDF_Caminho and DrateVioCaminhoSistema set. A failed
        /// guard logs a warning and returns without touching the row, which stays at situacaopdf 1
        /// and is tried again next pass. A failed generation sets situacaopdf to Erro; success
        /// writes the file and marks the row in PDF mode.
        /// </summary>
        public void ProcessarCopiaPDF(filaxmldistribuicao pFilaXmlDistribuicao, PelvivioProc.PelvivioProc pPelvivioProc, Transacao pTransacao, Repositorio.Services.Maintenance.LogIncluir plog)
        {
            try
            {
                var objFnc_avaproc_filaemail = new Entidades.Funcoes.fnc_avaproc_filaemail();
                unidade_parametro objUnidadeParametro = new unidade_parametro();

                // Value on tipodocumento, grupo and empresa throws for a null column. The catch at
                // the end handles that exception and marks the row as failed.
                objFnc_avaproc_filaemail.tipodocumento = pFilaXmlDistribuicao.tipodocumento.Value;
                objFnc_avaproc_filaemail.Grupo = pFilaXmlDistribuicao.grupo.Value;
                objFnc_avaproc_filaemail.Empresa = pFilaXmlDistribuicao.empresa.Value;
                objFnc_avaproc_filaemail.Filial = pFilaXmlDistribuicao.filial;
                objFnc_avaproc_filaemail.Unidade = pFilaXmlDistribuicao.unidade;
                objFnc_avaproc_filaemail.DiferenciadorNumero = pFilaXmlDistribuicao.diferenciadornumero;
                objFnc_avaproc_filaemail.Serie = pFilaXmlDistribuicao.serie;
                objFnc_avaproc_filaemail.NumeroSequencia = pFilaXmlDistribuicao.numero;
                objFnc_avaproc_filaemail.ChaveAcesso = pFilaXmlDistribuicao.chaveacesso;
                // The queue row carries no electronic-emission flag, so it is fixed to 1 for every
                // PDF built here.
                objFnc_avaproc_filaemail.EmissaoEletronica = 1;

                // Only types 6 and 142 pass. Every other type is refused before any database read.
                List<int> lstTipoDocumento = new List<int>() { 6, 142 };

                if (!lstTipoDocumento.Contains(pFilaXmlDistribuicao.tipodocumento.Value))
                {
                    var strMensagem = $"Processo Abortado! Tipo de Documento: {objFnc_avaproc_filaemail.tipodocumento} não homologado para geração de PDF.";

                    plog.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Warning, $@"{ToString()}.ProcessarCopiaPDF", strMensagem
                                   , tipodocumento: objFnc_avaproc_filaemail.tipodocumento
                                   , grupo: objFnc_avaproc_filaemail.Grupo
                                   , empresa: objFnc_avaproc_filaemail.Empresa
                                   , filial: objFnc_avaproc_filaemail.Filial
                                   , unidade: objFnc_avaproc_filaemail.Unidade
                                   , diferenciadornumero: objFnc_avaproc_filaemail.DiferenciadorNumero
                                   , serie: objFnc_avaproc_filaemail.Serie
                                   , numero: objFnc_avaproc_filaemail.NumeroSequencia
                                   , chaveacesso: objFnc_avaproc_filaemail.ChaveAcesso
                                   , sequenciafila: pFilaXmlDistribuicao.sequencia);

                    return;
                }

                // Only rows with tipo 1 get a PDF. Other tipo values are refused here and left
                // pending.
                if (pFilaXmlDistribuicao.tipo != 1)
                {
                    var strMensagem = $"Processo Abortado! Tipo: {pFilaXmlDistribuicao.tipo} não homologado para geração de PDF.";

                    plog.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Warning, $@"{ToString()}.ProcessarCopiaPDF", strMensagem
                                   , tipodocumento: objFnc_avaproc_filaemail.tipodocumento
                                   , grupo: objFnc_avaproc_filaemail.Grupo
                                   , empresa: objFnc_avaproc_filaemail.Empresa
                                   , filial: objFnc_avaproc_filaemail.Filial
                                   , unidade: objFnc_avaproc_filaemail.Unidade
                                   , diferenciadornumero: objFnc_avaproc_filaemail.DiferenciadorNumero
                                   , serie: objFnc_avaproc_filaemail.Serie
                                   , numero: objFnc_avaproc_filaemail.NumeroSequencia
                                   , chaveacesso: objFnc_avaproc_filaemail.ChaveAcesso
                                   , sequenciafila: pFilaXmlDistribuicao.sequencia);

                    return;
                }

                using (unidade_parametroRepositorio repositorio = new unidade_parametroRepositorio(pTransacao.getContext()))
                {
                    // Filial.Value and Unidade.Value throw when the row lacks a branch or unit.
                    // That exception is caught below and marks the row as failed instead of
                    // leaving it pending.
                    objUnidadeParametro = repositorio.Find(objFnc_avaproc_filaemail.Grupo,
                                                           objFnc_avaproc_filaemail.Empresa,
                                                           objFnc_avaproc_filaemail.Filial.Value,
                                                           objFnc_avaproc_filaemail.Unidade.Value,
                                                           objFnc_avaproc_filaemail.tipodocumento);
                }

                if (objUnidadeParametro == null)
                {
                    var strMensagem = $"Processo Abortado! Tipo de Documento: {objFnc_avaproc_filaemail.tipodocumento}, Grupo: {objFnc_avaproc_filaemail.Grupo}, Empresa: {objFnc_avaproc_filaemail.Empresa}, Filial: {objFnc_avaproc_filaemail.Filial}, Unidade {objFnc_avaproc_filaemail.Unidade} não possui parametros da unidade definidos.";

                    plog.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Warning, $@"{ToString()}.ProcessarCopiaPDF", strMensagem
                                    , tipodocumento: objFnc_avaproc_filaemail.tipodocumento
                                    , grupo: objFnc_avaproc_filaemail.Grupo
                                    , empresa: objFnc_avaproc_filaemail.Empresa
                                    , filial: objFnc_avaproc_filaemail.Filial
                                    , unidade: objFnc_avaproc_filaemail.Unidade
                                    , diferenciadornumero: objFnc_avaproc_filaemail.DiferenciadorNumero
                                    , serie: objFnc_avaproc_filaemail.Serie
                                    , numero: objFnc_avaproc_filaemail.NumeroSequencia
                                    , chaveacesso: objFnc_avaproc_filaemail.ChaveAcesso
                                    , sequenciafila: pFilaXmlDistribuicao.sequencia);

                    return;
                }

                // Checked per row rather than once per pass, so every waiting row logs its own
                // warning while the path is unset.
                if (string.IsNullOrEmpty(ParametroSistema.PDF_Caminho))
                {
                    var strMensagem = $"Processo Abortado! Local para salvar o PDF não definido.";

                    plog.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Warning, $@"{ToString()}.ProcessarCopiaPDF", strMensagem
                                    , tipodocumento: objFnc_avaproc_filaemail.tipodocumento
                                    , grupo: objFnc_avaproc_filaemail.Grupo
                                    , empresa: objFnc_avaproc_filaemail.Empresa
                                    , filial: objFnc_avaproc_filaemail.Filial
                                    , unidade: objFnc_avaproc_filaemail.Unidade
                                    , diferenciadornumero: objFnc_avaproc_filaemail.DiferenciadorNumero
                                    , serie: objFnc_avaproc_filaemail.Serie
                                    , numero: objFnc_avaproc_filaemail.NumeroSequencia
                                    , chaveacesso: objFnc_avaproc_filaemail.ChaveAcesso
                                    , sequenciafila: pFilaXmlDistribuicao.sequencia);

                    return;
                }

                if (string.IsNullOrEmpty(ParametroSistema.DrateVioCaminhoSistema))
                {
                    var strMensagem = $"Processo Abortado! Caminho do sistema não definido.";

                    plog.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Warning, $@"{ToString()}.ProcessarCopiaPDF", strMensagem
                                   , tipodocumento: objFnc_avaproc_filaemail.tipodocumento
                                   , grupo: objFnc_avaproc_filaemail.Grupo
                                   , empresa: objFnc_avaproc_filaemail.Empresa
                                   , filial: objFnc_avaproc_filaemail.Filial
                                   , unidade: objFnc_avaproc_filaemail.Unidade
                                   , diferenciadornumero: objFnc_avaproc_filaemail.DiferenciadorNumero
                                   , serie: objFnc_avaproc_filaemail.Serie
                                   , numero: objFnc_avaproc_filaemail.NumeroSequencia
                                   , chaveacesso: objFnc_avaproc_filaemail.ChaveAcesso
                                   , sequenciafila: pFilaXmlDistribuicao.sequencia);

                    return;
                }

                // The emitter CNPJ becomes the emitter folder and strCnpjCpfCodigo the client
                // folder. When no rule fills the client code it stays empty, and CaminhoArquivo
                // then adds no client level, because Path.Combine ignores an empty segment.
                string strCnpjCpfEmissor = "";
                string strCnpjCpfCodigo = "";

                filial objFilial = null;
                using (filialRepositorio repositorio = new filialRepositorio(pTransacao.getContext()))
                {
                    objFilial = repositorio.Find(objFnc_avaproc_filaemail.Grupo
                                                   , objFnc_avaproc_filaemail.Empresa
                                                   , objFnc_avaproc_filaemail.Filial);

                    // When no branch matches, reading cnpj throws and the catch marks the row as
                    // failed.
                    strCnpjCpfEmissor = objFilial.cnpj;
                }

                if (objFnc_avaproc_filaemail.tipodocumento == 6) //Conhecimento
                {
                    conhecimento objConhecimento = new conhecimentoRepositorio(pTransacao.getContext()).Find(objFnc_avaproc_filaemail.Grupo
                                                            , objFnc_avaproc_filaemail.Empresa
                                                            , objFnc_avaproc_filaemail.Filial
                                                            , objFnc_avaproc_filaemail.Unidade
                                                            , objFnc_avaproc_filaemail.DiferenciadorNumero
                                                            , objFnc_avaproc_filaemail.Serie
                                                            , objFnc_avaproc_filaemail.NumeroSequencia);

                    if (objConhecimento == null)
                    {
                        var strMensagem = $"Processo Abortado! Documento não localizado.";

                        plog.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Warning, $@"{ToString()}.ProcessarCopiaPDF", strMensagem
                                       , tipodocumento: objFnc_avaproc_filaemail.tipodocumento
                                       , grupo: objFnc_avaproc_filaemail.Grupo
                                       , empresa: objFnc_avaproc_filaemail.Empresa
                                       , filial: objFnc_avaproc_filaemail.Filial
                                       , unidade: objFnc_avaproc_filaemail.Unidade
                                       , diferenciadornumero: objFnc_avaproc_filaemail.DiferenciadorNumero
                                       , serie: objFnc_avaproc_filaemail.Serie
                                       , numero: objFnc_avaproc_filaemail.NumeroSequencia
                                       , chaveacesso: objFnc_avaproc_filaemail.ChaveAcesso
                                       , sequenciafila: pFilaXmlDistribuicao.sequencia);

                        return;
                    }

                    // The client folder for CT-e follows PDF_PastaPorCliente_CTe: 1 uses the
                    // sender, 2 the recipient, and any other value the freight payer.
                    if (ParametroSistema.PDF_PastaPorCliente_CTe == 1)
                        strCnpjCpfCodigo = objConhecimento.remetente;
                    else if (ParametroSistema.PDF_PastaPorCliente_CTe == 2)
                        strCnpjCpfCodigo = objConhecimento.destinatario;
                    else
                        strCnpjCpfCodigo = objConhecimento.cnpjcpfcodigopagadorfrete;

                    // The CT-e's own user code replaces the empty one on the request used for PDF
                    // generation.
                    objFnc_avaproc_filaemail.CodigoUsuario = objConhecimento.codigousuario;
                }

                else if (objFnc_avaproc_filaemail.tipodocumento == 12)// Nota Fiscal Saída
                {
                    notafiscalsaida objNotafiscalsaida = new notafiscalsaidaRepositorio(pTransacao.getContext()).Find(objFnc_avaproc_filaemail.Grupo
                                                            , objFnc_avaproc_filaemail.Empresa
                                                            , objFnc_avaproc_filaemail.Filial
                                                            , objFnc_avaproc_filaemail.Unidade
                                                            , objFnc_avaproc_filaemail.CnpjCpfCodigoEmissor
                                                            , objFnc_avaproc_filaemail.DiferenciadorNumero
                                                            , objFnc_avaproc_filaemail.Serie
                                                            , objFnc_avaproc_filaemail.NumeroSequencia);

                    if (objNotafiscalsaida == null)
                    {
                        var strMensagem = $"Processo Abortado! Documento não localizado.";

                        plog.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Warning, $@"{ToString()}.ProcessarCopiaPDF", strMensagem
                                       , tipodocumento: objFnc_avaproc_filaemail.tipodocumento
                                       , grupo: objFnc_avaproc_filaemail.Grupo
                                       , empresa: objFnc_avaproc_filaemail.Empresa
                                       , filial: objFnc_avaproc_filaemail.Filial
                                       , unidade: objFnc_avaproc_filaemail.Unidade
                                       , diferenciadornumero: objFnc_avaproc_filaemail.DiferenciadorNumero
                                       , serie: objFnc_avaproc_filaemail.Serie
                                       , numero: objFnc_avaproc_filaemail.NumeroSequencia
                                       , chaveacesso: objFnc_avaproc_filaemail.ChaveAcesso
                                       , sequenciafila: pFilaXmlDistribuicao.sequencia);

                        return;
                    }

                    strCnpjCpfCodigo = objNotafiscalsaida.cnpjcpfcodigo;
                }

                else if (objFnc_avaproc_filaemail.tipodocumento == 142 && objFilial != null)//MDF-e
                {
                    // For MDF-e the branch CNPJ becomes the client folder only when emitter
                    // folders are off. With emitter folders on it stays empty, so with all three
                    // folder flags set the path is root\CNPJ\MDFe and the CNPJ is not repeated as
                    // a client level.
                    if (!(ParametroSistema.PDF_PastaPorEmitente))
                        strCnpjCpfCodigo = objFilial.cnpj;
                }

                string NomeArquivo = null;

                // Uses the LayoutDacte template for both CT-e and MDF-e, together with the unit
                // parameters found above, the system path and the report URL. NomeArquivo is
                // filled by the call, but the file written below takes its name from the returned
                // attachment's nomearquivo.
                logemailenviado_anexo item = pPelvivioProc.GerarPDF(objFnc_avaproc_filaemail
                                                                 , (int)Entidades.Funcoes.fnc_avaproc_filaemailTemplateByFunctionParmsobjlayout.LayoutDacte
                                                                 , objUnidadeParametro
                                                                 , ParametroSistema.DrateVioCaminhoSistema
                                                                 , ParametroSistema.PelvivioWebRPT_Url
                                                                 , out NomeArquivo, pTransacao, plog);

                // A null attachment sets situacaopdf to Erro directly rather than through
                // MarcarItemFilaGerado. The directory and FTP states therefore stay as they were,
                // and the deletion rule is not checked.
                if (item == null)
                {
                    var strMensagem = $"Processo Abortado! Ocorreu um erro ao gerar o PDF.";

                    plog.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Warning, $@"{ToString()}.ProcessarCopiaPDF", strMensagem
                                   , tipodocumento: objFnc_avaproc_filaemail.tipodocumento
                                   , grupo: objFnc_avaproc_filaemail.Grupo
                                   , empresa: objFnc_avaproc_filaemail.Empresa
                                   , filial: objFnc_avaproc_filaemail.Filial
                                   , unidade: objFnc_avaproc_filaemail.Unidade
                                   , diferenciadornumero: objFnc_avaproc_filaemail.DiferenciadorNumero
                                   , serie: objFnc_avaproc_filaemail.Serie
                                   , numero: objFnc_avaproc_filaemail.NumeroSequencia
                                   , chaveacesso: objFnc_avaproc_filaemail.ChaveAcesso
                                   , sequenciafila: pFilaXmlDistribuicao.sequencia);

                    using (filaxmldistribuicaoRepositorio repositorio = new filaxmldistribuicaoRepositorio(pTransacao.getContext()))
                    {
                        filaxmldistribuicao objfilaxmldistribuicao = repositorio.Find(pFilaXmlDistribuicao.sequencia);
                        objfilaxmldistribuicao.situacaopdf = (int)filaxmldistribuicao.Situacaopdf.Erro;
                        repositorio.Atualizar(objfilaxmldistribuicao, "situacaopdf");
                        repositorio.SaveAll();
                    }

                    return;
                }

                string strCaminhoArquivo = CaminhoArquivo(objFnc_avaproc_filaemail.tipodocumento
                                                         , strCnpjCpfEmissor
                                                         , strCnpjCpfCodigo
                                                         , ParametroSistema.PDF_Caminho
                                                         , ParametroSistema.PDF_PastaPorEmitente
                                                         , ParametroSistema.PDF_PastaPorDocumento
                                                         , ParametroSistema.PDF_PastaPorCliente);

                string Arquivo = Path.Combine(strCaminhoArquivo, item.nomearquivo);

                if (!Directory.Exists(strCaminhoArquivo))
                    Directory.CreateDirectory(strCaminhoArquivo);

                // An existing PDF with the same name is deleted and replaced, so a regenerated PDF
                // always overwrites the earlier copy. The XML writer in ProcessarEnvioDiretorio
                // instead leaves existing files alone.
                if (File.Exists(Arquivo))
                    File.Delete(Arquivo);

                File.WriteAllBytes(Arquivo, item.conteudoarquivo);

                // PDF mode of MarcarItemFilaGerado sets situacaopdf and the directory state to
                // Sucesso, puts FTP at NaoProcessar and clears the message.
                MarcarItemFilaGerado(enumAcaoEnvio.Envio_Diretorio, false , null , pFilaXmlDistribuicao, false, true, pTransacao, plog);
            }
            catch (Exception ex)
            {
                plog.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error, $@"{ToString()}.ProcessarCopiaPDF", excecao: ex
                              , tipodocumento: pFilaXmlDistribuicao.tipodocumento
                              , grupo: pFilaXmlDistribuicao.grupo
                              , empresa: pFilaXmlDistribuicao.empresa
                              , filial: pFilaXmlDistribuicao.filial
                              , unidade: pFilaXmlDistribuicao.unidade
                              , diferenciadornumero: pFilaXmlDistribuicao.diferenciadornumero
                              , serie: pFilaXmlDistribuicao.serie
                              , numero: pFilaXmlDistribuicao.numero
                              , chaveacesso: pFilaXmlDistribuicao.chaveacesso
                              , sequenciafila: pFilaXmlDistribuicao.sequencia
                              , EventoWindowsLog: EventoWindowsLog
                              , EventoWindowsFonte: EventoWindowsFonte);


                // Builds a message from Message, InnerException and StackTrace, each empty when
                // null. It is stored on the row through MarcarItemFilaGerado, so the failure shows
                // on the queue as well as in the log.
                string strMensagemErro = (ex.Message == null ? "" : ex.Message.ToString());
                string strInnerException = (ex.InnerException == null ? "" : ex.InnerException.ToString());
                string strStackTrace = (ex.StackTrace == null ? "" : ex.StackTrace.ToString());

                string strInformacoes = string.Format("Message: {0}," + Environment.NewLine + " InnerException: {1}," + Environment.NewLine + " StackTrace: {2}", strMensagemErro, strInnerException, strStackTrace);

                MarcarItemFilaGerado(enumAcaoEnvio.Envio_Diretorio, true, strInformacoes, pFilaXmlDistribuicao, false, true, pTransacao, plog);
            }
        }
        #endregion

        #region - Thread - SAC

        /// <summary>
        /// Dispatcher for the SAC download queue, run on its own thread. Each pass prunes finished
        /// SAC workers and deletes expired requests. It then reads document rows waiting for XML
        /// (situacaoxml or situacaoxmlcancelamento at 1) and rows waiting for PDF (situacaopdf or
        /// situacaofatura at 1). XML work goes to a single worker; PDF work goes to one worker per
        /// request id, up to QuantidadeLimiteThreadPDF. The loop ends when processarSACFilaDownload
        /// is false or bNonStop is cleared, and only the latter joins the remaining workers.
        /// </summary>
        public void ExecutarProcedimentoSAC()
        {
            string cGefu = "";

            try
            {
                while (bNonStop)
                {
                    using (Transacao pTransacao = new Transacao())
                    {
                        Repositorio.Services.Maintenance.LogIncluir plog = new Repositorio.Services.Maintenance.LogIncluir(Repositorio.Services.Maintenance.Enums.enuCodigoServico.Pelvivio_XMLDISTRIBUICAOService, EventoWindowsLog, EventoWindowsFonte, pTransacao.getContext()
                                                                                                                            , manutencao: false, comunicacao: false, coleta: false, processamento: false, log: false);

                        pTransacao.SetProcedureLog(plog.GravaLog);

                        RemoveThreadListaSAC(plog);

                        ExcluirSolicitacaoDownloadExpirada(pTransacao, plog);

                        using (sac_solicitacaodownloaddocumentoRepositorio repositorio = new sac_solicitacaodownloaddocumentoRepositorio(pTransacao.getContext()))
                        {
                            // Read on every pass, so a reloaded limit applies from the next pass.
                            // A limit of 0 or less starts no PDF worker, because the count check
                            // below breaks at once.
                            int intQuantidadeLimiteThread = Convert.ToInt32(ParametroSistema.QuantidadeLimiteThreadPDF);

                            // This list is a snapshot handed to the XML worker. ProcessarSAC
                            // re-reads each row by id and rechecks its emission XML state, so rows
                            // already handled by an earlier worker are skipped rather than redone.
                            var lstSAC = repositorio.Get(x => x.situacaoxml == 1 || x.situacaoxmlcancelamento == 1).ToList();

                            if (lstSAC.Count() > 0)
                            {
                                cGefu = $"XML";

                                // Only one XML worker runs at a time. While an entry with processo
                                // and controle "XML" is listed, rows found on later passes wait
                                // until that worker ends and RemoveThreadListaSAC drops it.
                                if (ControleExecucaoThreadSAC.Where(x => x.processo == "XML" && x.controle == cGefu).FirstOrDefault() == null)
                                {
                                    ControleEmissao objInfo = new ControleEmissao();
                                    objInfo.processo = $"XML";
                                    objInfo.controle = cGefu;
                                    objInfo.dtexecucao = DateTime.Now;
                                    // The lambda captures this pass's lstSAC, so the worker
                                    // handles exactly the rows read here, even if later passes
                                    // read new ones.
                                    objInfo.thrd = new Thread(() => { ThreadSAC("XML", lstSAC); });
                                    objInfo.thrd.Start();
                                    ControleExecucaoThreadSAC.Add(objInfo);
                                    plog.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Debug, "ControleExecucaoThreadSAC", objInfo.processo, objInfo.controle, informacoes1: "ADICIONADO");
                                }
                            }

                            var lstSACPDF = repositorio.Get(x => x.situacaopdf == 1 || x.situacaofatura == 1).ToList();

                            if (lstSACPDF.Count() > 0)
                            {
                                // Groups the PDF rows by idsolicitacao so all documents of one
                                // download request go to the same worker. For example, rows with
                                // idsolicitacao 7, 7 and 9 form group 7 with two rows and group 9
                                // with one.
                                foreach (var item in lstSACPDF.GroupBy(x => new { x.idsolicitacao }).Select(y => new { IdSolicitacao = y.Key.idsolicitacao, listDoc = y }))
                                {
                                    // The cap counts running PDF workers before each start,
                                    // including workers from earlier passes. With a limit of 3 and
                                    // two running, the first new group starts a third. The next
                                    // group then meets 3 >= 3 and ends the loop, and the remaining
                                    // groups wait for a later pass.
                                    if (ControleExecucaoThreadSAC.Where(x => x.processo == "PDF").Count() >= intQuantidadeLimiteThread)
                                        break;

                                    // The request id is the key, so a request whose worker is
                                    // still running is skipped instead of getting a second worker.
                                    cGefu = $"{item.IdSolicitacao}";

                                    if (ControleExecucaoThreadSAC.Where(x => x.processo == "PDF" && x.controle == cGefu).FirstOrDefault() == null)
                                    {
                                        ControleEmissao objInfo = new ControleEmissao();
                                        objInfo.processo = $"PDF";
                                        objInfo.controle = cGefu;
                                        objInfo.dtexecucao = DateTime.Now;
                                        // item is the foreach variable, which C# scopes per
                                        // iteration, so each thread receives its own group.
                                        objInfo.thrd = new Thread(() => { ThreadSAC("PDF", item.listDoc.ToList()); });
                                        objInfo.thrd.Start();
                                        ControleExecucaoThreadSAC.Add(objInfo);
                                        plog.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Debug, "ControleExecucaoThreadSAC", objInfo.processo, objInfo.controle, informacoes1: "ADICIONADO");
                                    }
                                }
                            }
                        }
                    }

                    // Leaving through this break keeps bNonStop true. The join at the end is then
                    // skipped, and running workers continue on their own.
                    if (!ParametroSistema.processarSACFilaDownload)
                        break;

                    if (bNonStop)
                        Thread.Sleep(BuscaTempoPadrao(ParametroSistema.TempoPadraoSACFilaDownload));
                }

                // After a stop request, joins and removes every worker still alive, so the
                // dispatcher thread ends only after all SAC workers have finished.
                if (!(bNonStop))
                    RemoveThreadListaSAC(null);
            }
            catch (Exception ex)
            {
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, ex);
            }
        }

        /// <summary>
        /// Entry point of one SAC worker thread. It opens its own Transacao and LogIncluir rather
        /// than using the dispatcher's, whose using block can end while this thread is still
        /// running. Failures outside ProcessarSAC's per-row catches go to the Windows event log and
        /// end the worker.
        /// </summary>
        public void ThreadSAC(string pTipoGerar, List<sac_solicitacaodownloaddocumento> pLstSAC)
        {
            try
            {
                using (Transacao pTransacao = new Transacao())
                {
                    Repositorio.Services.Maintenance.LogIncluir plog = new Repositorio.Services.Maintenance.LogIncluir(Repositorio.Services.Maintenance.Enums.enuCodigoServico.Pelvivio_XMLDISTRIBUICAOService, EventoWindowsLog, EventoWindowsFonte, pTransacao.getContext()
                                                                                                                    , manutencao: false, comunicacao: false, coleta: false, processamento: false, log: false);

                    pTransacao.SetProcedureLog(plog.GravaLog);

                    ProcessarSAC(pTipoGerar, pLstSAC, pTransacao, plog);
                }
            }
            catch (Exception ex)
            {
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, ex);
            }
        }

        /// <summary>
        /// Generates files for a list of SAC document rows. In "XML" mode a row can get its
        /// emission XML and its cancellation XML; in "PDF" mode it can get the document PDF and its
        /// invoice PDF. Each row runs in its own try, is re-read by id, and has every state change
        /// saved at once, so a failure in one row or step keeps results already saved. Any other
        /// pTipoGerar value does nothing.
        /// </summary>
        public void ProcessarSAC(string pTipoGerar, List<sac_solicitacaodownloaddocumento> pLstSAC, Transacao pTransacao, Repositorio.Services.Maintenance.LogIncluir plog)
        {
            if (pTipoGerar == $"XML")
            {
                foreach (var item in pLstSAC)
                {
                    try
                    {
                        using (sac_solicitacaodownloaddocumentoRepositorio repoSolDocumento = new sac_solicitacaodownloaddocumentoRepositorio(pTransacao.getContext()))
                        {
                            var objSolDocumento = repoSolDocumento.Find(item.id);

                            if (objSolDocumento.situacaoxml == 1)
                            {
                                // Sequence 0 is passed because SAC rows are not queue rows. The
                                // value only fills RetornoXml.sequenciaFila, which only EnviarFTP
                                // reads, and SAC results are never sent there.
                                var retornoXML = SalvarXMLEmissao(item.tipodocumento
                                                                 , item.grupo
                                                                 , item.empresa
                                                                 , item.filial
                                                                 , item.unidade
                                                                 , item.diferenciadornumero
                                                                 , item.serie
                                                                 , item.numero
                                                                 , item.chaveacesso
                                                                 , 0
                                                                 , pTransacao
                                                                 , plog);

                                if (retornoXML.sucesso)
                                {
                                    objSolDocumento.situacaoxml = (int)sac_solicitacaodownloaddocumento.Situacaoxml.Gerado;
                                    objSolDocumento.nomearquivoxml = retornoXML.nomeArquivoXml;
                                    objSolDocumento.conteudoarquivoxml = retornoXML.conteudoarquivo;
                                    repoSolDocumento.Atualizar(objSolDocumento, "situacaoxml", "nomearquivoxml", "conteudoarquivoxml");
                                }
                                else
                                {
                                    // The failure text is written to sac_solicitacaodownloadlog
                                    // for this request and document, and then the row moves to
                                    // Erro. Later passes look for state 1, so they no longer pick
                                    // it up.
                                    GravarLogSacDownload(objSolDocumento.idsolicitacao, objSolDocumento.id, Repositorio.Services.Maintenance.Enums.enuTipoLog.Error, retornoXML.mensagem, pTransacao, plog);

                                    objSolDocumento.situacaoxml = (int)sac_solicitacaodownloaddocumento.Situacaoxml.Erro;
                                    repoSolDocumento.Atualizar(objSolDocumento, "situacaoxml");
                                }

                                repoSolDocumento.SaveAll();
                            }

                            // This reads the dispatcher's snapshot, not the re-read row, so the
                            // cancellation step follows the state as it was when the worker was
                            // started.
                            if (item.situacaoxmlcancelamento == 1)
                            {
                                if (item.tipodocumento == 6)
                                {
                                    using (conhecimentoRepositorio repoConhecimento = new conhecimentoRepositorio(pTransacao.getContext()))
                                    {
                                        // A null result from Find makes the dtcancelamento read
                                        // throw. The row's catch logs that without changing any
                                        // state.
                                        var dtcancelamento = repoConhecimento.Find(item.grupo, item.empresa, item.filial, item.unidade, item.diferenciadornumero, item.serie, item.numero).dtcancelamento;

                                        // When the CT-e has no cancellation date, the row is set
                                        // to DocumentoCancelado and the loop moves on, so no
                                        // cancellation XML is looked up for it.
                                        if (dtcancelamento == null)
                                        {
                                            objSolDocumento.situacaoxmlcancelamento = (int)sac_solicitacaodownloaddocumento.Situacaoxmlcancelamento.DocumentoCancelado;
                                            repoSolDocumento.Atualizar(objSolDocumento, "situacaoxmlcancelamento");
                                            repoSolDocumento.SaveAll();
                                            continue;
                                        }
                                    }
                                }

                                // Only the document type and access key decide which XML comes
                                // back; sequence, folder and save flag are passed as 0, null and
                                // false. Value on the differentiator and series throws when either
                                // is null, and the row's catch logs it.
                                var retornoXMLCanc = SalvarXMLCancelamento(0
                                                                          , item.chaveacesso
                                                                          , item.tipodocumento
                                                                          , item.grupo
                                                                          , item.empresa
                                                                          , item.filial
                                                                          , item.unidade
                                                                          , null
                                                                          , item.diferenciadornumero.Value
                                                                          , item.serie.Value
                                                                          , (int)item.numero
                                                                          , 0
                                                                          , false
                                                                          , null
                                                                          , pTransacao
                                                                          , plog);

                                if (retornoXMLCanc.sucesso)
                                {
                                    objSolDocumento.situacaoxmlcancelamento = (int)sac_solicitacaodownloaddocumento.Situacaoxmlcancelamento.Gerado;
                                    objSolDocumento.nomearquivoxmlcancelamento = retornoXMLCanc.nomeArquivoXml;
                                    objSolDocumento.conteudoarquivoxmlcancelamento = retornoXMLCanc.conteudoarquivo;
                                    repoSolDocumento.Atualizar(objSolDocumento, "situacaoxmlcancelamento", "nomearquivoxmlcancelamento", "conteudoarquivoxmlcancelamento");
                                }
                                else
                                {
                                    GravarLogSacDownload(objSolDocumento.idsolicitacao, objSolDocumento.id, Repositorio.Services.Maintenance.Enums.enuTipoLog.Error, retornoXMLCanc.mensagem, pTransacao, plog);

                                    objSolDocumento.situacaoxmlcancelamento = (int)sac_solicitacaodownloaddocumento.Situacaoxmlcancelamento.Erro;
                                    repoSolDocumento.Atualizar(objSolDocumento, "situacaoxmlcancelamento");
                                }

                                repoSolDocumento.SaveAll();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        plog.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error, $@"{ToString()}.ProcessarSAC.XML", ex, true, EventoWindowsLog, EventoWindowsFonte);
                    }
                }
            }

            if (pTipoGerar == $"PDF")
            {
                foreach (var item in pLstSAC)
                {
                    // A new PelvivioProc is created for every row, unlike
                    // ExecutarProcedimentoCopiaPDF, which shares one per pass.
                    PelvivioProc.PelvivioProc PelvivioProc = new PelvivioProc.PelvivioProc();

                    try
                    {
                        using (sac_solicitacaodownloaddocumentoRepositorio repoSolDocumento = new sac_solicitacaodownloaddocumentoRepositorio(pTransacao.getContext()))
                        {
                            var objSolDocumento = repoSolDocumento.Find(item.id);

                            // The PDF step rechecks situacaopdf on the fresh row, so a row handled
                            // since the snapshot was taken is skipped.
                            if (objSolDocumento.situacaopdf == 1)
                            {
                                var objFnc_avaproc_filaemail = new Entidades.Funcoes.fnc_avaproc_filaemail();
                                objFnc_avaproc_filaemail.tipodocumento = item.tipodocumento;
                                objFnc_avaproc_filaemail.Grupo = item.grupo;
                                objFnc_avaproc_filaemail.Empresa = item.empresa;
                                objFnc_avaproc_filaemail.Filial = item.filial;
                                objFnc_avaproc_filaemail.Unidade = item.unidade;
                                objFnc_avaproc_filaemail.DiferenciadorNumero = item.diferenciadornumero;
                                objFnc_avaproc_filaemail.Serie = item.serie;
                                objFnc_avaproc_filaemail.NumeroSequencia = (int)item.numero;
                                // CodigoUsuario starts at 1. Most types below overwrite it with
                                // the document's own user, while type 133 and any type without a
                                // branch keep 1.
                                objFnc_avaproc_filaemail.CodigoUsuario = 1;
                                objFnc_avaproc_filaemail.CnpjCpfCodigoEmissor = item.cnpjcpfcodigoemissor;

                                // Each branch loads the source document to fill the access key,
                                // emission flag or user code that its type needs. A missing
                                // document makes the property read throw; the row's catch logs it
                                // and leaves the row at state 1, so a later dispatcher pass finds
                                // it again.
                                if (objFnc_avaproc_filaemail.tipodocumento == 6)
                                {
                                    using (conhecimentoRepositorio repoCT = new conhecimentoRepositorio(pTransacao.getContext()))
                                    {
                                        var objCT = repoCT.Find(objFnc_avaproc_filaemail.Grupo
                                                               , objFnc_avaproc_filaemail.Empresa
                                                               , objFnc_avaproc_filaemail.Filial
                                                               , objFnc_avaproc_filaemail.Unidade
                                                               , objFnc_avaproc_filaemail.DiferenciadorNumero
                                                               , objFnc_avaproc_filaemail.Serie
                                                               , objFnc_avaproc_filaemail.NumeroSequencia);

                                        objFnc_avaproc_filaemail.ChaveAcesso = objCT.chaveacessocte;
                                        objFnc_avaproc_filaemail.EmissaoEletronica = objCT.emissaoeletronica;
                                        objFnc_avaproc_filaemail.CodigoUsuario = objCT.codigousuario;
                                    }
                                }

                                else if (objFnc_avaproc_filaemail.tipodocumento == 10)
                                {
                                    using (notafiscalservicoRepositorio repoNFS = new notafiscalservicoRepositorio(pTransacao.getContext()))
                                    {
                                        var objNC = repoNFS.Find(objFnc_avaproc_filaemail.Grupo
                                                                , objFnc_avaproc_filaemail.Empresa
                                                                , objFnc_avaproc_filaemail.Filial
                                                                , objFnc_avaproc_filaemail.Unidade
                                                                , objFnc_avaproc_filaemail.DiferenciadorNumero
                                                                , objFnc_avaproc_filaemail.Serie
                                                                , objFnc_avaproc_filaemail.NumeroSequencia);

                                        objFnc_avaproc_filaemail.EmissaoEletronica = objNC.emissaoeletronica;
                                        objFnc_avaproc_filaemail.CodigoUsuario = objNC.codigousuario;
                                    }
                                }

                                else if (objFnc_avaproc_filaemail.tipodocumento == 12)
                                {
                                    using (notafiscalsaidaRepositorio repoNF = new notafiscalsaidaRepositorio(pTransacao.getContext()))
                                    {
                                        var objNC = repoNF.Find(objFnc_avaproc_filaemail.Grupo
                                                               , objFnc_avaproc_filaemail.Empresa
                                                               , objFnc_avaproc_filaemail.Filial
                                                               , objFnc_avaproc_filaemail.Unidade
                                                               , objFnc_avaproc_filaemail.CnpjCpfCodigoEmissor
                                                               , objFnc_avaproc_filaemail.DiferenciadorNumero
                                                               , objFnc_avaproc_filaemail.Serie
                                                               , objFnc_avaproc_filaemail.NumeroSequencia);

                                        objFnc_avaproc_filaemail.ChaveAcesso = objNC.chaveacessonfe;
                                        objFnc_avaproc_filaemail.EmissaoEletronica = objNC.emissaoeletronica;
                                        objFnc_avaproc_filaemail.CodigoUsuario = objNC.codigousuario;
                                    }
                                }

                                else if (objFnc_avaproc_filaemail.tipodocumento == 23)
                                {
                                    using (manifestoRepositorio repoMF = new manifestoRepositorio(pTransacao.getContext()))
                                    {
                                        var objMF = repoMF.Find(objFnc_avaproc_filaemail.Grupo
                                                               , objFnc_avaproc_filaemail.Empresa
                                                               , objFnc_avaproc_filaemail.Filial
                                                               , objFnc_avaproc_filaemail.Unidade
                                                               , objFnc_avaproc_filaemail.DiferenciadorNumero
                                                               , objFnc_avaproc_filaemail.Serie
                                                               , objFnc_avaproc_filaemail.NumeroSequencia);

                                        objFnc_avaproc_filaemail.CodigoUsuario = objMF.codigousuario;
                                    }
                                }

                                else if (objFnc_avaproc_filaemail.tipodocumento == 76)
                                {
                                    using (valepedagioRepositorio repoVP = new valepedagioRepositorio(pTransacao.getContext()))
                                    {
                                        var objVP = repoVP.Find(objFnc_avaproc_filaemail.Grupo
                                                               , objFnc_avaproc_filaemail.Empresa
                                                               , objFnc_avaproc_filaemail.Filial
                                                               , objFnc_avaproc_filaemail.Unidade
                                                               , objFnc_avaproc_filaemail.DiferenciadorNumero
                                                               , objFnc_avaproc_filaemail.NumeroSequencia);

                                        objFnc_avaproc_filaemail.CodigoUsuario = objVP.usuarioemissor;
                                    }
                                }

                                else if (objFnc_avaproc_filaemail.tipodocumento == 24)
                                {
                                    using (afretamentoRepositorio repoVP = new afretamentoRepositorio(pTransacao.getContext()))
                                    {
                                        var objVP = repoVP.Find(objFnc_avaproc_filaemail.Grupo
                                                               , objFnc_avaproc_filaemail.Empresa
                                                               , objFnc_avaproc_filaemail.Filial
                                                               , objFnc_avaproc_filaemail.Unidade
                                                               , objFnc_avaproc_filaemail.DiferenciadorNumero
                                                               , objFnc_avaproc_filaemail.NumeroSequencia);

                                        objFnc_avaproc_filaemail.CodigoUsuario = objVP.usuarioemissor;
                                    }
                                }

                                else if (objFnc_avaproc_filaemail.tipodocumento == 133)
                                {
                                    using (pagamentoeletronicofreteRepositorio repoPef = new pagamentoeletronicofreteRepositorio(pTransacao.getContext()))
                                    {
                                        var objPEF = repoPef.Find(objFnc_avaproc_filaemail.Grupo
                                                                 , objFnc_avaproc_filaemail.Empresa
                                                                 , objFnc_avaproc_filaemail.NumeroSequencia);

                                        // For type 133 the lookup uses only group, company and
                                        // number, and the PEF's administradorapef is carried in
                                        // tipodocumentoCCe.
                                        objFnc_avaproc_filaemail.tipodocumentoCCe = objPEF.administradorapef;
                                    }
                                }

                                else if (objFnc_avaproc_filaemail.tipodocumento == 142)
                                {
                                    using (manifestoeletronicoRepositorio repoME = new manifestoeletronicoRepositorio(pTransacao.getContext()))
                                    {
                                        var objME = repoME.Find(objFnc_avaproc_filaemail.Grupo
                                                                , objFnc_avaproc_filaemail.Empresa
                                                                , objFnc_avaproc_filaemail.Filial
                                                                , objFnc_avaproc_filaemail.Unidade
                                                                , objFnc_avaproc_filaemail.DiferenciadorNumero
                                                                , objFnc_avaproc_filaemail.Serie
                                                                , objFnc_avaproc_filaemail.NumeroSequencia);

                                        objFnc_avaproc_filaemail.ChaveAcesso = objME.chaveacessomdfe;
                                        // MDF-e requests are always flagged as electronic instead
                                        // of reading a flag from the document.
                                        objFnc_avaproc_filaemail.EmissaoEletronica = 1;
                                        objFnc_avaproc_filaemail.CodigoUsuario = objME.codigousuario;
                                    }
                                }

                                string NomeArquivo = null;

                                // Unlike the queue PDF path, no unit parameters and no system path
                                // are passed here; the EDIWS root URL is passed as an extra
                                // argument.
                                logemailenviado_anexo logAnexo = PelvivioProc.GerarPDF(objFnc_avaproc_filaemail
                                                                                  , (int)Entidades.Funcoes.fnc_avaproc_filaemailTemplateByFunctionParmsobjlayout.LayoutDacte
                                                                                  , null
                                                                                  , null
                                                                                  , ParametroSistema.PelvivioWebRPT_Url
                                                                                  , out NomeArquivo
                                                                                  , pTransacao, plog, ParametroSistema.EDIWS_RaizUrl);

                                if (logAnexo == null)
                                {
                                    var strMensagem = $"Processo Abortado! Ocorreu um erro ao gerar o PDF: {NomeArquivo}";

                                    GravarLogSacDownload(objSolDocumento.idsolicitacao
                                                         , objSolDocumento.id
                                                         , Repositorio.Services.Maintenance.Enums.enuTipoLog.Error
                                                         , strMensagem
                                                         , pTransacao
                                                         , plog);

                                    objSolDocumento.situacaopdf = (int)sac_solicitacaodownloaddocumento.Situacaopdf.Erro;
                                    repoSolDocumento.Atualizar(objSolDocumento, "situacaopdf");
                                }
                                else
                                {
                                    objSolDocumento.situacaopdf = (int)sac_solicitacaodownloaddocumento.Situacaopdf.Gerado;
                                    objSolDocumento.nomearquivopdfdocumento = logAnexo.nomearquivo;
                                    objSolDocumento.conteudoarquivopdfdocumento = logAnexo.conteudoarquivo;
                                    repoSolDocumento.Atualizar(objSolDocumento, "situacaopdf", "nomearquivopdfdocumento", "conteudoarquivopdfdocumento");
                                }

                                repoSolDocumento.SaveAll();
                            }

                            // The invoice step reads the fresh row after the document PDF step has
                            // saved. A row can therefore end with the document PDF Gerado and the
                            // invoice in any state.
                            if (objSolDocumento.situacaofatura == 1)
                            {
                                if (item.tipodocumento == 6)
                                {
                                    using (conhecimentoRepositorio repoConhecimento = new conhecimentoRepositorio(pTransacao.getContext()))
                                    {
                                        var dtcancelamento = repoConhecimento.Find(item.grupo, item.empresa, item.filial, item.unidade, item.diferenciadornumero, item.serie, item.numero).dtcancelamento;

                                        // Here a CT-e that does have a cancellation date is
                                        // treated as cancelled and gets no invoice PDF.
                                        if (dtcancelamento != null)
                                        {
                                            objSolDocumento.situacaofatura = (int)sac_solicitacaodownloaddocumento.Situacaofatura.DocumentoCancelado;
                                            repoSolDocumento.Atualizar(objSolDocumento, "situacaofatura");
                                            repoSolDocumento.SaveAll();
                                            continue;
                                        }
                                    }
                                }

                                // A document without an invoice sequence has no invoice to render,
                                // so it is closed with the DocumentoCancelado state.
                                if (item.sequenciafatura == null)
                                {
                                    objSolDocumento.situacaofatura = (int)sac_solicitacaodownloaddocumento.Situacaofatura.DocumentoCancelado;
                                    repoSolDocumento.Atualizar(objSolDocumento, "situacaofatura");
                                    repoSolDocumento.SaveAll();
                                    continue;
                                }

                                sac_solicitacaodownloaddocumento objRetorno = null;
                                using (sac_solicitacaodownloaddocumentoRepositorio repository = new sac_solicitacaodownloaddocumentoRepositorio(pTransacao.getContext()))
                                {
                                    // Looks for another request row whose invoice already has a
                                    // generated PDF. The invoice is matched by group, company,
                                    // invoice branch, unit, differentiator and number. When one is
                                    // found, its name and bytes are copied, so an invoice covering
                                    // several documents is rendered once. The current row is still
                                    // at state 1, so it cannot match itself.
                                    objRetorno = repository.Get(x => x.situacaofatura == (int)sac_solicitacaodownloaddocumento.Situacaofatura.Gerado
                                                                                             && x.grupo == item.grupo
                                                                                             && x.empresa == item.empresa
                                                                                             && x.filialfatura == item.filialfatura
                                                                                             && x.unidadefatura == item.unidadefatura
                                                                                             && x.diferenciadornumerofatura == item.diferenciadornumerofatura
                                                                                             && x.numerofatura == item.numerofatura
                                                               ).FirstOrDefault();
                                }
                                
                                if (objRetorno != null)
                                {
                                    objSolDocumento.situacaofatura = (int)sac_solicitacaodownloaddocumento.Situacaofatura.Gerado;
                                    objSolDocumento.nomearquivopdffatura = objRetorno.nomearquivopdffatura;
                                    objSolDocumento.conteudoarquivopdffatura = objRetorno.conteudoarquivopdffatura;
                                    repoSolDocumento.Atualizar(objSolDocumento, "situacaofatura", "nomearquivopdffatura", "conteudoarquivopdffatura");
                                    repoSolDocumento.SaveAll();
                                    continue;
                                }

                                using (faturaRepositorio repoFT = new faturaRepositorio(pTransacao.getContext()))
                                {
                                    var objFT = repoFT.Find(item.grupo
                                                            , item.empresa
                                                            , item.filialfatura
                                                            , item.unidadefatura
                                                            , item.sequenciafatura);

                                    // A missing invoice, a composicao of 2, or an invoice with a
                                    // cancellation date all end as DocumentoCancelado without
                                    // rendering.
                                    if (objFT == null || objFT.composicao == 2 || objFT.dtcancelamento != null)
                                    {
                                        objSolDocumento.situacaofatura = (int)sac_solicitacaodownloaddocumento.Situacaofatura.DocumentoCancelado;
                                        repoSolDocumento.Atualizar(objSolDocumento, "situacaofatura");
                                        repoSolDocumento.SaveAll();
                                        continue;
                                    }

                                    // The invoice is rendered as a document of type Fatura in its
                                    // own right, keyed by the invoice's branch, unit and sequence
                                    // and carrying the invoice's user code.
                                    var FaturaCompactada = new Entidades.Funcoes.fnc_avaproc_filaemail();
                                    FaturaCompactada.tipodocumento = (int)Entidades.Funcoes.fnc_avaproc_filaemail.TipoDocumento.Fatura;
                                    FaturaCompactada.Grupo = objFT.grupo;
                                    FaturaCompactada.Empresa = objFT.empresa;
                                    FaturaCompactada.Filial = objFT.filial;
                                    FaturaCompactada.Unidade = objFT.unidade;
                                    FaturaCompactada.NumeroSequencia = objFT.sequencia;
                                    FaturaCompactada.CodigoUsuario = objFT.codigousuario;

                                    string NomeArquivo = null;

                                    logemailenviado_anexo logAnexo = PelvivioProc.GerarPDF(FaturaCompactada
                                                                                      , (int)Entidades.Funcoes.fnc_avaproc_filaemailTemplateByFunctionParmsobjlayout.LayoutDacte
                                                                                      , null
                                                                                      , null
                                                                                      , ParametroSistema.PelvivioWebRPT_Url
                                                                                      , out NomeArquivo
                                                                                      , pTransacao, plog);

                                    if (logAnexo == null)
                                    {
                                        var strMensagem = $"Processo Abortado! Ocorreu um erro ao gerar o PDF: {NomeArquivo}";

                                        GravarLogSacDownload(objSolDocumento.idsolicitacao
                                                             , objSolDocumento.id
                                                             , Repositorio.Services.Maintenance.Enums.enuTipoLog.Error
                                                             , strMensagem
                                                             , pTransacao
                                                             , plog);

                                        objSolDocumento.situacaofatura = (int)sac_solicitacaodownloaddocumento.Situacaofatura.Erro;
                                        repoSolDocumento.Atualizar(objSolDocumento, "situacaofatura");
                                    }
                                    else
                                    {
                                        objSolDocumento.situacaofatura = (int)sac_solicitacaodownloaddocumento.Situacaofatura.Gerado;
                                        objSolDocumento.nomearquivopdffatura = logAnexo.nomearquivo;
                                        objSolDocumento.conteudoarquivopdffatura = logAnexo.conteudoarquivo;
                                        repoSolDocumento.Atualizar(objSolDocumento, "situacaofatura", "nomearquivopdffatura", "conteudoarquivopdffatura");
                                    }

                                    repoSolDocumento.SaveAll();
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        plog.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error, $@"{ToString()}.ProcessarSAC.PDF", ex, true, EventoWindowsLog, EventoWindowsFonte);
                    }
                }
            }
        }

        /// <summary>
        /// Chooses which channel state MarcarItemFilaGerado updates: the folder copy
        /// (situacaoenviodiretorio) or the FTP batch (situacaoenvioftp).
        /// </summary>
        public enum enumAcaoEnvio { Envio_Diretorio = 1, Envio_FTP = 2 };

        /// <summary>
        /// Drops SAC entries whose thread has ended, looping over a ToList copy so entries can be
        /// removed inside the loop. When bNonStop is false it also joins each live worker before
        /// removing it, so the call blocks until they finish. plog is null on that shutdown call,
        /// and both logging spots check for null.
        /// </summary>
        private void RemoveThreadListaSAC(Repositorio.Services.Maintenance.LogIncluir plog)
        {
            try
            {
                foreach (ControleEmissao controle in ControleExecucaoThreadSAC.ToList())
                {
                    if (!(controle.thrd.IsAlive))
                    {
                        if (plog != null)
                            plog.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Debug, "RemoveThreadListaSAC", controle.processo, controle.controle, informacoes1: "REMOVIDO");

                        ControleExecucaoThreadSAC.Remove(controle);
                    }
                    else if (!bNonStop)
                    {
                        //Aguarda o encerramento da thread antes de removê-la da lista.
                        controle.thrd.Join();
                        ControleExecucaoThreadSAC.Remove(controle);
                    }
                }
            }
            catch (Exception ex)
            {
                if (plog != null)
                    plog.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error, "RemoveThreadListaSAC", excecao: ex, EventoWindowsLog: EventoWindowsLog, EventoWindowsFonte: EventoWindowsFonte);
            }
        }
        /// <summary>
        /// Adds one row to sac_solicitacaodownloadlog and saves it at once. The row holds a new id
        /// from the table's sequence, the request and document ids, the log type as an int, the
        /// text, an unread flag and the current time. A failure here is only written to plog, so
        /// the caller still goes on to set the row state.
        /// </summary>
        private void GravarLogSacDownload(long pIdSolicitacaoDownload, long? pIdSolicitacaoDownloadDoc, Repositorio.Services.Maintenance.Enums.enuTipoLog pTipoLog, string pMensagem, Transacao pTransacao, Repositorio.Services.Maintenance.LogIncluir plog)
        {
            try
            {
                using (sac_solicitacaodownloadlogRepositorio repo = new sac_solicitacaodownloadlogRepositorio(pTransacao.getContext()))
                {
                    sac_solicitacaodownloadlog objInclusao = new sac_solicitacaodownloadlog();
                    objInclusao.id = repo.Sequence("sac_solicitacaodownloadlog");
                    objInclusao.idsolicitacaodownload = pIdSolicitacaoDownload;
                    objInclusao.idsolicitacaodownloaddoc = pIdSolicitacaoDownloadDoc;
                    objInclusao.tipolog = (Int32)pTipoLog;
                    objInclusao.mensagem = pMensagem;
                    objInclusao.lido = (int)sac_solicitacaodownloadlog.Lido.Nao;
                    objInclusao.dtinc = DateTime.Now;
                    repo.Adicionar(objInclusao);
                    repo.SaveAll();
                }
            }
            catch (Exception ex)
            {
                plog.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error, $@"{ToString()}.GravarLogSacDownload", ex, true, EventoWindowsLog, EventoWindowsFonte);
            }
        }

        /// <summary>
        /// Deletes every download request whose dtexpira is now or earlier; it runs at the start of
        /// each dispatcher pass, before the document rows are read. Each request is re-found,
        /// deleted and saved inside its own try, so one failed delete is logged and the rest still
        /// go through.
        /// </summary>
        private void ExcluirSolicitacaoDownloadExpirada(Transacao pTransacao, Repositorio.Services.Maintenance.LogIncluir plog)
        {
            try
            {
                using (sac_solicitacaodownloadRepositorio repo = new sac_solicitacaodownloadRepositorio(pTransacao.getContext()))
                {
                    foreach (var item in repo.Get(x => x.dtexpira <= DateTime.Now).ToList())
                    {
                        try
                        {
                            var itemToDel = repo.Find(item.id);
                            repo.Excluir(itemToDel);
                            repo.SaveAll();
                        }
                        catch (Exception ex)
                        {
                            plog.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error, $@"{ToString()}.ExcluirSolicitacaoDownloadExpirada.Item", ex, true, EventoWindowsLog, EventoWindowsFonte);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                plog.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error, $@"{ToString()}.ExcluirSolicitacaoDownloadExpirada", ex, true, EventoWindowsLog, EventoWindowsFonte);
            }
        }
        #endregion
        #region - Thread - XMLDistribuicao

        /// <summary>
        /// Worker loop for XML distribution to folders and FTP. It runs while
        /// XMLDistribuicao_Salvar or FTP_Enviar is true and sleeps TempoPadraoProcessamento minutes
        /// between passes, the same interval as the PDF copy loop.
        /// </summary>
        private void ThreadXMLDistribuicao()
        {
            try
            {
                while (true)
                {

                    using (Transacao pTransacao = new Transacao())
                    {
                        Repositorio.Services.Maintenance.LogIncluir plog = new Repositorio.Services.Maintenance.LogIncluir(Repositorio.Services.Maintenance.Enums.enuCodigoServico.Pelvivio_XMLDISTRIBUICAOService, EventoWindowsLog, EventoWindowsFonte, pTransacao.getContext()
                                                                                                                            , manutencao: false, comunicacao: false, coleta: false, processamento: false, log: false);

                        pTransacao.SetProcedureLog(plog.GravaLog);

                        ExecutarProcedimentoXMLDistribuicao(pTransacao, plog);
                    }

                    // Exits only when both channels are off. The flags are read after the pass, so
                    // a pass already running still finishes.
                    if (!ParametroSistema.XMLDistribuicao_Salvar && !ParametroSistema.FTP_Enviar)
                        break;

                    Thread.Sleep(BuscaTempoPadrao(ParametroSistema.TempoPadraoProcessamento));
                }
            }
            catch (Exception ex)
            {
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, ex);
            }
        }

        /// <summary>
        /// Handles every queue row with situacao 1, in sequencia order. For each row it first
        /// resets channels left in state 3 for another try. It then validates type and
        /// destinations, fetches the emission or cancellation XML, writes it to a folder at once,
        /// and collects it for FTP. FTP items go out in zip batches of FTP_XMLPORARQUIVOCOMPACTADO,
        /// and any remainder is sent after the loop. Per-row failures are recorded on the row and
        /// do not stop the pass.
        /// </summary>
        public void ExecutarProcedimentoXMLDistribuicao(Transacao pTransacao, Repositorio.Services.Maintenance.LogIncluir plog)
        {
            List<RetornoXml> lstRetornoExportacao = new List<RetornoXml>();

            string pCaminhoDestino = null;

            try
            {
                using (filaxmldistribuicaoRepositorio repositorio = new filaxmldistribuicaoRepositorio(pTransacao.getContext()))
                {
                    foreach (filaxmldistribuicao item in repositorio.Get(x => x.situacao == 1).OrderBy(x => x.sequencia).ToList())
                    {
                        try
                        {
                            // The row's own pastadestino wins over the default
                            // XMLDistribuicao_Caminho. The chosen path is checked below and passed
                            // to ProcessarEnvioDiretorio.
                            pCaminhoDestino = !string.IsNullOrEmpty(item.pastadestino) ? item.pastadestino : ParametroSistema.XMLDistribuicao_Caminho;

                            //Tem quem tentar reprocessar
                            if (item.situacaoenviodiretorio == 3 || item.situacaoenvioftp == 3)
                            {
                                // A channel in state 3 returns to Pendente when that channel is
                                // enabled, or to NaoProcessar when it is disabled. Switching a
                                // channel off therefore settles its failed rows instead of leaving
                                // them in state 3.
                                filaxmldistribuicao objfilaxmldistribuicao = repositorio.Find(item.sequencia);

                                if (objfilaxmldistribuicao.situacaoenviodiretorio == 3)
                                {
                                    if (ParametroSistema.XMLDistribuicao_Salvar)
                                        objfilaxmldistribuicao.situacaoenviodiretorio = (int)filaxmldistribuicao.Situacaoenviodiretorio.Pendente;
                                    else
                                        objfilaxmldistribuicao.situacaoenviodiretorio = (int)filaxmldistribuicao.Situacaoenviodiretorio.NaoProcessar;
                                }

                                if (objfilaxmldistribuicao.situacaoenvioftp == 3)
                                {
                                    if (ParametroSistema.FTP_Enviar)
                                        objfilaxmldistribuicao.situacaoenvioftp = (int)filaxmldistribuicao.Situacaoenvioftp.Pendente;
                                    else
                                        objfilaxmldistribuicao.situacaoenvioftp = (int)filaxmldistribuicao.Situacaoenvioftp.NaoProcessar;
                                }

                                repositorio.Atualizar(objfilaxmldistribuicao, "situacaoenviodiretorio", "situacaoenvioftp");
                                repositorio.SaveAll();

                                // The fresh values are copied into the loop's snapshot item
                                // because the checks below read item, not the re-found row.
                                item.situacaoenviodiretorio = objfilaxmldistribuicao.situacaoenviodiretorio;
                                item.situacaoenvioftp = objfilaxmldistribuicao.situacaoenvioftp;
                            }

                            if (item.situacaoenviodiretorio == 1 || item.situacaoenvioftp == 1)
                            {
                                string strMensagensErro = "";
                                // Document types accepted for distribution. Any other type marks
                                // the row as failed with a message.
                                List<int> mylist = new List<int>() { 1, 6, 10, 12, 142 };
                                if (!(mylist.Contains(item.tipodocumento.Value)))
                                {
                                    // A newline is added only while the text is still empty, so
                                    // the stored message begins with a line break and any further
                                    // messages are appended directly after the first.
                                    if (string.IsNullOrEmpty(strMensagensErro)) strMensagensErro += Environment.NewLine;
                                    strMensagensErro += $"Tipo documento {item.tipodocumento} não homologado.";
                                }

                                if (item.situacaoenviodiretorio == 1 && string.IsNullOrEmpty(pCaminhoDestino))
                                {
                                    if (string.IsNullOrEmpty(strMensagensErro)) strMensagensErro += Environment.NewLine;
                                    strMensagensErro += "Diretório envio não definido.";
                                }

                                if (item.situacaoenvioftp == 1 && string.IsNullOrEmpty(ParametroSistema.FTP_Endereco))
                                {
                                    if (string.IsNullOrEmpty(strMensagensErro)) strMensagensErro += Environment.NewLine;
                                    strMensagensErro += "Endereço do FTP não definido.";
                                }

                                if (!string.IsNullOrEmpty(strMensagensErro))
                                {
                                    filaxmldistribuicao objfilaxmldistribuicao = repositorio.Find(item.sequencia);
                                    // Validation failures set the whole row to Erro, but only
                                    // channels still at 1 become Erro. A channel at NaoProcessar
                                    // keeps that state.
                                    objfilaxmldistribuicao.situacao = (int)filaxmldistribuicao.Situacao.Erro;

                                    if (objfilaxmldistribuicao.situacaoenviodiretorio == 1) objfilaxmldistribuicao.situacaoenviodiretorio = (int)filaxmldistribuicao.Situacaoenviodiretorio.Erro;

                                    if (objfilaxmldistribuicao.situacaoenvioftp == 1) objfilaxmldistribuicao.situacaoenvioftp = (int)filaxmldistribuicao.Situacaoenvioftp.Erro;

                                    objfilaxmldistribuicao.mensagemretorno = $"ERROS: {strMensagensErro}";
                                    repositorio.Atualizar(objfilaxmldistribuicao, "situacao", "situacaoenviodiretorio", "situacaoenvioftp", "mensagemretorno");
                                    repositorio.SaveAll();

                                    item.situacaoenviodiretorio = objfilaxmldistribuicao.situacaoenviodiretorio;
                                    item.situacaoenvioftp = objfilaxmldistribuicao.situacaoenvioftp;

                                    continue;
                                }

                                RetornoXml objRetornoXML = new RetornoXml();

                                // tipo 1 fetches the emission XML. Any other tipo is treated as a
                                // cancellation and fetches the cancellation XML by type and access
                                // key.
                                if (item.tipo == 1)
                                {
                                    objRetornoXML = SalvarXMLEmissao(item.tipodocumento.Value
                                                                     , item.grupo.Value
                                                                     , item.empresa.Value
                                                                     , item.filial
                                                                     , item.unidade
                                                                     , item.diferenciadornumero
                                                                     , item.serie
                                                                     , item.numero
                                                                     , item.chaveacesso
                                                                     , item.sequencia
                                                                     , pTransacao, plog);
                                }
                                else
                                {
                                    //Cancelamento
                                    objRetornoXML = SalvarXMLCancelamento(item.sequenciaevento
                                                                          , item.chaveacesso
                                                                          , item.tipodocumento.Value
                                                                          , item.grupo.Value
                                                                          , item.empresa.Value
                                                                          , item.filial
                                                                          , item.unidade
                                                                          , item.cnpjcpfcodigoemissor
                                                                          , item.diferenciadornumero
                                                                          , item.serie
                                                                          , item.numero
                                                                          , item.sequencia
                                                                          , ParametroSistema.XMLDistribuicao_Salvar
                                                                          , !string.IsNullOrEmpty(item.pastadestino) ? item.pastadestino : ParametroSistema.XMLDistribuicao_Caminho
                                                                          , pTransacao
                                                                          , plog);
                                }

                                // A failed fetch is recorded through MarcarItemFilaGerado in XML
                                // mode on each channel still at 1. That call then recomputes the
                                // row's overall situacao from both channels.
                                if (!(objRetornoXML.sucesso))
                                {
                                    filaxmldistribuicao objfilaxmldistribuicao = repositorio.Find(item.sequencia);

                                    if (objfilaxmldistribuicao.situacaoenviodiretorio == 1)
                                        MarcarItemFilaGerado(enumAcaoEnvio.Envio_Diretorio, true, objRetornoXML.mensagem, item, true, false, pTransacao, plog);

                                    if (objfilaxmldistribuicao.situacaoenvioftp == 1)
                                        MarcarItemFilaGerado(enumAcaoEnvio.Envio_FTP, true, objRetornoXML.mensagem, item, true, false, pTransacao, plog);

                                    item.situacaoenviodiretorio = objfilaxmldistribuicao.situacaoenviodiretorio;
                                    item.situacaoenvioftp = objfilaxmldistribuicao.situacaoenvioftp;

                                    continue;
                                }

                                // The folder copy happens right away for each row, while FTP items
                                // wait for a batch. A row can therefore have a final folder state
                                // while its FTP channel is still at 1.
                                if (item.situacaoenviodiretorio == 1)
                                {
                                    ProcessarEnvioDiretorio(pTransacao, plog, item, objRetornoXML, pCaminhoDestino);
                                }

                                if (item.situacaoenvioftp == 1)
                                {
                                    lstRetornoExportacao.Add(objRetornoXML);

                                    // Batch example: with FTP_XMLPORARQUIVOCOMPACTADO at 50 and
                                    // 120 FTP rows in a pass, two zips of 50 are sent inside the
                                    // loop and the last 20 go in the zip after it. A value of 1 or
                                    // less sends one zip per row.
                                    if (lstRetornoExportacao != null && lstRetornoExportacao.Count() >= ParametroSistema.FTP_XMLPORARQUIVOCOMPACTADO)
                                    {
                                        EnviarFTP(lstRetornoExportacao, pTransacao, plog);

                                        lstRetornoExportacao = new List<RetornoXml>();
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // An unexpected exception for a row updates only the directory
                            // channel, and only when that channel is still at 1. The FTP channel
                            // keeps its state.
                            string strMensagemErro = (ex.Message == null ? "" : ex.Message.ToString());
                            string strInnerException = (ex.InnerException == null ? "" : ex.InnerException.ToString());
                            string strStackTrace = (ex.StackTrace == null ? "" : ex.StackTrace.ToString());

                            string strInformacoes = string.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2}", strMensagemErro, strInnerException, strStackTrace);

                            if (item.situacaoenviodiretorio == 1)
                                MarcarItemFilaGerado(enumAcaoEnvio.Envio_Diretorio, true, strInformacoes, item, true, false, pTransacao, plog);
                        }
                    }

                    // The remainder batch is sent only when FTP_Enviar is still true at the end of
                    // the pass. Otherwise the FTP state of those rows is not changed in this pass.
                    if (lstRetornoExportacao != null && ParametroSistema.FTP_Enviar && lstRetornoExportacao.Count() > 0)
                    {
                        EnviarFTP(lstRetornoExportacao, pTransacao, plog);

                        lstRetornoExportacao = new List<RetornoXml>();
                    }
                }
            }
            catch (Exception ex)
            {
                plog.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error, $@"{ToString()}.ExecutarProcedimentoXMLDistribuicao", excecao: ex, EventoWindowsLog: EventoWindowsLog, EventoWindowsFonte: EventoWindowsFonte);
            }
        }
        #endregion

        #region - Auxiliares

        /// <summary>
        /// Builds a RetornoXml with a file name and the emission XML for one document. The result
        /// starts as success and turns to failure at the first problem. Type 10 is fetched from the
        /// NFSe web service under EDIWS_RaizUrl, while every other type is read through
        /// fnc_documentoeletronico_exportarxml by type and access key. Exceptions inside become a
        /// failure result whose message holds the exception text, and they are also logged.
        /// </summary>
        private RetornoXml SalvarXMLEmissao(int pTipoDocumento, int pGrupo, int pEmpresa, int? pFilial, int? pUnidade, int? pDiferenciadorNumero, int? pSerie, long? pNumeroSequencia, string pChaveAcesso, long pSequenciaFila, Transacao pTransacao, Repositorio.Services.Maintenance.LogIncluir plog)
        {
            RetornoXml objRetornoXML = new RetornoXml();
            objRetornoXML.sucesso = true;
            objRetornoXML.mensagem = "Sucesso!";
            objRetornoXML.tipo = (int)filaxmldistribuicao.Tipo.Emissao;
            objRetornoXML.tipodocumento = pTipoDocumento;
            objRetornoXML.chaveacesso = pChaveAcesso;
            objRetornoXML.sequenciaFila = pSequenciaFila;

            try
            {
                if (pTipoDocumento == 10)
                {
                    // The type 10 name joins the document keys with dashes and has no .xml suffix.
                    // For example, group 1, company 2, branch 3, unit 4, differentiator 0, series
                    // 5 and number 100 give 10-1-2-3-4-0-5-100. A null key throws on Value and
                    // becomes a failure result.
                    objRetornoXML.nomeArquivoXml = $@"10-{pGrupo}-{pEmpresa}-{pFilial.Value}-{pUnidade.Value}-{pDiferenciadorNumero.Value}-{pSerie.Value}-{(int)pNumeroSequencia.Value}";
                    
                    string strurlws = ParametroSistema.EDIWS_RaizUrl;
                    
                    // Adds a trailing slash to the root URL before the service path is appended. A
                    // null or empty root makes this line throw, which ends as a failure result.
                    if (strurlws.Substring(strurlws.Length - 1, 1) != @"/")
                        strurlws += @"/";
                    
                    using (global::Services.WS.NFSe.NFSe webService = new global::Services.WS.NFSe.NFSe())
                    {
                        webService.Url = strurlws + @"DrateVio/EDIWS/NFSe.asmx";

                        var strXmlEmissao = webService.PegarXmlEnvioPrefeitura(pGrupo, pEmpresa, pFilial.Value, pUnidade.Value, pDiferenciadorNumero.Value, pSerie.Value, (int)pNumeroSequencia.Value);

                        objRetornoXML.conteudoarquivo = strXmlEmissao;

                        if (string.IsNullOrEmpty(objRetornoXML.conteudoarquivo))
                        {
                            objRetornoXML.sucesso = false;
                            objRetornoXML.mensagem = $"Processo Abortado! Ocorreu um erro ao buscar o XML.";
                            return objRetornoXML;
                        }
                    }
                }
                else
                {
                    string NomeArquivo;

                    if (pTipoDocumento == 142)
                    {
                        NomeArquivo = pChaveAcesso + $@"-mdfe.xml";
                    }
                    else if (pTipoDocumento == 1)
                    {
                        // The characters at index 20 and 21 of the access key choose the suffix:
                        // "57" gives -cte-e, and anything else gives -nfe-e. A key shorter than 22
                        // characters makes Substring throw, which becomes a failure result.
                        NomeArquivo = pChaveAcesso + (pChaveAcesso.Substring(20, 2) == @"57" ? @"-cte-e" : @"-nfe-e") + @".xml";
                    }
                    else if (pTipoDocumento == 138)
                    {
                        // Same index test as above, choosing -cte or -nfe without the trailing -e.
                        NomeArquivo = pChaveAcesso + (pChaveAcesso.Substring(20, 2) == @"57" ? @"-cte" : @"-nfe") + @".xml";
                    }
                    else if (pTipoDocumento == 12)
                    {
                        NomeArquivo = pChaveAcesso + $@"-nf.xml";
                    }
                    else
                    {
                        // Any remaining type gets -cte when it is type 6 and -nfe otherwise.
                        NomeArquivo = pChaveAcesso + (pTipoDocumento == 6 ? @"-cte" : @"-nfe") + @".xml";
                    }

                    objRetornoXML.nomeArquivoXml = NomeArquivo;

                    // Only the first row the function returns is used.
                    var objfnc_documentoeletronico_exportarxml = new fnc_documentoeletronico_exportarxmlFuncao(pTransacao.getContext()).Executar(pTipoDocumento, pChaveAcesso, (int)Entidades.Funcoes.fnc_documentoeletronico_exportarxml.Tipoxml.Emissao).FirstOrDefault();

                    if (objfnc_documentoeletronico_exportarxml == null)
                    {
                        objRetornoXML.sucesso = false;
                        objRetornoXML.mensagem = $"Processo Abortado! Não foi possível obter o XML do documento.";
                        return objRetornoXML;
                    }

                    objRetornoXML.conteudoarquivo = objfnc_documentoeletronico_exportarxml.conteudoxml;

                    if (string.IsNullOrEmpty(objRetornoXML.conteudoarquivo))
                    {
                        objRetornoXML.sucesso = false;
                        objRetornoXML.mensagem = $"Processo Abortado! Ocorreu um erro ao buscar o XML.";
                        return objRetornoXML;
                    }
                }
            }
            catch (Exception ex)
            {
                string strMensagemErro = (ex.Message == null ? "" : ex.Message.ToString());
                string strInnerException = (ex.InnerException == null ? "" : ex.InnerException.ToString());
                string strStackTrace = (ex.StackTrace == null ? "" : ex.StackTrace.ToString());

                objRetornoXML.sucesso = false;
                objRetornoXML.mensagem = string.Format("Message: {0}," + Environment.NewLine + " InnerException: {1}," + Environment.NewLine + " StackTrace: {2}", strMensagemErro, strInnerException, strStackTrace);

                // Both XML helpers log their failures under the context name Consultar.
                plog.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error, $@"{ToString()}.Consultar", excecao: ex, EventoWindowsLog: EventoWindowsLog, EventoWindowsFonte: EventoWindowsFonte);
            }

            return objRetornoXML;
        }

        /// <summary>
        /// Same contract as SalvarXMLEmissao, but for the cancellation XML. The name is the access
        /// key plus -canc-e.xml for type 1 or -canc.xml otherwise, and the content comes from
        /// fnc_documentoeletronico_exportarxml with Tipoxml.Cancelamento. Only the type, access key
        /// and queue sequence shape the result. No file is written here; the caller writes it.
        /// </summary>
        private RetornoXml SalvarXMLCancelamento(long? pSequenciaEvento, string pChaveAcesso, int pTipoDocumento, int pGrupo, int pEmpresa, int? pFilial, int? pUnidade, string pCnpjCpfCodigoEmissor, int? pDiferenciadorNumero, int? pSerie, int? pNumero
                                                       , long pSequenciaFila, bool bSalvarArquivo, string pPastaDestino, Transacao pTransacao, Repositorio.Services.Maintenance.LogIncluir plog)
        {
            RetornoXml objRetornoXML = new RetornoXml();
            objRetornoXML.sucesso = true;
            objRetornoXML.mensagem = "Sucesso!";
            objRetornoXML.tipo = (int)filaxmldistribuicao.Tipo.Cancelamento;
            objRetornoXML.tipodocumento = pTipoDocumento;
            objRetornoXML.chaveacesso = pChaveAcesso;
            objRetornoXML.sequenciaFila = pSequenciaFila;

            try
            {
                string NomeArquivo;

                NomeArquivo = pChaveAcesso + (pTipoDocumento == 1 ? @"-canc-e.xml" : @"-canc.xml");

                objRetornoXML.nomeArquivoXml = NomeArquivo;

                var objfnc_documentoeletronico_exportarxml = new fnc_documentoeletronico_exportarxmlFuncao(pTransacao.getContext()).Executar(pTipoDocumento, pChaveAcesso, (int)Entidades.Funcoes.fnc_documentoeletronico_exportarxml.Tipoxml.Cancelamento).FirstOrDefault();

                if (objfnc_documentoeletronico_exportarxml == null)
                {
                    objRetornoXML.sucesso = false;
                    objRetornoXML.mensagem = $"Processo Abortado! Não foi possível obter o XML do documento.";
                    return objRetornoXML;
                }

                objRetornoXML.conteudoarquivo = objfnc_documentoeletronico_exportarxml.conteudoxml;

                if (string.IsNullOrEmpty(objRetornoXML.conteudoarquivo))
                {
                    objRetornoXML.sucesso = false;
                    objRetornoXML.mensagem = $"Processo Abortado! Ocorreu um erro ao buscar o XML.";
                    return objRetornoXML;
                }
            }
            catch (Exception ex)
            {
                string strMensagemErro = (ex.Message == null ? "" : ex.Message.ToString());
                string strInnerException = (ex.InnerException == null ? "" : ex.InnerException.ToString());
                string strStackTrace = (ex.StackTrace == null ? "" : ex.StackTrace.ToString());

                objRetornoXML.sucesso = false;
                objRetornoXML.mensagem = string.Format("Message: {0}," + Environment.NewLine + " InnerException: {1}," + Environment.NewLine + " StackTrace: {2}", strMensagemErro, strInnerException, strStackTrace);

                plog.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error, $@"{ToString()}.Consultar", excecao: ex, EventoWindowsLog: EventoWindowsLog, EventoWindowsFonte: EventoWindowsFonte);
            }

            return objRetornoXML;
        }

        /// <summary>
        /// Writes one fetched XML into the folder tree under pPastaDestino and records the result
        /// on the directory channel. It first resolves an emitter CNPJ and a client code. Rows with
        /// a branch and number take them from the branch and the document tables. Emission rows of
        /// types 6, 12 and 142 without a branch and number take them from the electronic lot and
        /// the XML. If either value stays empty, or anything throws, the channel is marked as
        /// failed; otherwise it is marked successful.
        /// </summary>
        private void ProcessarEnvioDiretorio(Transacao pTransacao, Repositorio.Services.Maintenance.LogIncluir plog, filaxmldistribuicao pRegistro, RetornoXml pRetornoXML, string pPastaDestino)
        {
            try
            {
                string strCnpjCpfEmissor = "";
                string strCnpjCpfCodigo = "";

                // With a branch and number present, the emitter is the branch CNPJ and the client
                // comes from the stored document. A missing document leaves the client empty and
                // ends in the error below.
                if (pRegistro.filial != null && pRegistro.numero != null)
                {
                    using (filialRepositorio repositorio = new filialRepositorio(pTransacao.getContext()))
                    {
                        // A branch lookup that returns null throws here and is caught below as a
                        // directory failure.
                        strCnpjCpfEmissor = repositorio.Find(pRegistro.grupo, pRegistro.empresa, pRegistro.filial).cnpj;
                    }

                    if (pRegistro.tipodocumento == 6)
                    {
                        using (conhecimentoRepositorio repositorio = new conhecimentoRepositorio(pTransacao.getContext()))
                        {
                            var objConhecimento = repositorio.Find(pRegistro.grupo, pRegistro.empresa, pRegistro.filial, pRegistro.unidade, pRegistro.diferenciadornumero, pRegistro.serie, pRegistro.numero);

                            if (objConhecimento != null)
                            {
                                // Same client rule as the PDF path, driven by
                                // XMLDistribuicao_PastaPorCliente_CTe: 1 picks the sender, 2 the
                                // recipient, and anything else the freight payer.
                                if (ParametroSistema.XMLDistribuicao_PastaPorCliente_CTe == 1)
                                    strCnpjCpfCodigo = objConhecimento.remetente;
                                else if (ParametroSistema.XMLDistribuicao_PastaPorCliente_CTe == 2)
                                    strCnpjCpfCodigo = objConhecimento.destinatario;
                                else
                                    strCnpjCpfCodigo = objConhecimento.cnpjcpfcodigopagadorfrete;
                            }
                        }
                    }
                    else if (pRegistro.tipodocumento == 10)
                    {
                        using (notafiscalservicoRepositorio repositorio = new notafiscalservicoRepositorio(pTransacao.getContext()))
                        {
                            var objNotafiscalservico = repositorio.Find(pRegistro.grupo, pRegistro.empresa, pRegistro.filial, pRegistro.unidade, pRegistro.diferenciadornumero, pRegistro.serie, pRegistro.numero);

                            if (objNotafiscalservico != null)
                                strCnpjCpfCodigo = objNotafiscalservico.cnpjcpfcodigo;
                        }
                    }
                    else if (pRegistro.tipodocumento == 12)
                    {
                        using (notafiscalsaidaRepositorio repositorio = new notafiscalsaidaRepositorio(pTransacao.getContext()))
                        {
                            var objNotafiscalsaida = repositorio.Find(pRegistro.grupo, pRegistro.empresa, pRegistro.filial, pRegistro.unidade, pRegistro.cnpjcpfcodigoemissor, pRegistro.diferenciadornumero, pRegistro.serie, pRegistro.numero);

                            if (objNotafiscalsaida != null)
                                strCnpjCpfCodigo = objNotafiscalsaida.cnpjcpfcodigo;
                        }
                    }
                    else if (pRegistro.tipodocumento == 142)
                    {
                        // MDF-e files use the emitter CNPJ as the client code as well.
                        strCnpjCpfCodigo = strCnpjCpfEmissor;
                    }
                }                
                else if (pRegistro.tipo == 1)
                {
                    if (pRegistro.tipodocumento == 6 || pRegistro.tipodocumento == 12 || pRegistro.tipodocumento == 142)
                    {
                        using (documentoeletronicolote_documentoRepositorio repository = new documentoeletronicolote_documentoRepositorio(pTransacao.getContext()))
                        using (documentoeletronicoloteRepositorio repo_documentoeletronicolote = new documentoeletronicoloteRepositorio(pTransacao.getContext()))
                        {
                            // Without a branch and number, the emitter comes from the lot's
                            // branch, and the lot is found by group, company, uf, type and lot
                            // number.
                            var objdocumentoeletronicolote = repo_documentoeletronicolote.Find(pRegistro.grupo, pRegistro.empresa, pRegistro.uf, pRegistro.tipodocumento, pRegistro.numerolote);
                            using (filialRepositorio repositorio = new filialRepositorio(pTransacao.getContext()))
                            {
                                strCnpjCpfEmissor = repositorio.Find(objdocumentoeletronicolote.grupo, objdocumentoeletronicolote.empresa, objdocumentoeletronicolote.filial).cnpj;
                            }
                        }

                        XmlDocument xmlNFe = new XmlDocument();
                        xmlNFe.LoadXml(pRetornoXML.conteudoarquivo);

                        if (pRegistro.tipodocumento == 6)
                        {
                            XmlNode objSegmento = xmlNFe.GetElementsByTagName("infCte")[0];
                            if (objSegmento != null)
                            {
                                XmlNode objTag = null;

                                // On this path only value 1 picks the sender. Every other value,
                                // including 2, reads the recipient from the XML.
                                if (ParametroSistema.XMLDistribuicao_PastaPorCliente_CTe == 1)
                                {
                                    // local-name() lets the XPath ignore XML namespaces. A path
                                    // starting with // searches the whole document, not only the
                                    // part below objSegmento. CNPJ is tried first and CPF is the
                                    // fallback.
                                    objTag = objSegmento.SelectSingleNode("//*[local-name()='rem']/*[local-name()='CNPJ']");

                                    if (objTag == null)
                                        objTag = objSegmento.SelectSingleNode("//*[local-name()='rem']/*[local-name()='CPF']");
                                }
                                else
                                {
                                    objTag = objSegmento.SelectSingleNode("//*[local-name()='dest']/*[local-name()='CNPJ']");

                                    if (objTag == null)
                                        objTag = objSegmento.SelectSingleNode("//*[local-name()='dest']/*[local-name()='CPF']");
                                }

                                // When neither CNPJ nor CPF is found, objTag is null and this read
                                // throws; the catch records it as a directory failure.
                                strCnpjCpfCodigo = objTag.InnerXml.ToString();
                            }
                        }
                        else if (pRegistro.tipodocumento == 12)
                        {
                            XmlNode objSegmento = xmlNFe.GetElementsByTagName("infNFe")[0];
                            if (objSegmento != null)
                            {
                                XmlNode objTag = null;
                                objTag = objSegmento.SelectSingleNode("//*[local-name()='dest']/*[local-name()='CNPJ']");


                                if (objTag == null)
                                    objTag = objSegmento.SelectSingleNode("//*[local-name()='dest']/*[local-name()='CPF']");
                                strCnpjCpfCodigo = objTag.InnerXml.ToString();
                            }
                        }
                        else if (pRegistro.tipodocumento == 142)
                        {
                            XmlNode objSegmento = xmlNFe.GetElementsByTagName("infMDFe")[0];
                            if (objSegmento != null)
                            {
                                XmlNode objTag = null;

                                objTag = objSegmento.SelectSingleNode("//*[local-name()='emit']/*[local-name()='CNPJ']");
                                if (objTag == null)
                                    objTag = objSegmento.SelectSingleNode("//*[local-name()='emit']/*[local-name()='CPF']");
                                strCnpjCpfCodigo = objTag.InnerXml.ToString();
                            }
                        }
                    }
                }

                // A missing emitter and a missing client produce the same message, so the text
                // alone does not show which lookup failed.
                if (string.IsNullOrEmpty(strCnpjCpfEmissor))
                {
                    MarcarItemFilaGerado(enumAcaoEnvio.Envio_Diretorio, true, "Processo Abortado! Não foi possível definir o cliente do documento.", pRegistro, true, false, pTransacao, plog);
                    return;
                }

                if (string.IsNullOrEmpty(strCnpjCpfCodigo))
                {
                    MarcarItemFilaGerado(enumAcaoEnvio.Envio_Diretorio, true, "Processo Abortado! Não foi possível definir o cliente do documento.", pRegistro, true, false, pTransacao, plog);
                    return;
                }

                string strCaminhoArquivo = CaminhoArquivo(pRegistro.tipodocumento.Value, strCnpjCpfEmissor, strCnpjCpfCodigo, pPastaDestino, ParametroSistema.XMLDistribuicao_PastaPorEmitente, ParametroSistema.XMLDistribuicao_PastaPorDocumento, ParametroSistema.XMLDistribuicao_PastaPorCliente);
                string Arquivo = Path.Combine(strCaminhoArquivo, pRetornoXML.nomeArquivoXml);

                if (!Directory.Exists(strCaminhoArquivo))
                    Directory.CreateDirectory(strCaminhoArquivo);

                // An existing file is kept as it is, and the row is still marked successful below,
                // so rerunning a row never overwrites an earlier XML.
                if (!(File.Exists(Arquivo)))
                {
                    Util.Arquivo.GravarArquivo(strCaminhoArquivo, pRetornoXML.nomeArquivoXml, pRetornoXML.conteudoarquivo);
                }
            }
            catch (Exception ex)
            {
                string strMensagemErro = (ex.Message == null ? "" : ex.Message.ToString());
                string strInnerException = (ex.InnerException == null ? "" : ex.InnerException.ToString());
                string strStackTrace = (ex.StackTrace == null ? "" : ex.StackTrace.ToString());

                string strInformacoes = string.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2}", strMensagemErro, strInnerException, strStackTrace);

                MarcarItemFilaGerado(enumAcaoEnvio.Envio_Diretorio, true, strInformacoes, pRegistro, true, false, pTransacao, plog);

                return;
            }

            // Reached only when no step above returned or threw, so success is recorded once the
            // file is written or already present.
            MarcarItemFilaGerado(enumAcaoEnvio.Envio_Diretorio, false, null, pRegistro, true, false, pTransacao, plog);
        }
        #endregion

        #region - Thread: Control

        /// <summary>
        /// Control step for the service. Each call loads the parameters on first use, or reloads
        /// them once TempoPadraoParametrosRecarregar minutes have passed, and records the service's
        /// last run through a database function. It then prunes finished top-level workers and
        /// starts each enabled worker that is not already listed. Repeated calls restart a worker
        /// whose thread has ended, as long as its flag is on.
        /// </summary>
        public void ExecutarProcedimento()
        {
            try
            {
                using (Transacao pTransacao = new Transacao())
                {
                    // Declared outside the try so the catch can use it. If the LogIncluir
                    // constructor itself throws, plog is still null in the catch and that call
                    // throws too, which the outer catch sends to the Windows event log.
                    Repositorio.Services.Maintenance.LogIncluir plog = null;
                    try
                    {
                        plog = new Repositorio.Services.Maintenance.LogIncluir(Repositorio.Services.Maintenance.Enums.enuCodigoServico.Pelvivio_XMLDISTRIBUICAOService, EventoWindowsLog, EventoWindowsFonte, pTransacao.getContext()
                                                                                , manutencao: false, comunicacao: false, coleta: false, processamento: false, log: false);

                        pTransacao.SetProcedureLog(plog.GravaLog);

                        #region - Carregar Parametros

                        //Carregar a primeira vez.
                        if (ParametroSistema == null)
                        {
                            // The first load also starts the reload clock.
                            ParametroSistema = new Repositorio.Services.Maintenance.Pelvivio_XMLDISTRIBUICAOService(EventoWindowsLog, EventoWindowsFonte, pTransacao.getContext());
                            dtHoraCarregamentoParametro = DateTime.Now;
                        }
                        else
                        {
                            //Recarrega somente de X em X minuto conforme a parametrização.
                            System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo("pt-BR");
                            // Reload example: with TempoPadraoParametrosRecarregar at 10, a load
                            // at minute 0 is repeated on the first call at minute 10 or later.
                            // Calls before that reuse the values already loaded.
                            if (DateTime.Now - dtHoraCarregamentoParametro >= new TimeSpan(0, ParametroSistema.TempoPadraoParametrosRecarregar, 0))
                            {
                                ParametroSistema.CarregarParametros(pTransacao.getContext());
                                dtHoraCarregamentoParametro = DateTime.Now;
                            }
                        }

                        // Runs on every call, not only on reload, with the service code taken from
                        // the parameters.
                        new fnc_gerenciamentoservico_atualizarultimaexecucaoFuncao(pTransacao.getContext()).Executar(ParametroSistema.CodigoServico);

                        #endregion
                    }
                    catch (Exception ex)
                    {
                        plog.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error, $@"{ToString()}.ExecutarProcedimento_ErroCarregarParametros", ex, true, EventoWindowsLog, EventoWindowsFonte);
                    }

                    // Pruning comes before the start checks, so a worker whose thread has ended no
                    // longer blocks a new one with the same key.
                    RemoveThreadLista(plog);

                    // XML distribution starts when either the folder copy or the FTP send is
                    // enabled, the same condition that keeps ThreadXMLDistribuicao looping.
                    if (ParametroSistema.XMLDistribuicao_Salvar || ParametroSistema.FTP_Enviar)
                    {
                        // processo and controle carry the same name, so at most one thread per
                        // feature is listed at a time.
                        if (ControleExecucaoThread.Where(x => x.processo == "XMLDistribuicao" && x.controle == "XMLDistribuicao").FirstOrDefault() == null)
                        {
                            ControleEmissao objInfo = new ControleEmissao();
                            objInfo.processo = $"XMLDistribuicao";
                            objInfo.controle = $"XMLDistribuicao";
                            objInfo.dtexecucao = DateTime.Now;
                            objInfo.thrd = new Thread(() => { ThreadXMLDistribuicao(); });
                            objInfo.thrd.Start();
                            ControleExecucaoThread.Add(objInfo);
                            plog.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Debug, "ControleExecucaoThread", objInfo.processo, objInfo.controle, informacoes1: "ADICIONADO");
                        }
                    }

                    // The PDF copy worker starts only when PDF_Salvar is on and no copiaPDF entry
                    // is listed.
                    if (ParametroSistema.PDF_Salvar)
                    {
                        if (ControleExecucaoThread.Where(x => x.processo == "copiaPDF" && x.controle == "copiaPDF").FirstOrDefault() == null)
                        {
                            ControleEmissao objInfo = new ControleEmissao();
                            objInfo.processo = $"copiaPDF";
                            objInfo.controle = $"copiaPDF";
                            objInfo.dtexecucao = DateTime.Now;
                            objInfo.thrd = new Thread(() => { ThreadCopiaPDF(); });
                            objInfo.thrd.Start();
                            ControleExecucaoThread.Add(objInfo);
                            plog.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Debug, "ControleExecucaoThread", objInfo.processo, objInfo.controle, informacoes1: "ADICIONADO");
                        }
                    }

                    if (ParametroSistema.processarSACFilaDownload)
                    {
                        if (ControleExecucaoThread.Where(x => x.processo == "SACFilaDownload" && x.controle == "SACFilaDownload").FirstOrDefault() == null)
                        {
                            ControleEmissao objInfo = new ControleEmissao();
                            objInfo.processo = $"SACFilaDownload";
                            objInfo.controle = $"SACFilaDownload";
                            objInfo.dtexecucao = DateTime.Now;
                            // The SAC dispatcher keeps its own worker list and starts further
                            // threads from this thread.
                            objInfo.thrd = new Thread(() => { ExecutarProcedimentoSAC(); });
                            objInfo.thrd.Start();
                            ControleExecucaoThread.Add(objInfo);
                            plog.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Debug, "ControleExecucaoThread", objInfo.processo, objInfo.controle, informacoes1: "ADICIONADO");
                        }
                    }

                    // The storage-sync thread stops itself once
                    // processarSincronizacaoArmazenamento turns false, and its entry is pruned on
                    // the next call.
                    if (ParametroSistema.processarSincronizacaoArmazenamento)
                    {
                        if (ControleExecucaoThread.Where(x => x.processo == "ArmazenamentoSincronizacao" && x.controle == "ArmazenamentoSincronizacao").FirstOrDefault() == null)
                        {
                            ControleEmissao objInfo = new ControleEmissao();
                            objInfo.processo = $"ArmazenamentoSincronizacao";
                            objInfo.controle = $"ArmazenamentoSincronizacao";
                            objInfo.dtexecucao = DateTime.Now;
                            objInfo.thrd = new Thread(() => { ThreadArmazenamentoSincronizacao(); });
                            objInfo.thrd.Start();
                            ControleExecucaoThread.Add(objInfo);
                            plog.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Debug, "ControleExecucaoThread", objInfo.processo, objInfo.controle, informacoes1: "ADICIONADO");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, ex);
            }
        }
        #endregion
        /// <summary>
        /// Builds the target folder by appending optional levels in a fixed order: emitter CNPJ,
        /// then a document-type folder, then client code. An empty pPastadestino falls back to
        /// XMLDistribuicao_Caminho. For example, base root, emitter E, client C, type 6 and all
        /// flags on give root\E\CTe\C. Type 142 uses MDFe, and every other type, including 10 and
        /// 12, uses NFe.
        /// </summary>
        private string CaminhoArquivo(int pTipoDocumento, string pCNPJCPFEmissor, string pCNPJCPFCodigo, string pPastadestino, Boolean pPastaPorEmitente, Boolean pPastaPorDocumento, Boolean pPastaPorCliente)
        {
            string strCaminho = !string.IsNullOrEmpty(pPastadestino) ? pPastadestino : ParametroSistema.XMLDistribuicao_Caminho;

            if (pPastaPorEmitente) strCaminho = Path.Combine(strCaminho, pCNPJCPFEmissor);
            if (pPastaPorDocumento)
            {
                if (pTipoDocumento == 142) strCaminho = Path.Combine(strCaminho, $"MDFe");
                else strCaminho = Path.Combine(strCaminho, (pTipoDocumento == 6 ? $"CTe" : $"NFe"));
            }
            if (pPastaPorCliente) strCaminho = Path.Combine(strCaminho, pCNPJCPFCodigo);

            return strCaminho;
        }
        #region - Envio: FTP

        /// <summary>
        /// Sends a batch of XMLs as one zip to FTP or SFTP and records the FTP channel result on
        /// each batch row. The files are written to a timestamped folder under TEMP in the
        /// application directory, zipped into TEMP, and uploaded. On success each row is marked
        /// successful for FTP. On any exception, every row in the batch is marked failed with the
        /// same message. The finally block removes the temporary folder, and removes the zip unless
        /// FTP_ManterZIPPastaTemporaria is set.
        /// </summary>
        private void EnviarFTP(List<RetornoXml> xmldist, Transacao pTransacao, Repositorio.Services.Maintenance.LogIncluir plog)
        {
            CultureInfo culture = new System.Globalization.CultureInfo("pt-BR");

            // The zip name and the temporary folder name come from the current time to the second
            // in yyyyMMddHHmmss format, each from its own clock read.
            string sNomeArquivoZip = DateTime.Now.ToString("yyyyMMddHHmmss", culture) + "_XmlCompactado.zip";
            string sCaminhoRaizSistema = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory.ToString(), "TEMP");
            string sCaminhoTemporario = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory.ToString(), "TEMP", DateTime.Now.ToString("yyyyMMddHHmmss", culture));

            try
            {
                if (string.IsNullOrEmpty(ParametroSistema.FTP_Endereco))
                {
                    throw new ArgumentException("Endereço do FTP não definido.", "FTP_Endereco");
                }

                String ftpServerIP = "";
                if (!(ParametroSistema.FTP_Endereco.ToUpper().Contains("FTP://")))
                {
                    ftpServerIP = "ftp://" + ParametroSistema.FTP_Endereco;
                }
                else
                {
                    ftpServerIP = ParametroSistema.FTP_Endereco;
                }

                // The zip name is appended as the last path segment, with a slash added only when
                // the address lacks one.
                if (ftpServerIP.Substring(ftpServerIP.Length - 1, 1) == "/")
                {
                    ftpServerIP = ftpServerIP + sNomeArquivoZip;
                }
                else
                {
                    ftpServerIP = ftpServerIP + "/" + sNomeArquivoZip;
                }

                Util.Arquivo.CreateFolder(sCaminhoTemporario);

                foreach (RetornoXml item in xmldist)
                {
                    // A file of the same name in the temporary folder is removed first so the new
                    // content is written fresh. Two batch items with the same name leave only the
                    // last one.
                    Util.Arquivo.ExcluirArquivo(Path.Combine(sCaminhoTemporario, item.nomeArquivoXml));

                    Util.Arquivo.GravarArquivo(sCaminhoTemporario, item.nomeArquivoXml, item.conteudoarquivo);
                }

                // FTP_IncluirDiretorioBase is passed to the zip helper together with the temporary
                // folder.
                Util.Arquivo.CompactarZip(System.IO.Path.Combine(sCaminhoRaizSistema, sNomeArquivoZip), sCaminhoTemporario, ParametroSistema.FTP_IncluirDiretorioBase);

                // Waits TempoCompactacaoArquivo seconds before opening the zip, and again after
                // the upload. A value of 0 means no wait.
                System.Threading.Thread.Sleep(new TimeSpan(0, 0, ParametroSistema.TempoCompactacaoArquivo));

                FileStream objfile = File.OpenRead(System.IO.Path.Combine(sCaminhoRaizSistema, sNomeArquivoZip));

                // FTP mode reads the whole zip into memory and uploads it with FtpWebRequest in
                // binary mode without keep-alive. Any other FTP_TipoEnvio value goes through
                // SFTPHelper with the port and target folder.
                if (ParametroSistema.FTP_TipoEnvio == (int)Maintenance.Pelvivio_XMLDISTRIBUICAOService.TipoArquivoEnvio.FTP)
                {
                    byte[] bFilebuffer = new byte[objfile.Length];
                    objfile.Read(bFilebuffer, 0, bFilebuffer.Length);

                    FtpWebRequest request = (FtpWebRequest)WebRequest.Create(new Uri(ftpServerIP));
                    // An empty user sends no credentials.
                    if (string.IsNullOrEmpty(ParametroSistema.FTP_Usuario))
                    {
                        request.Credentials = null;
                    }
                    else
                    {
                        request.Credentials = new NetworkCredential(ParametroSistema.FTP_Usuario, ParametroSistema.FTP_Senha);
                    }

                    request.KeepAlive = false;
                    request.Method = WebRequestMethods.Ftp.UploadFile;
                    request.UseBinary = true;
                    request.ContentLength = bFilebuffer.Length;

                    Stream strem = request.GetRequestStream();
                    strem.Write(bFilebuffer, 0, bFilebuffer.Length);
                    strem.Close();
                    objfile.Close();
                }
                else
                {
                    Util.SFTPHelper objsftp = new Util.SFTPHelper(ftpServerIP, ParametroSistema.FTP_Usuario, ParametroSistema.FTP_Senha, ParametroSistema.FTP_Porta, ParametroSistema.FTP_PastaDestino);
                    objsftp.upload(sNomeArquivoZip, objfile);
                    objsftp.desconecta();
                }

                System.Threading.Thread.Sleep(new TimeSpan(0, 0, ParametroSistema.TempoCompactacaoArquivo));

                // Each row is re-found by the sequenciaFila carried on its RetornoXml and marked
                // through MarcarItemFilaGerado in XML mode.
                using (filaxmldistribuicaoRepositorio repositorio = new filaxmldistribuicaoRepositorio(pTransacao.getContext()))
                {
                    foreach (RetornoXml item in xmldist)
                    {
                        var objfilaxmldistribuicao = repositorio.Find(item.sequenciaFila);

                        MarcarItemFilaGerado(enumAcaoEnvio.Envio_FTP, false, null, objfilaxmldistribuicao, true, false, pTransacao, plog);
                    }
                }
            }
            catch (Exception ex)
            {
                plog.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error, $@"{ToString()}.EnviarFTP", excecao: ex, EventoWindowsLog: EventoWindowsLog, EventoWindowsFonte: EventoWindowsFonte);

                string strMensagemErro = (ex.Message == null ? "" : ex.Message.ToString());
                string strInnerException = (ex.InnerException == null ? "" : ex.InnerException.ToString());
                string strStackTrace = (ex.StackTrace == null ? "" : ex.StackTrace.ToString());

                string strInformacoes = string.Format("Message: {0}," + Environment.NewLine + " InnerException: {1}," + Environment.NewLine + " StackTrace: {2}", strMensagemErro, strInnerException, strStackTrace);

                // The error marks every row of the batch, because the zip is sent as a whole.
                using (filaxmldistribuicaoRepositorio repositorio = new filaxmldistribuicaoRepositorio(pTransacao.getContext()))
                {
                    foreach (RetornoXml item in xmldist)
                    {
                        var objfilaxmldistribuicao = repositorio.Find(item.sequenciaFila);

                        MarcarItemFilaGerado(enumAcaoEnvio.Envio_FTP, true, strInformacoes, objfilaxmldistribuicao, true, false, pTransacao, plog);
                    }
                }
            }
            finally
            {
                // Cleanup errors are only logged, so they never replace the result already stored
                // on the rows.
                try
                {
                    if (Directory.Exists(sCaminhoTemporario))
                    {
                        foreach (string s in Directory.GetFiles(sCaminhoTemporario, "*.*"))
                        {
                            Util.Arquivo.ExcluirArquivo(s);
                        }

                        Directory.Delete(sCaminhoTemporario);
                    }

                    if (!(ParametroSistema.FTP_ManterZIPPastaTemporaria))
                    {
                        Util.Arquivo.ExcluirArquivo(System.IO.Path.Combine(sCaminhoRaizSistema, sNomeArquivoZip));
                    }
                }
                catch (Exception ex)
                {
                    plog.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error, $@"{ToString()}.EnviarFTP", excecao: ex, EventoWindowsLog: EventoWindowsLog, EventoWindowsFonte: EventoWindowsFonte);
                }
            }
        }

        /// <summary>
        /// Result of fetching one XML: success flag and message, emission or cancellation tipo,
        /// document type, access key, file name and content.
        /// </summary>
        private class RetornoXml
        {
            public bool sucesso { get; set; }
            public string mensagem { get; set; }
            public int tipo { get; set; }
            public int tipodocumento { get; set; }
            public string chaveacesso { get; set; }
            public string nomeArquivoXml { get; set; }
            public string conteudoarquivo { get; set; }
            /// <summary>
            /// Links a batched item back to its filaxmldistribuicao row for EnviarFTP. It is 0 for
            /// SAC requests, which never enter an FTP batch.
            /// </summary>
            public long sequenciaFila { get; set; }
        }

        /// <summary>
        /// Records a channel result on a queue row, which it re-finds by sequencia. A channel
        /// already at state 2 is left alone and the call returns at once. XML mode sets the chosen
        /// channel to Erro with the message, or to Sucesso without one, and then recomputes the
        /// row's situacao. PDF mode sets situacaopdf and the folder channel together and puts FTP
        /// at NaoProcessar. With both flags false nothing is updated, but the deletion rule still
        /// runs.
        /// </summary>
        private void MarcarItemFilaGerado(enumAcaoEnvio pAcao, bool pErro, string pMensagem, filaxmldistribuicao pRegistro, bool pAtualizarSituacaoXMLGerado, bool pAtualizarSituacaoPDFGerado, Transacao pTransacao, Repositorio.Services.Maintenance.LogIncluir plog)
        {
            using (filaxmldistribuicaoRepositorio repositorio = new filaxmldistribuicaoRepositorio(pTransacao.getContext()))
            {
                var objfilaxmldistribuicao = repositorio.Find(pRegistro.sequencia);

                // For example, a directory result reported for a row whose folder channel is
                // already at 2 changes nothing and skips the deletion rule too.
                if (pAcao == enumAcaoEnvio.Envio_Diretorio && objfilaxmldistribuicao.situacaoenviodiretorio == 2)
                    return;
                if (pAcao == enumAcaoEnvio.Envio_FTP && objfilaxmldistribuicao.situacaoenvioftp == 2)
                    return;

                if (pAtualizarSituacaoXMLGerado)
                {
                    //Situacao Diretorio/FTP
                    if (pErro)
                    {
                        if (pAcao == enumAcaoEnvio.Envio_Diretorio)
                            objfilaxmldistribuicao.situacaoenviodiretorio = (int)filaxmldistribuicao.Situacaoenviodiretorio.Erro;
                        else if (pAcao == enumAcaoEnvio.Envio_FTP)
                            objfilaxmldistribuicao.situacaoenvioftp = (int)filaxmldistribuicao.Situacaoenvioftp.Erro;

                        objfilaxmldistribuicao.mensagemretorno = pMensagem;
                    }
                    else
                    {
                        if (pAcao == enumAcaoEnvio.Envio_Diretorio)
                            objfilaxmldistribuicao.situacaoenviodiretorio = (int)filaxmldistribuicao.Situacaoenviodiretorio.Sucesso;
                        else if (pAcao == enumAcaoEnvio.Envio_FTP)
                            objfilaxmldistribuicao.situacaoenvioftp = (int)filaxmldistribuicao.Situacaoenvioftp.Sucesso;

                        objfilaxmldistribuicao.mensagemretorno = null;
                    }

                    //Situacao Final
                    if (new List<int> { (int)filaxmldistribuicao.Situacaoenviodiretorio.Sucesso, (int)filaxmldistribuicao.Situacaoenviodiretorio.NaoProcessar }.Contains(objfilaxmldistribuicao.situacaoenviodiretorio) == true
                        && new List<int> { (int)filaxmldistribuicao.Situacaoenvioftp.Sucesso, (int)filaxmldistribuicao.Situacaoenvioftp.NaoProcessar }.Contains(objfilaxmldistribuicao.situacaoenvioftp) == true)
                    {
                        // Overall Sucesso needs both channels at Sucesso or NaoProcessar, for
                        // example folder Sucesso and FTP NaoProcessar.
                        objfilaxmldistribuicao.situacao = (int)filaxmldistribuicao.Situacao.Sucesso;
                    }
                    else if (objfilaxmldistribuicao.situacaoenviodiretorio == 3 || objfilaxmldistribuicao.situacaoenvioftp == 3)
                    {
                        // Otherwise, state 3 on either channel makes the row Erro, and any other
                        // mix leaves situacao as it was.
                        objfilaxmldistribuicao.situacao = (int)filaxmldistribuicao.Situacao.Erro;
                    }

                    repositorio.Atualizar(objfilaxmldistribuicao, "situacao", "mensagemretorno", "situacaoenviodiretorio", "situacaoenvioftp");
                    repositorio.SaveAll();

                }
                else if (pAtualizarSituacaoPDFGerado)
                {
                    if (pErro)
                    {
                        objfilaxmldistribuicao.situacaopdf = (int)filaxmldistribuicao.Situacaopdf.Erro;
                        objfilaxmldistribuicao.situacaoenviodiretorio = (int)filaxmldistribuicao.Situacaoenviodiretorio.Erro;
                        objfilaxmldistribuicao.mensagemretorno = pMensagem;
                    }
                    else
                    {
                        objfilaxmldistribuicao.situacaopdf = (int)filaxmldistribuicao.Situacaopdf.Sucesso;
                        objfilaxmldistribuicao.situacaoenviodiretorio = (int)filaxmldistribuicao.Situacaoenviodiretorio.Sucesso;
                        objfilaxmldistribuicao.mensagemretorno = null;
                    }

                    // PDF rows never go to FTP, so that channel is closed with NaoProcessar.
                    objfilaxmldistribuicao.situacaoenvioftp = (int)filaxmldistribuicao.Situacaoenvioftp.NaoProcessar;

                    repositorio.Atualizar(objfilaxmldistribuicao, "situacaopdf", "mensagemretorno", "situacaoenviodiretorio", "situacaoenvioftp");
                    repositorio.SaveAll();
                }

                // With ExcluirItemFilaAposProcessado on, the row is deleted once both situacao and
                // situacaopdf are Sucesso or NaoProcessar. A row whose XML is done but whose PDF
                // is still waiting stays in the queue.
                if (ParametroSistema.ExcluirItemFilaAposProcessado)
                {
                    if (new List<int> { (int)filaxmldistribuicao.Situacao.Sucesso, (int)filaxmldistribuicao.Situacao.NaoProcessar }.Contains((int)objfilaxmldistribuicao.situacao))
                        if (new List<int> { (int)filaxmldistribuicao.Situacaopdf.Sucesso, (int)filaxmldistribuicao.Situacaopdf.NaoProcessar }.Contains((int)objfilaxmldistribuicao.situacaopdf))
                        {
                            repositorio.Excluir(x => x.sequencia == pRegistro.sequencia);
                            repositorio.SaveAll();
                        }
                }
            }
        }
        #endregion
        #region - Auxiliares

        /// <summary>
        /// Turns a minute count into a TimeSpan; 15 gives 00:15:00. If construction throws, the
        /// event is logged and the default zero TimeSpan is returned, so the caller's sleep does
        /// not wait.
        /// </summary>
        private TimeSpan BuscaTempoPadrao(int TempoMinuto)
        {
            TimeSpan timeSpan = new TimeSpan();
            try
            {
                timeSpan = new TimeSpan(0, TempoMinuto, 0);
            }
            catch (Exception ex)
            {
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, ex);
            }
            return timeSpan;
        }

        /// <summary>
        /// Prunes entries whose thread has ended, looping over a ToList copy so entries can be
        /// removed inside the loop. Unlike RemoveThreadListaSAC it never joins live threads, and it
        /// needs a non-null plog.
        /// </summary>
        private void RemoveThreadLista(Repositorio.Services.Maintenance.LogIncluir plog)
        {
            try
            {
                foreach (ControleEmissao controle in ControleExecucaoThread.ToList())
                {
                    if (!(controle.thrd.IsAlive))
                    {
                        plog.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Debug, "ControleExecucaoThread", controle.processo, controle.controle, informacoes1: "REMOVIDO");
                        ControleExecucaoThread.Remove(controle);
                    }
                }
            }
            catch (Exception ex)
            {
                plog.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error, "ControleExecucaoThread", excecao: ex, EventoWindowsLog: EventoWindowsLog, EventoWindowsFonte: EventoWindowsFonte);
            }
        }

        /// <summary>
        /// One tracked worker. processo names the kind of work, controle tells instances apart (a
        /// request id for SAC PDF workers), dtexecucao is the start time, and thrd is the running
        /// thread whose IsAlive drives pruning.
        /// </summary>
        private class ControleEmissao
        {
            public string processo { get; set; }
            public string controle { get; set; }
            public DateTime dtexecucao { get; set; }
            public Thread thrd { get; set; }
        }

        #endregion
    }
}
