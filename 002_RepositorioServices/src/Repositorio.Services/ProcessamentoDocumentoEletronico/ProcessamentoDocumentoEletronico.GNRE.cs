/*
 * Runs the background polling for GNRE lots and MDFe manifests, and prunes the worker threads
 * those loops start. Each loop pass opens its own Transacao and LogIncluir, reads pending records,
 * groups them by grupo, empresa and filial, and starts one worker thread per group unless that key
 * already has a tracked thread. The tracking lists ControleExecucaoThreadGNRE and
 * ControleExecucaoThreadMDFe are shared between the passes, and each Remove method trims them. The
 * loops keep going while bNonStop is set; when it clears, the last pruning joins every thread
 * still running.
 */
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
using Repositorio.Util;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Diagnostics;
using System.Linq;
using System.Net.Mail;
using System.Threading;
using Services.WS.GNRE;

namespace Repositorio.Services.ProcessamentoDocumentoEletronico
{
  public partial class ProcessamentoDocumentoEletronico
  {
    #region TrataDadosAuxiliares
    /// <summary>
    /// Finished threads are removed with a Debug entry. While the service is stopping (bNonStop
    /// false), a live thread is joined and then removed without logging. plog may be null, which is
    /// how the shutdown path calls the Remove methods; an exception is then swallowed unlogged.
    /// </summary>
    private void RemoveThreadListaDadosAuxiliares(LogIncluir plog)
    {
      try
      {
        // Iterates a copy of the list, because removing items from a list while enumerating it
        // directly would throw.
        foreach (ControleEmissao ControleEmissao in ControleExecucaoThreadDadosAuxiliares.ToList())
        {
          if (!ControleEmissao.thrd.IsAlive)
          {
            if (plog != null)
              plog.GravarLog(enuTipoLog.Debug, "ControleExecucaoThreadDadosAuxiliares", ControleEmissao.processo, ControleEmissao.controle, null, null, null, null, null, null, null, null, "REMOVIDO");

            ControleExecucaoThreadDadosAuxiliares.Remove(ControleEmissao);
          }
          else if (!bNonStop)
          {
            // Join blocks the caller until the worker ends, so shutdown waits for in-flight work
            // rather than abandoning it.
            ControleEmissao.thrd.Join();
            ControleExecucaoThreadDadosAuxiliares.Remove(ControleEmissao);
          }
        }
      }
      catch (Exception e)
      {
        if (plog != null)
          plog.GravarLog(enuTipoLog.Error, "ControleExecucaoThreadDadosAuxiliares", null, null, null, null, null, null, null, null, null, null, null, null, null, null, e, EventoWindowsLog, EventoWindowsFonte, null);
      }
    }

    #endregion

    #region TrataGNRE
    private void ExecutarProcedimentoGNRE()
    {
      string cGefu = "";
      try
      {
        while (this.bNonStop)
        {
          using (Transacao tr = new Transacao())
          {
            LogIncluir plog = new LogIncluir(enuCodigoServico.ZaldeTor, ProcessamentoDocumentoEletronico.EventoWindowsLog, ProcessamentoDocumentoEletronico.EventoWindowsFonte, tr.getContext());
            tr.SetProcedureLog(plog.GravaLog);
            // Pruning first lets a group whose previous thread has just ended get a new thread in
            // this same pass.
            RemoveThreadListaGNRE(plog);

            using (documentoeletronicoloteRepositorio repo = new documentoeletronicoloteRepositorio(tr.getContext()))
            {
              // With DiaAnteriorProcessarDocumento = 5, only lots included from now minus five
              // days onward are considered.
              DateTime dtInclusaoFiltro = DateTime.Now.AddDays(-this.ParametroSistema.DiaAnteriorProcessarDocumento);

              // Picks lots in situacao 1 or 2 of tipodocumento 167 with fewer than three
              // transmission attempts. A lot whose counter reaches 3 drops out of every later
              // pass.
              List<documentoeletronicolote> docEleLote = repo.Get(x => (x.situacao == 1 || x.situacao == 2) && x.tipodocumento == 167 && x.dtinc >= dtInclusaoFiltro && x.qtdtentativatransmissao < 3).OrderBy(x => x.filial).ThenBy(x => x.unidade).ToList();
              if (docEleLote.Count() > 0)
              {
                // GroupBy keeps the filial/unidade order of the source list inside each group.
                foreach (var item in docEleLote.GroupBy(x => new { x.grupo, x.empresa, x.filial }).Select(y => new { y.Key.grupo, y.Key.empresa, y.Key.filial, group = y }))
                {
                  // Key in the form grupo.empresa.filial; for example grupo 1, empresa 2, filial 3
                  // gives "1.2.3".
                  cGefu = $"{item.grupo}.{item.empresa}.{item.filial}";

                  // Allows at most one tracked thread per key. If the previous thread for a key is
                  // still running, that group is skipped now and its lots are read again on a
                  // later pass.
                  if (ControleExecucaoThreadGNRE.Where(x => x.controle == cGefu).FirstOrDefault() == null)
                  {
                    ControleEmissao ce = new ControleEmissao();
                    ce.processo = "GNRE";
                    ce.controle = cGefu;
                    ce.dtexecucao = DateTime.Now;
                    // The lambda captures this iteration's item, so each thread receives only its
                    // own group's lots.
                    ce.thrd = new Thread(() => ThreadGNRE(item.grupo, item.empresa, item.filial, item.group.ToList()));
                    ce.thrd.Start();
                    ControleExecucaoThreadGNRE.Add(ce);
                    plog.GravarLog(enuTipoLog.Debug, "ControleExecucaoThreadGNRE", ce.processo, ce.controle, null, null, null, null, null, null, null, null, "ADICIONADO");
                  }
                }
              }
            }
          }

          // With processarGNRE off, the loop does a single pass and exits, leaving the started
          // threads to finish on their own.
          if (!ParametroSistema.processarGNRE)
            break;

          // BuscaTempoPadrao turns the configured TempoPadraoGNRE into the pause between passes.
          if (this.bNonStop)
            Thread.Sleep(BuscaTempoPadrao(ParametroSistema.TempoPadraoGNRE));
        }

        // Reached only after a stop request; a null log makes every remaining worker be joined
        // silently.
        if (!this.bNonStop)
          RemoveThreadListaGNRE(null);
      }
      catch (Exception e)
      {
        // An exception here ends the polling loop entirely; it is written only to the Windows
        // event log.
        EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, e);
      }
    }

    /// <summary>
    /// Entry point of a GNRE worker thread. It needs its own transaction and log because the
    /// polling loop disposes its own before this thread finishes. Catching everything keeps an
    /// unhandled exception from ending the process.
    /// </summary>
    private void ThreadGNRE(int pGrupo, int pEmpresa, int pFilial, List<documentoeletronicolote> pDocEleLote)
    {
      try
      {
        using (Transacao tr = new Transacao())
        {
          LogIncluir plog = new LogIncluir(enuCodigoServico.ZaldeTor, ProcessamentoDocumentoEletronico.EventoWindowsLog, ProcessamentoDocumentoEletronico.EventoWindowsFonte, tr.getContext());
          tr.SetProcedureLog(plog.GravaLog);
          ProcessarGNRE(pGrupo, pEmpresa, pFilial, pDocEleLote, tr, plog);
        }
      }
      catch (Exception e)
      {
        EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, e);
      }
    }

    /// <summary>
    /// Reads the company configuration for grupo/empresa to get the web service access key. Without
    /// a configuration, it logs at Debug level and returns before any lot is touched. Their attempt
    /// counters then stay unchanged, so the same lots are offered again on each pass.
    /// </summary>
    public void ProcessarGNRE(int pGrupo, int pEmpresa, int pFilial, List<documentoeletronicolote> pDocEleLote, Transacao pTransacao, LogIncluir plog)
    {
      try
      {
        using (documentoeletronicoloteRepositorio repo = new documentoeletronicoloteRepositorio(pTransacao.getContext()))
        {
          empresa_configuracao emprconfig = null;

          using (var empresa_configuracaoRep = new Repositorio.DAL.Repositorios.empresa_configuracaoRepositorio(pTransacao.getContext()))
          {
            emprconfig = empresa_configuracaoRep.Find(pGrupo, pEmpresa);
          }

          if (emprconfig == null)
          {
            string msg = $"Grupo: {pGrupo}, Empresa: {pEmpresa} não possui configuração definida.";
            plog.GravarLog(enuTipoLog.Debug, $"{this.ToString()}.ProcessarGNRE", msg, null, null, pGrupo, pEmpresa, pFilial, null, null, null, null, null, null);
            return;
          }

          // Only lots in situacao 1 or 2 are sent to ProcessarLote, each with the company's access
          // key.
          foreach (documentoeletronicolote docele in pDocEleLote)
          {
            if (docele.situacao == 1)
              ProcessarLote(docele, emprconfig.chaveacessowebservicedocumentoeletronico, pTransacao, plog);

            if (docele.situacao == 2)
              ProcessarLote(docele, emprconfig.chaveacessowebservicedocumentoeletronico, pTransacao, plog);
          }
        }
      }
      #region Catch Aplicacao
      catch (Exception e)
      {
        plog.GravarLog(enuTipoLog.Error, $"{this.ToString()}.ProcessarGNRE", e, true, ProcessamentoDocumentoEletronico.EventoWindowsLog, ProcessamentoDocumentoEletronico.EventoWindowsFonte);
      }
      #endregion
    }

    /// <summary>
    /// Sends one lot to the GNRE web service using grupo, empresa, uf and numerolote. If the
    /// service returns a failure, a Warning is logged with the session id and message; if the call
    /// throws, an Error is logged with the exception message.
    /// </summary>
    private void ProcessarLote(documentoeletronicolote docele, string chaceAcessoWs, Transacao pTransacao, LogIncluir plog)
    {
      Gnre ws = new Gnre();

      try
      {
        // The service path is appended directly to cUrlWebService, so the base value must end with
        // a separator.
        ws.Url = cUrlWebService + "DrateVio/EDIWS/Gnre.asmx";

        RetornoWSDrateVio objretorno = ws.ProcessarLoteGNRE(chaceAcessoWs, docele.grupo, docele.empresa, docele.uf, docele.numerolote);
        if (!objretorno.sucesso)
        {
          string msg = $"Falha ao processar emissão de GNRE para o lote: {docele.numerolote} do Grupo: {docele.grupo}, Empresa: {docele.empresa} e UF: {docele.uf}. Sessão: {objretorno.idsessao}, Mensagem: {objretorno.mensagem}.";
          plog.GravarLog(enuTipoLog.Warning, $"{this.ToString()}.ProcessarLote", msg, null, docele.tipodocumento, docele.grupo, docele.empresa, null, null, null, null, docele.numerolote, docele.uf, null);
        }
      }
      catch (Exception e)
      {
        plog.GravarLog(enuTipoLog.Error, $"{this.ToString()}.ProcessarLote", e.Message, null, docele.tipodocumento, docele.grupo, docele.empresa, null, null, null, null, docele.numerolote, docele.uf, null);
      }
      finally
      {
        // Runs in finally, so the attempt is recorded whether the call succeeded, returned a
        // failure or threw; that counter feeds the "< 3" filter in ExecutarProcedimentoGNRE.
        ws.Dispose();
        Transmitir tr = new Transmitir(ParametroSistema, cUrlWebService, cUrlWebServiceSolreZo);
        tr.RegistraQtdDeTentativas(pTransacao, plog, docele, null);
      }
    }

    /// <summary>
    /// Same pruning rules as RemoveThreadListaDadosAuxiliares, applied to the GNRE thread list.
    /// </summary>
    private void RemoveThreadListaGNRE(LogIncluir plog)
    {
      try
      {
        foreach (ControleEmissao ControleEmissao in ControleExecucaoThreadGNRE.ToList())
        {
          if (!ControleEmissao.thrd.IsAlive)
          {
            if (plog != null)
              plog.GravarLog(enuTipoLog.Debug, "ControleExecucaoThreadGNRE", ControleEmissao.processo, ControleEmissao.controle, null, null, null, null, null, null, null, null, "REMOVIDO");

            ControleExecucaoThreadGNRE.Remove(ControleEmissao);
          }
          else if (!bNonStop)
          {
            ControleEmissao.thrd.Join();
            ControleExecucaoThreadGNRE.Remove(ControleEmissao);
          }
        }
      }
      catch (Exception e)
      {
        if (plog != null)
          plog.GravarLog(enuTipoLog.Error, "ControleExecucaoThreadGNRE", null, null, null, null, null, null, null, null, null, null, null, null, null, null, e, EventoWindowsLog, EventoWindowsFonte, null);
      }
    }

    #endregion

    #region TrataMDFe
    /// <summary>
    /// Follows the GNRE loop. Differences: manifests come from BuscarMDFePorTipoInclusao, and
    /// worker threads receive only the group key. The pause uses TempoPadraoProcessamento together
    /// with TipoIntervaloProcessamento.
    /// </summary>
    private void ExecutarProcedimentoMDFe()
    {
      string cGefu = "";
      try
      {
        while (this.bNonStop)
        {
          using (Transacao tr = new Transacao())
          {
            LogIncluir plog = new LogIncluir(enuCodigoServico.ZaldeTor, ProcessamentoDocumentoEletronico.EventoWindowsLog, ProcessamentoDocumentoEletronico.EventoWindowsFonte, tr.getContext());
            tr.SetProcedureLog(plog.GravaLog);
            RemoveThreadListaMDFe(plog);

            using (manifestoeletronicoRepositorio docele = new manifestoeletronicoRepositorio(tr.getContext()))
            {
              DateTime dtInclusaoFiltro = DateTime.Now.AddDays(-this.ParametroSistema.DiaAnteriorProcessarDocumento);

              List<manifestoeletronico> Manifestos;
              // When processarSomenteTipoInclusaoEspecifica is set, the configured
              // TipoInclusaoMDFe is passed as the filter; otherwise null is passed.
              if (ParametroSistema.processarSomenteTipoInclusaoEspecifica)
                Manifestos = docele.BuscarMDFePorTipoInclusao(ParametroSistema.TipoInclusaoMDFe, dtInclusaoFiltro);
              else
                Manifestos = docele.BuscarMDFePorTipoInclusao(null, dtInclusaoFiltro);

              if (Manifestos.Count() > 0)
              {
                foreach (var item in Manifestos.GroupBy(x => new { x.grupo, x.empresa, x.filial }).Select(y => new { grupo = y.Key.grupo, empresa = y.Key.empresa, filial = y.Key.filial, group = y }))
                {
                  cGefu = $"{item.grupo}.{item.empresa}.{item.filial}";
                  if (ControleExecucaoThreadMDFe.Where(x => x.controle == cGefu).FirstOrDefault() == null)
                  {
                    ControleEmissao ce = new ControleEmissao();
                    ce.processo = "MDFE";
                    ce.controle = cGefu;
                    ce.dtexecucao = DateTime.Now;
                    // The manifests read here only decide which keys get a thread; they are not
                    // handed to ThreadMDFe.
                    ce.thrd = new Thread(() => ThreadMDFe(item.grupo, item.empresa, item.filial));
                    ce.thrd.Start();
                    ControleExecucaoThreadMDFe.Add(ce);
                    plog.GravarLog(enuTipoLog.Debug, "ControleExecucaoThreadMDFe", ce.processo, ce.controle, null, null, null, null, null, null, null, null, "ADICIONADO");
                  }
                }
              }
            }
          }

          // With processarMDFe off, the loop does a single pass and exits.
          if (!ParametroSistema.processarMDFe)
            break;

          if (this.bNonStop)
            Thread.Sleep(BuscaTempoPadrao(ParametroSistema.TempoPadraoProcessamento, ParametroSistema.TipoIntervaloProcessamento));
        }

        if (!this.bNonStop)
          RemoveThreadListaMDFe(null);
      }
      catch (Exception e)
      {
        EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, e);
      }
    }

    /// <summary>
    /// Entry point of an MDFe worker thread, built like ThreadGNRE. It opens its own transaction
    /// and log and catches every exception so the thread ends quietly.
    /// </summary>
    public void ThreadMDFe(int pGrupo, int pEmpresa, int pFilial)
    {
      try
      {
        using (Transacao tr = new Transacao())
        {
          LogIncluir plog = new LogIncluir(enuCodigoServico.ZaldeTor, ProcessamentoDocumentoEletronico.EventoWindowsLog, ProcessamentoDocumentoEletronico.EventoWindowsFonte, tr.getContext());
          tr.SetProcedureLog(plog.GravaLog);
          ProcessarMDFe(pGrupo, pEmpresa, pFilial, tr, plog);
        }
      }
      catch (Exception e)
      {
        EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, e);
      }
    }

    #endregion
  }
}
