/*
 * Pulls electronic fiscal documents addressed to a company's branches into the database, using
 * long-running worker threads. ExecutarProcedimento runs each time it is called. It loads or
 * reloads the shared ParametroSistema, prunes finished threads from ControleExecucaoThread and
 * starts at most one thread per process key for NFe, CTe and NFSe work. The NFe and CTe threads
 * walk active companies and branches and page through the SEFAZ distribution web service by NSU.
 * They gunzip each docZip into a temporary file, store documents, distribution rows and
 * cancellation data, and save the last NSU after each page. The NFSe threads get queue ids from a
 * database function, or a list of queued rows, and send them to the EDIWS web service.
 */
using Repositorio.Services.Maintenance;
using Repositorio.DAL.Contexto;
using static Repositorio.Services.Maintenance.Enums;
using Repositorio.DAL.Repositorios.Base;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using Repositorio.Entidades.ElteDor4.NFe.xml.v101;
using CTeXml = Repositorio.Entidades.ElteDor4.CTe.xml.v100;
using Repositorios = Repositorio.DAL.Repositorios;
using System.Diagnostics;
using DrateVio.Helpers;

namespace Repositorio.Services.ElteDor4
{
    /// <summary>
    /// Holds mutable state shared by the calling thread and the worker threads it starts:
    /// ParametroSistema and the per-CNPJ pause maps. Within this class, ControleExecucaoThread is
    /// touched only by ExecutarProcedimento and RemoveThreadLista. The CTe pause map is written
    /// only on the CTe path and the two NFe maps only on the NFe path. All of them are plain
    /// collections with no locking around them.
    /// </summary>
    public class DownloadDFe
    {
        /// <summary>
        /// Event log name and source passed to every LogIncluir and to EventoWindows.GravarEvento.
        /// The same pair is also attached as extra information to every error logged through plog,
        /// together with EventoWindowsFonte below.
        /// </summary>
        private static string EventoWindowsLog = "ElteDor4Service";
        private static string EventoWindowsFonte = "ServicoDownLoadXML";

        /// <summary>
        /// Time ParametroSistema was last created or reloaded. ExecutarProcedimento compares it
        /// with TempoPadraoParametrosRecarregar minutes to decide when to call CarregarParametros
        /// again.
        /// </summary>
        private DateTime dtHoraCarregamentoParametro;
        /// <summary>
        /// Public, so a caller may assign it; when it is still null on the first
        /// ExecutarProcedimento call, it is created there. Worker threads read its flags and
        /// intervals on every pass, so a reload on the calling thread changes their behaviour. For
        /// example, clearing HabilitarNFeDistribuicaoDFe makes ThreadDFeNFe leave its loop after
        /// the sweep it is running.
        /// </summary>
        public Repositorio.Services.Maintenance.ElteDor4Service ParametroSistema;

        /// <summary>
        /// Maps a CNPJ to the time of its last CTe response with cStat 656. ExecutarProcedimentoCTe
        /// skips that CNPJ until one hour has passed, then removes the entry and queries again.
        /// </summary>
        private Dictionary<string, DateTime> cteUsoIndevidoPorCNPJ = new Dictionary<string, DateTime>();
        /// <summary>
        /// Registry of started worker threads, one entry per processo/controle pair.
        /// ExecutarProcedimento starts a thread only when no entry with its pair exists.
        /// RemoveThreadLista drops entries whose thread has ended, so the next call can start a
        /// replacement.
        /// </summary>
        private List<ControleEmissao> ControleExecucaoThread = new List<ControleEmissao>();
        /// <summary>
        /// Maps a CNPJ to the time of its last NFe response with cStat 656. ExecutarProcedimentoNFe
        /// skips the branch until 1 hour 10 minutes have passed.
        /// </summary>
        private Dictionary<string, DateTime> nfeUsoIndevidoPorCNPJ = new Dictionary<string, DateTime>();
        /// <summary>
        /// Maps a CNPJ to the time of its last NFe response with cStat 137. It uses the same 1 hour
        /// 10 minute pause as nfeUsoIndevidoPorCNPJ and is checked after it.
        /// </summary>
        private Dictionary<string, DateTime> nfeSemDocumentoPorCNPJ = new Dictionary<string, DateTime>();

        /// <summary>
        /// Body of the NFSE/NFSE worker thread. Each pass opens its own Transacao and LogIncluir,
        /// so no database context is shared with the calling thread or other workers, and runs one
        /// full ExecutarProcedimentoNFSe sweep. The enable flag is read only after the sweep, so at
        /// least one sweep always runs. ExecutarProcedimentoNFSe catches its own errors. Anything
        /// that still escapes ends the loop and goes to the Windows event log, and
        /// RemoveThreadLista later prunes the dead thread so a later ExecutarProcedimento can start
        /// a new one.
        /// </summary>
        private void ThreadDFeNFSe()
        {
            try
            {
                while (true)
                {
                    // The Transacao is disposed before the flag check and the sleep, so no
                    // database context stays open while the thread waits.
                    using (Transacao transacao = new Transacao())
                    {
                        Repositorio.Services.Maintenance.LogIncluir plog = new LogIncluir(enuCodigoServico.ElteDor4Service, EventoWindowsLog, EventoWindowsFonte, transacao.getContext(), false, false, false, false, false);
                        // Routes the transaction's procedure log messages to plog.GravaLog. It is
                        // set before the work starts so messages raised during the sweep reach the
                        // same log.
                        transacao.SetProcedureLog(new Action<string>(plog.GravaLog));

                        ExecutarProcedimentoNFSe(transacao, plog);
                    }

                    if (!ParametroSistema.HabilitarImportacaoXMLNFSeMigrate)
                        break;

                    // BuscaTempoPadrao turns the configured minutes into a TimeSpan. A setting of
                    // 5 waits five minutes between sweeps, and a conversion failure yields a zero
                    // wait.
                    System.Threading.Thread.Sleep(BuscaTempoPadrao(ParametroSistema.TempoPadraoProcessamentoNFSeMigrate));
                }
            }
            catch (Exception ex)
            {
                Repositorio.Util.EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, ex);
            }
        }

        /// <summary>
        /// Body of the one-shot NFSE/NFSEAGUARDANDOPROCESSAMENTO thread. Unlike the other workers
        /// it has no loop: it processes the list snapshot taken by ExecutarProcedimento once, in a
        /// fresh Transacao, and then ends. After that, RemoveThreadLista prunes it and a later call
        /// can queue a new snapshot.
        /// </summary>
        private void ThreadDFeNFSeAguardandoProcessamento(List<Entidades.Repositorios.filaimportacaoxmlnfsemigrate> pLstFilaImpXMLNFSe)
        {
            try
            {
                using (Transacao transacao = new Transacao())
                {
                    Repositorio.Services.Maintenance.LogIncluir plog = new LogIncluir(enuCodigoServico.ElteDor4Service, EventoWindowsLog, EventoWindowsFonte, transacao.getContext(), false, false, false, false, false);
                    transacao.SetProcedureLog(new Action<string>(plog.GravaLog));

                    ExecutarProcedimentoNFSeAguardandoProcessamento(pLstFilaImpXMLNFSe, transacao, plog);
                }
            }
            catch (Exception ex)
            {
                Repositorio.Util.EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, ex);
            }
        }

        /// <summary>
        /// One sweep of the NFSe migrate import. It builds the EDIWS endpoint from EDIWS_RaizUrl
        /// and fixes one query window for the whole sweep. For each active company, ordered by
        /// grupo then codigo, it takes each filial_parametro with a chavecomunicacaonfse whose
        /// filial exists and is active, and calls ProcessarConsultarNFSeMigrate. Branch errors are
        /// logged inside that method, so one failing branch does not stop the others. Only errors
        /// in the outer queries end the sweep early.
        /// </summary>
        public void ExecutarProcedimentoNFSe(Transacao pTransacao, LogIncluir plog)
        {
            try
            {
                // Without a root URL there is nothing to call, so the sweep ends with a warning.
                // This check also keeps the Substring below from getting a negative start index on
                // an empty string.
                if (string.IsNullOrEmpty(this.ParametroSistema.EDIWS_RaizUrl))
                {
                    string mensagemLog = "Processo Abortado! URL do EDIWS não definida.";
                    plog.GravarLog(enuTipoLog.Warning, this.ToString() + ".ExecutarProcedimentoNFSe", mensagemLog, codigoServico: 10);
                    return;
                }

                string ediws_RaizUrl = this.ParametroSistema.EDIWS_RaizUrl;
                // Appends a slash only when the root lacks one. Roots with and without a trailing
                // '/' both end up with exactly one slash before DrateVio/EDIWS/NFSe.asmx.
                if (ediws_RaizUrl.Substring(ediws_RaizUrl.Length - 1, 1) != "/")
                {
                    ediws_RaizUrl += "/";
                }

                ediws_RaizUrl += "DrateVio/EDIWS/NFSe.asmx";

                // The query window ends 20 minutes before now and spans the 120 minutes before
                // that. With now at 14:00 the window runs from 11:40 to 13:40. The same two bounds
                // are passed for every branch in this sweep.
                DateTime dataLimiteGeracaoNSU = DateTime.Now.AddMinutes(-20);
                DateTime dataInicialPesquisa = dataLimiteGeracaoNSU.AddMinutes(-120);

                // The company list is materialized with ToList before the loop, so the branch
                // queries below run against an already loaded list on the same context.
                using (Repositorios.empresaRepositorio empresaRep = new Repositorios.empresaRepositorio(pTransacao.getContext()))
                {
                    foreach (Entidades.Repositorios.empresa empresa in empresaRep.Get(x => x.ativoinativo == Entidades.Repositorios.empresa.enumAtivoInativo.Ativo).OrderBy(x => x.grupo).ThenBy(x => x.codigo).ToList())
                    {
                        using (Repositorios.filial_parametroRepositorio filial_parametroRep = new Repositorios.filial_parametroRepositorio(pTransacao.getContext()))
                        {
                            // Only parameter rows with a non-empty chavecomunicacaonfse are
                            // considered. Each is then checked against its filial row before any
                            // call is made.
                            List<Repositorio.Entidades.Repositorios.filial_parametro> lstFilialPar = filial_parametroRep.Get(x => x.grupo == empresa.grupo && x.empresa == empresa.codigo && !string.IsNullOrEmpty(x.chavecomunicacaonfse)).ToList();
                            foreach (Repositorio.Entidades.Repositorios.filial_parametro FilialPar in lstFilialPar)
                            {
                                using (Repositorio.DAL.Repositorios.filialRepositorio FilialRep = new Repositorios.filialRepositorio(pTransacao.getContext()))
                                {
                                    Repositorio.Entidades.Repositorios.filial Filial = FilialRep.Find(FilialPar.grupo, FilialPar.empresa, FilialPar.filial);
                                    // A parameter row whose filial is missing or inactive is
                                    // skipped. The continue leaves the using block first, so
                                    // FilialRep is disposed before the next row.
                                    if (Filial == null || Filial.ativoinativo == Repositorio.Entidades.Repositorios.filial.enumAtivoInativo.Inativo)
                                        continue;
                                }

                                ProcessarConsultarNFSeMigrate(ediws_RaizUrl, dataInicialPesquisa, dataLimiteGeracaoNSU, FilialPar, pTransacao, plog);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ExecutarProcedimentoNFSe", exception: ex, informacaoAdicional: EventoWindowsLog, parametroInformacaoAdicional: EventoWindowsFonte);
            }
        }

        /// <summary>
        /// Sends each queued filaimportacaoxmlnfsemigrate id to EDIWS
        /// ImportarXMLNFSeTerceiroMigrate. Each item has its own try, so a failing call is logged
        /// with that item's grupo/empresa/filial and the loop goes on. An empty list makes no
        /// calls. The list is the snapshot passed in, so rows queued after it was read wait for a
        /// later snapshot from ExecutarProcedimento.
        /// </summary>
        public void ExecutarProcedimentoNFSeAguardandoProcessamento(List<Entidades.Repositorios.filaimportacaoxmlnfsemigrate> pLstFilaImpXMLNFSe, Transacao pTransacao, LogIncluir plog)
        {
            try
            {
                // Uses the same endpoint rule as ExecutarProcedimentoNFSe but has no empty check.
                // A null or empty EDIWS_RaizUrl raises here, is logged by the outer catch, and no
                // item is sent.
                string ediws_RaizUrl = this.ParametroSistema.EDIWS_RaizUrl;
                if (ediws_RaizUrl.Substring(ediws_RaizUrl.Length - 1, 1) != "/")
                {
                    ediws_RaizUrl += "/";
                }

                ediws_RaizUrl += "DrateVio/EDIWS/NFSe.asmx";

                foreach (Entidades.Repositorios.filaimportacaoxmlnfsemigrate FilaMig in pLstFilaImpXMLNFSe)
                {
                    try
                    {
                        // A new service proxy is created for each item with its URL set before the
                        // call, and is disposed at the end of its using block.
                        using (global::Services.WS.NFSe.NFSe ediws_NFSe = new global::Services.WS.NFSe.NFSe())
                        {
                            ediws_NFSe.Url = ediws_RaizUrl;

                            global::Services.WS.NFSe.RetornoNFSe retornoEdiws = ediws_NFSe.ImportarXMLNFSeTerceiroMigrate(FilaMig.id);

                            // A SituacaoProcessamento of Item2 is logged as a Warning and any
                            // other value as Debug. Both messages carry the service method name,
                            // the queue id and the service's Mensagem text. The outcome does not
                            // change control flow; the loop always moves to the next item.
                            if (retornoEdiws.SituacaoProcessamento == global::Services.WS.NFSe.SituacaoProcessamento.Item2)
                            {
                                string mensagemLog = string.Format("Retorno do EDIWS método \"{0}\" paramêtros({1}): ", "ImportarXMLNFSeTerceiroMigrate", FilaMig.id) + retornoEdiws.Mensagem;
                                plog.GravarLog(enuTipoLog.Warning, this.ToString() + ".ExecutarProcedimentoNFSeAguardandoProcessamento", mensagemLog, codigoServico: 10, grupo: FilaMig.grupo, empresa: FilaMig.empresa, filial: FilaMig.filial);
                            }
                            else
                            {
                                string mensagemLog = string.Format("Retorno do EDIWS método \"{0}\" paramêtros({1}): ", "ImportarXMLNFSeTerceiroMigrate", FilaMig.id) + retornoEdiws.Mensagem;
                                plog.GravarLog(enuTipoLog.Debug, this.ToString() + ".ExecutarProcedimentoNFSeAguardandoProcessamento", mensagemLog, codigoServico: 10, grupo: FilaMig.grupo, empresa: FilaMig.empresa, filial: FilaMig.filial);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ExecutarProcedimentoNFSeAguardandoProcessamento", exception: ex, informacaoAdicional: EventoWindowsLog, parametroInformacaoAdicional: EventoWindowsFonte, codigoServico: 10, grupo: FilaMig.grupo, empresa: FilaMig.empresa, filial: FilaMig.filial);
                    }
                }
            }
            catch (Exception ex)
            {
                plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ExecutarProcedimentoNFSeAguardandoProcessamento", exception: ex, informacaoAdicional: EventoWindowsLog, parametroInformacaoAdicional: EventoWindowsFonte, codigoServico: 10);
            }
        }

        /// <summary>
        /// Handles one branch. It asks the database function
        /// fnc_filaimportacaoxmlnfsemigrate_processar for a queue id covering pDataInicial to
        /// pDataFinal and, if one comes back, asks EDIWS to import it. The function's erro flag or
        /// a missing id ends the branch with a warning and no web call. Every outcome and any
        /// exception is logged with the branch's grupo/empresa/filial, and nothing is thrown back
        /// to ExecutarProcedimentoNFSe.
        /// </summary>
        private void ProcessarConsultarNFSeMigrate(string pUrlWebService, DateTime pDataInicial, DateTime pDataFinal, Entidades.Repositorios.filial_parametro pFilialPar, Transacao pTransacao, LogIncluir plog)
        {
            Entidades.Funcoes.fnc_filaimportacaoxmlnfsemigrate_processar returnPesquisarIdLote;
            try
            {
                // The constant arguments are passed as they stand. The branch keys and the two
                // window bounds are the only values that change from call to call.
                returnPesquisarIdLote = new Repositorio.DAL.Funcoes.fnc_filaimportacaoxmlnfsemigrate_processarFuncao(pTransacao.getContext()).Executar(1, pFilialPar.grupo, pFilialPar.empresa, pFilialPar.filial, 1, pDataInicial, pDataFinal, 2);
                if (returnPesquisarIdLote.erro)
                {
                    string mensagemLog = string.Format("Processo Abortado! Ocorreu um erro gerar a consulta: {0}.", returnPesquisarIdLote.mensagem);
                    plog.GravarLog(enuTipoLog.Warning, this.ToString() + ".ProcessarConsultarNFSeMigrate", mensagemLog: mensagemLog, codigoServico: 10, grupo: pFilialPar.grupo, empresa: pFilialPar.empresa, filial: pFilialPar.filial);
                    return;
                }

                if (!returnPesquisarIdLote.id.HasValue)
                {
                    string mensagemLog = "Processo Abortado! Não foi possível identificar o id da fila de importação.";
                    plog.GravarLog(enuTipoLog.Warning, this.ToString() + ".ProcessarConsultarNFSeMigrate", mensagemLog: mensagemLog, codigoServico: 10, grupo: pFilialPar.grupo, empresa: pFilialPar.empresa, filial: pFilialPar.filial);
                    return;
                }

                using (global::Services.WS.NFSe.NFSe ediws_NFSe = new global::Services.WS.NFSe.NFSe())
                {
                    ediws_NFSe.Url = pUrlWebService;
                    // Only the id returned by the database function is sent. The response gets the
                    // same Item2 Warning/Debug split as in
                    // ExecutarProcedimentoNFSeAguardandoProcessamento.
                    global::Services.WS.NFSe.RetornoNFSe retornoEdiws = ediws_NFSe.ImportarXMLNFSeTerceiroMigrate(returnPesquisarIdLote.id.Value);

                    if (retornoEdiws.SituacaoProcessamento == global::Services.WS.NFSe.SituacaoProcessamento.Item2)
                    {
                        string mensagemLog = string.Format("Retorno do EDIWS método \"{0}\" paramêtros({1}): ", "ImportarXMLNFSeTerceiroMigrate", returnPesquisarIdLote.id.Value) + retornoEdiws.Mensagem;
                        plog.GravarLog(enuTipoLog.Warning, this.ToString() + ".ProcessarConsultarNFSeMigrate", mensagemLog, codigoServico: 10, grupo: pFilialPar.grupo, empresa: pFilialPar.empresa, filial: pFilialPar.filial);
                    }
                    else
                    {
                        string mensagemLog = string.Format("Retorno do EDIWS método \"{0}\" paramêtros({1}): ", "ImportarXMLNFSeTerceiroMigrate", returnPesquisarIdLote.id.Value) + retornoEdiws.Mensagem;
                        plog.GravarLog(enuTipoLog.Debug, this.ToString() + ".ProcessarConsultarNFSeMigrate", mensagemLog, codigoServico: 10, grupo: pFilialPar.grupo, empresa: pFilialPar.empresa, filial: pFilialPar.filial);
                    }
                }
            }
            catch (Exception ex)
            {
                plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarConsultarNFSeMigrate", codigoServico: 10, grupo: pFilialPar.grupo, empresa: pFilialPar.empresa, filial: pFilialPar.filial, exception: ex, informacaoAdicional: EventoWindowsLog, parametroInformacaoAdicional: EventoWindowsFonte);
            }
        }

        /// <summary>
        /// Body of the DFeCTe worker, with the same loop shape as ThreadDFeNFSe. Each pass runs
        /// ExecutarProcedimentoCTe in a fresh Transacao. The loop stops once
        /// HabilitarCTeDistribuicaoDFe is false after a pass, and sleeps TempoPadraoProcessamento
        /// minutes between passes. cteUsoIndevidoPorCNPJ lives on this instance, so its pauses
        /// carry over between passes of this thread.
        /// </summary>
        private void ThreadDFeCTe()
        {
            try
            {
                while (true)
                {
                    using (Transacao transacao = new Transacao())
                    {
                        Repositorio.Services.Maintenance.LogIncluir plog = new LogIncluir(enuCodigoServico.ElteDor4Service, EventoWindowsLog, EventoWindowsFonte, transacao.getContext(), false, false, false, false, false);
                        transacao.SetProcedureLog(new Action<string>(plog.GravaLog));

                        ExecutarProcedimentoCTe(transacao, plog);
                    }

                    if (!ParametroSistema.HabilitarCTeDistribuicaoDFe)
                        break;

                    System.Threading.Thread.Sleep(BuscaTempoPadrao(ParametroSistema.TempoPadraoProcessamento));
                }
            }
            catch (Exception ex)
            {
                Repositorio.Util.EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, ex);
            }
        }

        /// <summary>
        /// One CTe sweep over active companies, ordered by grupo then codigo. A company is
        /// processed only if its empresa_configuracao has importacaoxmlsefaz other than Nao and a
        /// certificate serial. Its active Brazilian branches with a CNPJ, ordered by codigo, each
        /// get one ExecuteConsultaSefazCTe call with the company's certificate serial. A branch is
        /// skipped when it is paused or has no filial_configuracao. Errors within a branch are
        /// logged in ExecuteConsultaSefazCTe and the sweep moves on.
        /// </summary>
        public void ExecutarProcedimentoCTe(Transacao pTransacao, LogIncluir plog)
        {
            try
            {
                using (Repositorios.empresaRepositorio empresaRep = new Repositorios.empresaRepositorio(pTransacao.getContext()))
                {
                    foreach (Entidades.Repositorios.empresa empresa in empresaRep.Get(x => x.ativoinativo == Entidades.Repositorios.empresa.enumAtivoInativo.Ativo).OrderBy(x => x.grupo).ThenBy(x => x.codigo).ToList())
                    {
                        // A company with no configuration row is logged at Debug level in the else
                        // branch below and skipped. A configuration whose importacaoxmlsefaz is
                        // Nao is skipped without any log.
                        Entidades.Repositorios.empresa_configuracao empresa_configuracao = new Repositorios.empresa_configuracaoRepositorio(pTransacao.getContext()).Find(empresa.grupo, empresa.codigo);
                        if (empresa_configuracao != null)
                        {
                            if (empresa_configuracao.importacaoxmlsefaz != Entidades.Repositorios.empresa_configuracao.enumimportacaoxmlsefaz.Nao)
                            {
                                // ExecuteConsultaSefazCTe looks the client certificate up by this
                                // serial. Without a serial, every branch of the company is skipped
                                // and only one Debug line is written for the company.
                                if (string.IsNullOrEmpty(empresa_configuracao.numeroserialcertificadodigital))
                                {
                                    string mensagemLog = string.Format("Grupo: {0}, Empresa: {1} não possui certificado digital preenchido.", empresa_configuracao.grupo, empresa_configuracao.empresa);
                                    plog.GravarLog(enuTipoLog.Debug, this.ToString() + ".ExecutarProcedimentoCTe", mensagemLog, codigoServico: 6, grupo:empresa_configuracao.grupo, empresa: empresa_configuracao.empresa);                                    
                                    continue;
                                }

                                //Pega uma sugestão da consulta por NSU na filial_configuracao 
                                using (Repositorios.filialRepositorio filialRep = new Repositorios.filialRepositorio(pTransacao.getContext()))
                                {
                                    // Branch filter: active, pais equal to 'BRA' and a non-empty
                                    // cnpj. The CNPJ is both the identifier sent in the request
                                    // and the key of the pause map.
                                    List<Entidades.Repositorios.filial> lstFiliais = filialRep.Get(x => x.grupo == empresa.grupo && x.empresa == empresa.codigo && x.ativoinativo == Entidades.Repositorios.filial.enumAtivoInativo.Ativo && x.pais == "BRA" && !string.IsNullOrEmpty(x.cnpj)).OrderBy(x=>x.codigo).ToList();
                                    foreach (Entidades.Repositorios.filial RowFilial in lstFiliais)
                                    {
                                        // Pause check after an earlier 656 answer. If the recorded
                                        // time is at least one hour old, the entry is removed and
                                        // the branch is queried; otherwise the branch is skipped
                                        // silently. Example: recorded 09:15, a sweep at 10:00
                                        // skips it, and a sweep at 10:15 or later queries again.
                                        // The map is keyed by CNPJ, so branches that share a CNPJ
                                        // share the pause.
                                        if (cteUsoIndevidoPorCNPJ.ContainsKey(RowFilial.cnpj))
                                        {
                                            if (DateTime.Now.Subtract(cteUsoIndevidoPorCNPJ[RowFilial.cnpj]) >= new TimeSpan(1, 0, 0))
                                                cteUsoIndevidoPorCNPJ.Remove(RowFilial.cnpj);
                                            else
                                            {
                                                continue;
                                            }
                                        }

                                        // The branch configuration carries ultimonsucte, the point
                                        // to resume from. ExecuteConsultaSefazCTe updates both
                                        // this instance and the stored row as it pages.
                                        Entidades.Repositorios.filial_configuracao filial_configuracao = new Repositorios.filial_configuracaoRepositorio(pTransacao.getContext()).Find(RowFilial.grupo, RowFilial.empresa, RowFilial.codigo);
                                        if (filial_configuracao != null)
                                        {
                                            ExecuteConsultaSefazCTe(empresa_configuracao.numeroserialcertificadodigital, RowFilial, filial_configuracao, pTransacao, plog);
                                        }
                                        else
                                        {
                                            string mensagemLog = string.Format("Grupo: {0}, Empresa: {1}, Filial: {2} não possui configurações definidas.", RowFilial.grupo, RowFilial.empresa, RowFilial.codigo);
                                            plog.GravarLog(enuTipoLog.Debug, this.ToString() + ".ExecutarProcedimentoCTe", mensagemLog, codigoServico: 6, grupo: RowFilial.grupo, empresa: RowFilial.empresa, filial: RowFilial.codigo);
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            string mensagemLog = string.Format("Grupo: {0}, Empresa: {1} não possui configurações definidas.", empresa.grupo, empresa.codigo);
                            plog.GravarLog(enuTipoLog.Debug, this.ToString() + ".ExecutarProcedimentoCTe", mensagemLog, codigoServico: 6, grupo: empresa.grupo, empresa: empresa.codigo);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ExecutarProcedimentoCTe", exception: ex, informacaoAdicional: EventoWindowsLog, parametroInformacaoAdicional: EventoWindowsFonte);
            }
        }

        /// <summary>
        /// Result of importing one CTe docZip. erro drives the pararExecucaoErroImportarXML stop in
        /// ExecuteConsultaSefazCTe. importado with evento false marks a newly stored document,
        /// which is counted and listed by chaveacesso. importado with evento true marks an applied
        /// cancellation, which is not counted.
        /// </summary>
        private class RetornoImportarArquivoCTe
        {
            public bool erro { get; set; }
            public bool importado { get; set; }
            public bool evento { get; set; }
            public string chaveacesso { get; set; }
        }

        /// <summary>
        /// Entry in ControleExecucaoThread. processo and controle together form the key
        /// ExecutarProcedimento searches for: 'DFeNFe', 'DFeCTe', 'NFSE'/'NFSE' and
        /// 'NFSE'/'NFSEAGUARDANDOPROCESSAMENTO'. RemoveThreadLista checks thrd with IsAlive, and
        /// dtexecucao holds the time the thread was started.
        /// </summary>
        private class ControleEmissao
        {
            public string processo { get; set; }
            public string controle { get; set; }
            public DateTime dtexecucao { get; set; }
            public System.Threading.Thread thrd { get; set; }
        }

        /// <summary>
        /// Pages through the CTe distribution service for one branch, starting after its stored
        /// ultimonsucte. Each page builds a distDFeInt request, sends it with the company
        /// certificate and may store the raw exchange. It then acts on cStat: 656 records a pause
        /// and stops; 138 imports every docZip and saves the new ultNSU; anything else is logged
        /// and stops. Returns false only when the certificate is not found or an import error meets
        /// pararExecucaoErroImportarXML. Exceptions are logged and the method still returns true.
        /// </summary>
        private bool ExecuteConsultaSefazCTe(string pNumeroSerialCertificadoDigital, Entidades.Repositorios.filial pFilial, Entidades.Repositorios.filial_configuracao pFilial_configuracao, Transacao pTransacao, LogIncluir plog)
        {
            // The URL is chosen from ambienteEmissao before the try. Exactly 'producao' selects
            // the production URL; any other value, including null, selects homologation.
            Services.WS.Sefaz.CTeDistribuicaoDFe.CTeDistribuicaoDFe wsCTeDistribuicao = new Services.WS.Sefaz.CTeDistribuicaoDFe.CTeDistribuicaoDFe();
            if (ParametroSistema.ambienteEmissao == "producao")
                wsCTeDistribuicao.Url = ParametroSistema.urlWSCTeDistribuicao_Producao;
            else
                wsCTeDistribuicao.Url = ParametroSistema.urlWSCTeDistribuicao_Homologacao;

            try
            {
                // SecurityProtocol is a process-wide ServicePointManager setting. Setting it here
                // affects every connection the process opens afterwards, including those made by
                // the other worker threads.
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

                System.Security.Cryptography.X509Certificates.X509Certificate2 oX509Certificate2 = Repositorio.Util.CertificadoDigital.GetCertificado(pNumeroSerialCertificadoDigital);
                string log = "";
                if (oX509Certificate2 == null)
                {
                    log = string.Format("Certificado digital de serial: {0}, não encontrado.", pNumeroSerialCertificadoDigital);
                    plog.GravarLog(enuTipoLog.Warning, this.ToString() + ".ExecuteConsultaSefazCTe", log, codigoServico: 6, grupo: pFilial.grupo, empresa: pFilial.empresa, filial: pFilial.codigo);
                    return false;
                }

                // The certificate is attached to the proxy as a client certificate for the HTTPS
                // call. It is looked up again on every ExecuteConsultaSefazCTe call.
                wsCTeDistribuicao.ClientCertificates.Add(oX509Certificate2);

                int contador = 0;
                long MaxNSU = 0;

                // contador forces the first request. After that, paging continues only while the
                // saved ultimonsucte is below the maxNSU of the last 138 page. Example: stored
                // 100, the first page returns ultNSU 150 and maxNSU 300, so 150 < 300 and the next
                // request asks from 150. A page returning ultNSU 300 and maxNSU 300 ends the loop.
                while (contador == 0 || (ParseNSU(pFilial_configuracao.ultimonsucte) < MaxNSU))
                {
                    contador++;
                    System.Xml.XmlDocument XML = new System.Xml.XmlDocument();

                    // Built from pFilial_configuracao on every pass, so each request asks from the
                    // ultNSU written back at the end of the previous 138 page.
                    CTeXml.distDFeInt oXmlNFe = GerarXmlCTe(pFilial, pFilial_configuracao);

                    string conteudoXML = oXmlNFe.Serialize();
                    XML.LoadXml(conteudoXML);

                    System.Xml.XmlDocument XMLRetorno = new System.Xml.XmlDocument();

                    log = string.Format("CTeDistribuicaoDFe Enviando solicitação para sefaz, CNPJ Filial: {0}.", pFilial.cnpj);
                    plog.GravarLog(enuTipoLog.Debug, this.ToString() + ".ExecuteConsultaSefazCTe", log, codigoServico: 6, grupo: pFilial.grupo, empresa: pFilial.empresa, filial: pFilial.codigo);
                    // The service returns an XML node. Its OuterXml is reparsed into a document so
                    // it can be stored and then deserialized into retDistDFeInt.
                    XMLRetorno.LoadXml(wsCTeDistribuicao.cteDistDFeInteresse(XML).OuterXml);

                    CTeXml.retDistDFeInt strRetornoprocessarLoteResult;
                    try
                    {
                        // With gravarRetornoSefaz on, each request/response pair is stored as an
                        // xmldistribuicaodfe_retorno row. nsuconsulta receives oXmlNFe.Item, which
                        // GerarXmlCTe set to the branch CNPJ. A failure here is logged under the
                        // .GravarXMLRetorno suffix and does not stop processing of the response.
                        if (ParametroSistema.gravarRetornoSefaz)
                        {
                            using (Repositorios.xmldistribuicaodfe_retornoRepositorio xmldistribuicaodfe_retRep = new Repositorios.xmldistribuicaodfe_retornoRepositorio(pTransacao.getContext()))
                            {
                                var xmldistribuicaodfe_ret = new Entidades.Repositorios.xmldistribuicaodfe_retorno();
                                xmldistribuicaodfe_ret.tipodocumento = 6;
                                xmldistribuicaodfe_ret.grupo = pFilial.grupo;
                                xmldistribuicaodfe_ret.empresa = pFilial.empresa;
                                xmldistribuicaodfe_ret.filial = pFilial.codigo;
                                xmldistribuicaodfe_ret.nsuconsulta = oXmlNFe.Item;
                                xmldistribuicaodfe_ret.xmlenvio = XML.InnerXml.ToString();
                                xmldistribuicaodfe_ret.xmlretorno = XMLRetorno.OuterXml;
                                xmldistribuicaodfe_ret.dtinc = DateTime.Now;
                                xmldistribuicaodfe_retRep.Incluir(xmldistribuicaodfe_ret);
                                xmldistribuicaodfe_retRep.SaveAll();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ExecuteConsultaSefazCTe.GravarXMLRetorno", grupo: pFilial.grupo, empresa: pFilial.empresa, filial: pFilial.codigo, exception: ex, informacaoAdicional: EventoWindowsLog, parametroInformacaoAdicional: EventoWindowsFonte);
                    }

                    // The deserialized response drives the branches below. cStat is compared as a
                    // string, so only exact matches such as "656" or "138" select a branch.
                    strRetornoprocessarLoteResult = CTeXml.retDistDFeInt.Deserialize(XMLRetorno.OuterXml);

                    // On 656, the CNPJ's time is added to or refreshed in cteUsoIndevidoPorCNPJ,
                    // which makes ExecutarProcedimentoCTe skip it for an hour. Paging then ends
                    // without touching ultimonsucte.
                    if (strRetornoprocessarLoteResult.cStat == "656")
                    {
                        log = string.Format("CTeDistribuicaoDFe, CNPJ Filial: {0} cStat: {1}, xMotivo: {2}.", pFilial.cnpj, strRetornoprocessarLoteResult.cStat, strRetornoprocessarLoteResult.xMotivo);
                        plog.GravarLog(enuTipoLog.Debug, this.ToString() + ".ExecuteConsultaSefazCTe", log, codigoServico: 6, grupo: pFilial.grupo, empresa: pFilial.empresa, filial: pFilial.codigo);
                        if (cteUsoIndevidoPorCNPJ.ContainsKey(pFilial.cnpj))
                            cteUsoIndevidoPorCNPJ[pFilial.cnpj] = DateTime.Now;
                        else
                            cteUsoIndevidoPorCNPJ.Add(pFilial.cnpj, DateTime.Now);
                        break;
                    }
                    else if (strRetornoprocessarLoteResult.cStat == "138")
                    {
                        log = string.Format("CTeDistribuicaoDFe, CNPJ Filial: {0} cStat: {1}, xMotivo: {2}.", pFilial.cnpj, strRetornoprocessarLoteResult.cStat, strRetornoprocessarLoteResult.xMotivo);
                        plog.GravarLog(enuTipoLog.Debug, this.ToString() + ".ExecuteConsultaSefazCTe", log, codigoServico: 6, grupo: pFilial.grupo, empresa: pFilial.empresa, filial: pFilial.codigo);

                        int totalImportados = 0;
                        string chaveacessoImportada = "";
                        foreach (CTeXml.retDistDFeIntLoteDistDFeIntDocZip docZip in strRetornoprocessarLoteResult.loteDistDFeInt.docZip)
                        {
                            RetornoImportarArquivoCTe ret = ImportarArquivoCTe(pFilial, docZip, pTransacao, plog);
                            if (ret.erro && ParametroSistema.pararExecucaoErroImportarXML)
                                return false;

                            // Only new documents are counted; cancellations and skipped or
                            // duplicate entries are not. Example: keys A and B newly stored give a
                            // total of 2 and the text 'A, B'.
                            if (ret.importado && !ret.evento)
                            {
                                totalImportados++;
                                chaveacessoImportada = string.IsNullOrEmpty(chaveacessoImportada) ? ret.chaveacesso : chaveacessoImportada + ", " + ret.chaveacesso;
                            }
                        }

                        if (totalImportados > 0)
                        {
                            log = string.Format("CTeDistribuicaoDFe, CNPJ Filial: {0}, Total XML Importados: {1}, ChaveAcesso: {2}.", pFilial.cnpj, totalImportados.ToString(), chaveacessoImportada);
                            plog.GravarLog(enuTipoLog.Debug, this.ToString() + ".ExecuteConsultaSefazCTe", log, codigoServico: 6, grupo: pFilial.grupo, empresa: pFilial.empresa, filial: pFilial.codigo);
                        }

                        // The stored row is reloaded through a new repository and only
                        // ultimonsucte is written. The in-memory pFilial_configuracao gets the
                        // same value next, so the loop condition and the next request both see it.
                        using (Repositorios.filial_configuracaoRepositorio filialCofRep = new Repositorios.filial_configuracaoRepositorio(pTransacao.getContext()))
                        {
                            Entidades.Repositorios.filial_configuracao filial_config = filialCofRep.Find(pFilial.grupo, pFilial.empresa, pFilial.codigo);
                            filial_config.ultimonsucte = strRetornoprocessarLoteResult.ultNSU;
                            filialCofRep.Atualizar(filial_config, "ultimonsucte");
                            filialCofRep.SaveAll();
                        }
                        pFilial_configuracao.ultimonsucte = strRetornoprocessarLoteResult.ultNSU;
                        // This page's maxNSU bounds the loop. An unparsable or empty maxNSU gives
                        // 0, and since no parsed ultNSU is below 0, paging ends after this page.
                        MaxNSU = ParseNSU(strRetornoprocessarLoteResult.maxNSU);
                    }
                    else
                    {
                        // Any other cStat is logged as a warning and ends paging. Neither
                        // ultimonsucte nor the pause map is changed, so the next sweep tries this
                        // branch again.
                        log = string.Format("CTeDistribuicaoDFe, CNPJ Filial: {0}, cStat: {1}, xMotivo: {2}.", pFilial.cnpj, strRetornoprocessarLoteResult.cStat, strRetornoprocessarLoteResult.xMotivo);
                        plog.GravarLog(enuTipoLog.Warning, this.ToString() + ".ExecuteConsultaSefazCTe", log, codigoServico: 6, grupo: pFilial.grupo, empresa: pFilial.empresa, filial: pFilial.codigo);                        
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ExecuteConsultaSefazCTe", exception: ex, informacaoAdicional: EventoWindowsLog, parametroInformacaoAdicional: EventoWindowsFonte, codigoServico: 6, grupo: pFilial.grupo, empresa: pFilial.empresa, filial: pFilial.codigo);
            }
            // Also reached after an exception has been logged, so true does not mean every page
            // was processed.
            return true;
        }

        /// <summary>
        /// Builds the CTe distribution request for one branch: TVerDistDFe.Item100, tpAmb Item1 for
        /// 'producao' and Item2 otherwise, cUFAutor from the branch UF, and the CNPJ as Item.
        /// cUFAutor is found by enum name: 'SP' gives 35 from GetCodigoIBGE_UF, so Enum.Parse looks
        /// up 'Item35'.
        /// </summary>
        private CTeXml.distDFeInt GerarXmlCTe(Entidades.Repositorios.filial pFilial, Entidades.Repositorios.filial_configuracao pFilial_configuracao)
        {
            CTeXml.distDFeInt oNFe = new CTeXml.distDFeInt();
            CTeXml.distDFeIntDistNSU oConsNSU = new CTeXml.distDFeIntDistNSU();

            oNFe.versao = CTeXml.TVerDistDFe.Item100;
            oNFe.tpAmb = ParametroSistema.ambienteEmissao == "producao" ? CTeXml.TAmb.Item1 : CTeXml.TAmb.Item2;
            oNFe.cUFAutor = (CTeXml.TCodUfIBGE)Enum.Parse(typeof(CTeXml.TCodUfIBGE), "Item" + GetCodigoIBGE_UF(pFilial.uf).ToString());
            oNFe.Item = pFilial.cnpj;

            // The last NSU is sent as a 15-character zero-filled string. An empty ultimonsucte
            // gives fifteen zeros, and LPad(15, '0') turns '1234' into '000000000001234'.
            if (string.IsNullOrEmpty(pFilial_configuracao.ultimonsucte))
            {
                oConsNSU.ultNSU = "000000000000000";
            }
            else
            {
                oConsNSU.ultNSU = (pFilial_configuracao.ultimonsucte.LPad(15, '0'));
            }
            oNFe.Item1 = oConsNSU;

            return oNFe;
        }

        /// <summary>
        /// Imports one docZip. It gunzips it into TEMP/CTE&lt;yyyyMMddHHmmss&gt;/&lt;NSU&gt;.xml
        /// under the application folder, loads it, and records it in xmldistribuicaodfe before
        /// anything else. It then branches on schema: event schemas go to
        /// ImportarDadosCancelamentoCTe, and CTe schemas are stored in xmldocumentoeletronico
        /// unless the key already exists. Any other schema is logged and ignored without error. The
        /// foreach search pattern is the exact file name just written, so its body runs at most
        /// once.
        /// </summary>
        private RetornoImportarArquivoCTe ImportarArquivoCTe(Entidades.Repositorios.filial pFilial, CTeXml.retDistDFeIntLoteDistDFeIntDocZip pRetdistdfeintlotedistdfeintdoczip, Transacao pTransacao, LogIncluir plog)
        {
            RetornoImportarArquivoCTe result = new RetornoImportarArquivoCTe();
            result.erro = false;
            result.importado = false;
            result.evento = false;

            CultureInfo cultureInfo = new CultureInfo("pt-BR");
            bool removepasta = false;
            string nomearquivo = pRetdistdfeintlotedistdfeintdoczip.NSU + ".xml";
            // The folder name has one-second precision; the pt-BR culture only affects formatting.
            // Calls within the same second share a folder, so the file with this NSU name is
            // deleted first.
            string pasta = AppDomain.CurrentDomain.BaseDirectory.ToString() + "TEMP/CTE" + DateTime.Now.ToString("yyyyMMddHHmmss", cultureInfo);

            try
            {
                Repositorio.Util.Arquivo.CreateFolder(pasta);
                Repositorio.Util.Arquivo.ExcluirArquivo(System.IO.Path.Combine(pasta, nomearquivo));
                // Decompress gunzips the bytes. There is no empty check on this path: an empty
                // result is written, fails on Load, and the catch turns that into erro.
                byte[] cs = Decompress(pRetdistdfeintlotedistdfeintdoczip.Value);

                System.IO.File.WriteAllBytes(System.IO.Path.Combine(pasta, nomearquivo), cs);

                foreach (string RowArquivo in System.IO.Directory.GetFiles(pasta, nomearquivo))
                {
                    System.Xml.XmlDocument pxml = new System.Xml.XmlDocument();
                    pxml.Load(RowArquivo);

                    // Called before the schema test, with pIgnorarParametroServico false, so
                    // ignored schemas also pass through it. It stores only PROCCTE and
                    // PROCEVENTOCTE schemas, keyed by branch CNPJ and NSU.
                    GravarXmlDistribucaoDFeCTe(pFilial, pRetdistdfeintlotedistdfeintdoczip, pxml, pTransacao, plog, false);

                    // Schema matching is an upper-cased substring test. 'PROCEVENTOCTE' does not
                    // contain 'PROCCTE', so the event branch and the document branch never
                    // overlap.
                    if (!pRetdistdfeintlotedistdfeintdoczip.schema.ToUpper().Contains("PROCCTE") && !pRetdistdfeintlotedistdfeintdoczip.schema.ToUpper().Contains("PROCEVENTOCTE"))
                    {
                        string mensagemLog = string.Format("Tipo de xml não é importado, NSU: {0}, schema: {1}.", pRetdistdfeintlotedistdfeintdoczip.NSU, pRetdistdfeintlotedistdfeintdoczip.schema);
                        plog.GravarLog(enuTipoLog.Debug, this.ToString() + ".ImportarArquivoCTe", mensagemLog, grupo: pFilial.grupo, empresa: pFilial.empresa, filial: pFilial.codigo);
                        result.erro = false;
                        return result;
                    }
                    else if (pRetdistdfeintlotedistdfeintdoczip.schema.ToUpper().Contains("PROCEVENTOCTE"))
                    {
                        // Event path: the cancellation importer's result is returned as it is. If
                        // it reports an error, removepasta is set, which keeps the temp folder in
                        // the finally block.
                        RetornoImportarArquivoCTe ret = ImportarDadosCancelamentoCTe(pFilial, pxml, pRetdistdfeintlotedistdfeintdoczip.NSU, pRetdistdfeintlotedistdfeintdoczip, pTransacao, plog);
                        if (ret.erro)
                            removepasta = true;
                        return ret;
                    }
                    else
                    {
                        // Only the first infCte element is used. Its 'versao' and 'Id' attributes
                        // are read directly, so a missing attribute throws and reaches the catch
                        // as erro. 'CTe' is removed from Id to leave the access key.
                        System.Xml.XmlNode tagPrincipal = pxml.GetElementsByTagName("infCte")[0];
                        if (tagPrincipal == null)
                        {
                            string mensagemLog = string.Format("Não foi possível obter a tag principal do xml, NSU: {0}, conteúdo: {1}.", pRetdistdfeintlotedistdfeintdoczip.NSU, pxml.InnerXml.ToString());
                            plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ImportarArquivoCTe", mensagemLog, codigoServico: 6, grupo: pFilial.grupo, empresa: pFilial.empresa, filial: pFilial.codigo);
                            removepasta = true;
                            result.erro = true;
                            return result;
                        }
                        int tipodocumento = 6;  //CTe
                        string versaolayout = tagPrincipal.Attributes["versao"].Value;
                        string chaveacesso = tagPrincipal.Attributes["Id"].Value;
                        chaveacesso = chaveacesso.Replace("CTe", "");
                        // The XPath starts with '//', so it searches the whole document rather
                        // than below infCte and takes the first emit/CNPJ found. If there is no
                        // such node, the exception goes to the catch.
                        string cnpjcpfcodigoemissor = tagPrincipal.SelectSingleNode("//*[local-name()='emit']/*[local-name()='CNPJ']").InnerXml.ToString();
                        // Each of the three checks logs the full XML, keeps the temp folder by
                        // setting removepasta, and returns erro true before anything is written to
                        // xmldocumentoeletronico.
                        if (string.IsNullOrEmpty(chaveacesso))
                        {
                            string mensagemLog = string.Format("Não foi possível obter a chave de acesso do xml, NSU: {0}, conteúdo: {1}.", pRetdistdfeintlotedistdfeintdoczip.NSU, pxml.InnerXml.ToString());
                            plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ImportarArquivoCTe", mensagemLog, codigoServico: 6, grupo: pFilial.grupo, empresa: pFilial.empresa, filial: pFilial.codigo);
                            removepasta = true;
                            result.erro = true;
                            return result;
                        }
                        if (string.IsNullOrEmpty(versaolayout))
                        {
                            string mensagemLog = string.Format("Não foi possível obter a versão do layout do xml, NSU: {0}, chaveacesso: {1}, conteúdo: {2}.", pRetdistdfeintlotedistdfeintdoczip.NSU, chaveacesso, pxml.InnerXml.ToString());
                            plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ImportarArquivoCTe", mensagemLog, codigoServico: 6, grupo: pFilial.grupo, empresa: pFilial.empresa, filial: pFilial.codigo);
                            removepasta = true;
                            result.erro = true;
                            return result;
                        }
                        if (string.IsNullOrEmpty(cnpjcpfcodigoemissor))
                        {
                            string mensagemLog = string.Format("Não foi possível obter o cnpj do emissor do xml, NSU: {0}, chaveacesso: {1}, conteúdo: {2}.", pRetdistdfeintlotedistdfeintdoczip.NSU, chaveacesso, pxml.InnerXml.ToString());
                            plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ImportarArquivoCTe", mensagemLog, codigoServico: 6, grupo: pFilial.grupo, empresa: pFilial.empresa, filial: pFilial.codigo);
                            removepasta = true;
                            result.erro = true;
                            return result;
                        }

                        // Duplicates are decided by chaveacesso alone in xmldocumentoeletronico.
                        // An existing key is logged at Debug level, and the method falls through
                        // to return importado false and erro false.
                        using (Repositorios.xmldocumentoeletronicoRepositorio xmldocumentoeletronicoRep = new Repositorios.xmldocumentoeletronicoRepositorio(pTransacao.getContext()))
                        {
                            //Verifica se já foi incluído o documento
                            if (xmldocumentoeletronicoRep.Get(x => x.chaveacesso == chaveacesso).FirstOrDefault() == null)
                            {
                                string xmlConteudo = pxml.InnerXml.ToString();
                                // With CaracteresEspeciaisUnicode on, every backslash is doubled
                                // and then every run of four is reduced to two. A single '\'
                                // becomes '\\'. An existing '\\' first becomes '\\\\' and then
                                // '\\' again, so pairs already doubled stay as they were.
                                if (ParametroSistema.CaracteresEspeciaisUnicode)
                                {
                                    xmlConteudo = xmlConteudo.Replace(@"\", @"\\");
                                    xmlConteudo = xmlConteudo.Replace(@"\\\\", @"\\");
                                }

                                Entidades.Repositorios.xmldocumentoeletronico xmldocumentoeletronico = new Entidades.Repositorios.xmldocumentoeletronico();
                                xmldocumentoeletronico.grupo = pFilial.grupo;
                                xmldocumentoeletronico.empresa = pFilial.empresa;
                                xmldocumentoeletronico.filial = pFilial.codigo;

                                // The sequence number comes from the database function
                                // fnc_sequence, for table xmldocumentoeletronico within the
                                // branch's grupo/empresa/filial.
                                xmldocumentoeletronico.sequencia = new Repositorio.DAL.Funcoes.fnc_sequenceFuncao(pTransacao.getContext()).Executar("xmldocumentoeletronico", pFilial.grupo, pFilial.empresa, pFilial.codigo);

                                xmldocumentoeletronico.dtinc = DateTime.Now;
                                xmldocumentoeletronico.tipodocumento = tipodocumento;
                                xmldocumentoeletronico.cnpjcpfcodigoemissor = cnpjcpfcodigoemissor;
                                xmldocumentoeletronico.versaolayout = versaolayout;
                                xmldocumentoeletronico.chaveacesso = chaveacesso;
                                xmldocumentoeletronico.conteudoxml = xmlConteudo;
                                xmldocumentoeletronico.tipoinclusao = ParametroSistema.TipoInclusao_XmlDocumentoEletronico;
                                xmldocumentoeletronico.operacao = (short)Entidades.Repositorios.xmldocumentoeletronico.enumOperacao.Entrada;
                                xmldocumentoeletronico.geradodocumentoidee = (int)Entidades.Repositorios.xmldocumentoeletronico.enumGeradoDocumentoIDEE.Nao;
                                xmldocumentoeletronico.cancelardocumentoidee = (int)Entidades.Repositorios.xmldocumentoeletronico.enumCancelarDocumentoIDEE.Nao;
                                // Saved before the cancellation lookup below, because
                                // ImportarDadosCancelamentoCTe finds the document by chaveacesso
                                // and only updates a row that already exists.
                                xmldocumentoeletronicoRep.Adicionar(xmldocumentoeletronico);
                                xmldocumentoeletronicoRep.SaveAll();

                                // Handles a cancellation that arrived before its document. An
                                // earlier event with tipoevento '110111', the type
                                // ImportarDadosCancelamentoCTe acts on, was kept for this key with
                                // its XML, and it is applied now. The docZip argument is null, so
                                // if the update still finds no document, nothing more is stored.
                                using (Repositorios.xmldistribuicaodfeRepositorio xmldistribuicaodfeRep = new Repositorios.xmldistribuicaodfeRepositorio(pTransacao.getContext()))
                                {
                                    var xmldistribuicaodfe = xmldistribuicaodfeRep.Get(x => x.chaveacesso == chaveacesso && x.tipoevento == "110111").FirstOrDefault();
                                    if (xmldistribuicaodfe != null)
                                    {
                                        var xml = new System.Xml.XmlDocument();
                                        xml.LoadXml(xmldistribuicaodfe.conteudoxml);
                                        ImportarDadosCancelamentoCTe(pFilial, xml, xmldistribuicaodfe.nsu, null, pTransacao, plog);
                                    }
                                }

                                // importado with evento false makes ExecuteConsultaSefazCTe count
                                // this key and list it in its summary log.
                                result.importado = true;
                                result.chaveacesso = chaveacesso;

                                return result;
                            }
                            else
                            {
                                string mensagemLog = string.Format("Xml já importado, NSU: {0}, chaveacesso: {1}, arquivo: {2}.", pRetdistdfeintlotedistdfeintdoczip.NSU, chaveacesso, RowArquivo);
                                plog.GravarLog(enuTipoLog.Debug, this.ToString() + ".ImportarArquivoCTe", mensagemLog, codigoServico: 6, grupo: pFilial.grupo, empresa: pFilial.empresa, filial: pFilial.codigo);
                                result.erro = false;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ImportarArquivoCTe", exception: ex, informacaoAdicional: EventoWindowsLog, parametroInformacaoAdicional: EventoWindowsFonte, codigoServico: 6, grupo: pFilial.grupo, empresa: pFilial.empresa, filial: pFilial.codigo);
                removepasta = true;
                result.erro = true;
            }
            finally
            {
                // The temp folder and its files are deleted only while removepasta is false. Error
                // paths that set it leave the file on disk. A failure while deleting is logged and
                // not thrown, so the result already chosen is still returned.
                try
                {
                    if (!removepasta)
                    {
                        if (System.IO.Directory.Exists(pasta))
                        {
                            foreach (string ArquivoRow in System.IO.Directory.GetFiles(pasta, "*.*"))
                                Repositorio.Util.Arquivo.ExcluirArquivo(ArquivoRow);
                            System.IO.Directory.Delete(pasta);
                        }
                    }
                }
                catch (Exception ex)
                {
                    plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ImportarArquivoCTe", exception: ex, informacaoAdicional: EventoWindowsLog, parametroInformacaoAdicional: EventoWindowsFonte, codigoServico: 6, grupo: pFilial.grupo, empresa: pFilial.empresa, filial: pFilial.codigo);
                }
            }

            return result;
        }

        /// <summary>
        /// Applies a CTe event with tpEvento '110111' to the stored document that has the same
        /// chCTe. It sets dtcancelamento, numeroprotocolocancelamento and motivocancelamento, then
        /// calls XMLCancelamento.GravarXMLCancelamento. Other event types return with all flags
        /// false. A missing event date, justification or protocol returns erro true without
        /// touching the database. If no document has the key yet and a docZip was passed, the event
        /// XML is kept in xmldistribuicaodfe so ImportarArquivoCTe can apply it when the document
        /// arrives.
        /// </summary>
        private RetornoImportarArquivoCTe ImportarDadosCancelamentoCTe(Entidades.Repositorios.filial pFilial, System.Xml.XmlDocument pXML, string pNSU, CTeXml.retDistDFeIntLoteDistDFeIntDocZip pRetdistdfeintlotedistdfeintdoczip, Transacao pTransacao, LogIncluir plog)
        {
            System.Globalization.CultureInfo culturaInfo = new System.Globalization.CultureInfo("pt-BR");
            RetornoImportarArquivoCTe result = new RetornoImportarArquivoCTe();
            result.erro = false;
            result.importado = false;
            result.evento = false;

            // Only the first infEvento element is checked. The lookups below start with '//', so
            // they search the whole document and take the first match of each name.
            var tagPrincipal = pXML.GetElementsByTagName("infEvento")[0];

            if (tagPrincipal == null)
            {
                string mensagemLog = string.Format("Não foi possível obter a tag principal do xml, NSU: {0}, conteúdo: {1}.", pNSU, pXML.InnerXml.ToString());
                plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ImportarDadosCancelamentoCTe", mensagemLog, codigoServico: 6, grupo: pFilial.grupo, empresa: pFilial.empresa, filial: pFilial.codigo);
                result.erro = true;
                return result;
            }

            var tagtpEvento = tagPrincipal.SelectSingleNode("//*[local-name()='tpEvento']");
            string tptpEvento = "";
            if (tagtpEvento != null)
                tptpEvento = tagtpEvento.InnerXml.ToString();
            // Any other tpEvento, including a missing one read as empty, skips all work and
            // returns erro false and importado false.
            if (tptpEvento == "110111")
            {
                // A missing chCTe node throws here. Both callers run this inside their own try
                // blocks, which log it.
                System.Xml.XmlNode tagchNFe = tagPrincipal.SelectSingleNode("//*[local-name()='chCTe']");
                string chaveacesso = tagchNFe.InnerXml.ToString();
                if (string.IsNullOrEmpty(chaveacesso))
                {
                    string mensagemLog = string.Format("Não foi possível obter a chave de acesso do xml, NSU: {0}, conteúdo: {1}.", pNSU, pXML.InnerXml.ToString());
                    plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ImportarDadosCancelamentoCTe", mensagemLog, codigoServico: 6, grupo: pFilial.grupo, empresa: pFilial.empresa, filial: pFilial.codigo);
                    result.erro = true;
                    return result;
                }

                System.Xml.XmlNode tagdhEvento = tagPrincipal.SelectSingleNode("//*[local-name()='dhEvento']");
                DateTime? dtevento = null;
                if (tagdhEvento != null)
                {
                    // Takes the first yyyy-MM-ddTHH:mm:ss run from dhEvento and drops whatever
                    // follows, such as a time-zone offset, so the clock time written in the XML is
                    // stored as it is. A failed parse is swallowed and leaves dtevento null, which
                    // the check below rejects.
                    System.Text.RegularExpressions.Regex rgx = new System.Text.RegularExpressions.Regex(@"(\d{4}-\d{2}-\d{2}T\d{2}:\d{2}:\d{2})", System.Text.RegularExpressions.RegexOptions.Compiled);
                    System.Text.RegularExpressions.Match match = rgx.Match(tagdhEvento.InnerText.ToString());

                    if (match.Success)
                    {
                        try
                        {
                            dtevento = DateTime.ParseExact(match.Groups[1].Value, @"yyyy-MM-dd'T'HH:mm:ss", culturaInfo);
                        }
                        catch (Exception) { }


                    }
                }
                if (dtevento == null)
                {
                    string mensagemLog = string.Format("Não foi possível obter a data do evento de cancelamento, NSU: {0}, conteúdo: {1}.", pNSU, pXML.InnerXml.ToString());
                    plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ImportarDadosCancelamentoCTe", mensagemLog, codigoServico: 6, grupo: pFilial.grupo, empresa: pFilial.empresa, filial: pFilial.codigo);
                    result.erro = true;
                    return result;
                }

                // For CTe, the justification and protocol are under detEvento/evCancCTe. The NFe
                // version reads them directly under detEvento.
                var tagxJust = tagPrincipal.SelectSingleNode("//*[local-name()='detEvento']/*[local-name()='evCancCTe']/*[local-name()='xJust']");
                string motivocancelamento = "";
                if (tagxJust != null)
                {
                    motivocancelamento = tagxJust.InnerXml.ToString();
                }
                if (string.IsNullOrEmpty(motivocancelamento))
                {
                    string mensagemLog = string.Format("Não foi possível obter a justificafiva do cancelamento, NSU: {0}, conteúdo: {1}.", pNSU, pXML.InnerXml.ToString());
                    plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ImportarDadosCancelamentoCTe", mensagemLog, codigoServico: 6, grupo: pFilial.grupo, empresa: pFilial.empresa, filial: pFilial.codigo);
                    result.erro = true;
                    return result;
                }

                var tagnProt = tagPrincipal.SelectSingleNode("//*[local-name()='detEvento']/*[local-name()='evCancCTe']/*[local-name()='nProt']");
                // The protocol is parsed with ParseNSU, so non-numeric or overflowing text gives 0
                // and is treated as missing.
                long nProt = 0;
                if (tagnProt != null)
                {
                    nProt = ParseNSU(tagnProt.InnerXml.ToString());
                }
                if (nProt == 0)
                {
                    string mensagemLog = string.Format("Não foi possível obter o número do protocolo do cancelamento, NSU: {0}, conteúdo: {1}.", pNSU, pXML.InnerXml.ToString());
                    plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ImportarDadosCancelamentoCTe", mensagemLog, codigoServico: 6, grupo: pFilial.grupo, empresa: pFilial.empresa, filial: pFilial.codigo);
                    result.erro = true;
                    return result;
                }

                using (Repositorios.xmldocumentoeletronicoRepositorio xmldocumentoeletronicoRep = new Repositorios.xmldocumentoeletronicoRepositorio(pTransacao.getContext()))
                {
                    var xmldocumentoeletronico = xmldocumentoeletronicoRep.Get(x => x.chaveacesso == chaveacesso).FirstOrDefault();
                    if (xmldocumentoeletronico != null)
                    {
                        xmldocumentoeletronico.dtalt = DateTime.Now;
                        xmldocumentoeletronico.dtcancelamento = dtevento;
                        xmldocumentoeletronico.numeroprotocolocancelamento = nProt;
                        xmldocumentoeletronico.motivocancelamento = motivocancelamento;
                        // Only the four listed columns are written; the rest of the document row,
                        // including its XML, is left unchanged.
                        xmldocumentoeletronicoRep.Atualizar(xmldocumentoeletronico, "dtalt", "dtcancelamento", "numeroprotocolocancelamento", "motivocancelamento");
                        xmldocumentoeletronicoRep.SaveAll();
                        result.importado = true;
                        result.evento = true;
                        result.chaveacesso = chaveacesso;

                        result.erro = false;
                        string mensagemLog = string.Format("Inclusão de xml de cancelamento: {0}, conteúdo: {1}.", chaveacesso, pXML.InnerXml.ToString());
                        plog.GravarLog(enuTipoLog.Debug, this.ToString() + ".ImportarDadosCancelamentoCTe", mensagemLog, codigoServico: 6, grupo: pFilial.grupo, empresa: pFilial.empresa, filial: pFilial.codigo);

                        XMLCancelamento.GravarXMLCancelamento(pTransacao, pXML, chaveacesso, plog);

                        return result;
                    }
                    else
                    {
                        // No document yet. With a docZip, the event is stored with
                        // pIgnorarParametroServico true, so its XML is kept even when
                        // xmldistribuicaodfe_salvar_nfe is off. ImportarArquivoCTe has already
                        // inserted the row for this NSU, so this call takes the update branch and
                        // fills conteudoxml if it is empty. The result stays erro false and
                        // importado false.
                        if (pRetdistdfeintlotedistdfeintdoczip != null)
                        {
                            GravarXmlDistribucaoDFeCTe(pFilial, pRetdistdfeintlotedistdfeintdoczip, pXML, pTransacao, plog, true);
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Records one CTe docZip in xmldistribuicaodfe, one row per branch CNPJ and NSU, and only
        /// for PROCCTE and PROCEVENTOCTE schemas. The key and layout version come from infCte, or
        /// from eventoCTe and infEvento for events, which also supply tipoevento. The XML body is
        /// saved when xmldistribuicaodfe_salvar_nfe or pIgnorarParametroServico is true. An
        /// existing row is changed only when pIgnorarParametroServico is true and its conteudoxml
        /// is empty. Errors are logged and not thrown.
        /// </summary>
        private void GravarXmlDistribucaoDFeCTe(Entidades.Repositorios.filial pFilial, CTeXml.retDistDFeIntLoteDistDFeIntDocZip retdistdfeintlotedistdfeintdoczip, System.Xml.XmlDocument XML, Transacao pTransacao, LogIncluir plog, bool pIgnorarParametroServico = false)
        {
            try
            {
                if (retdistdfeintlotedistdfeintdoczip.schema.ToUpper().Contains("PROCCTE") || retdistdfeintlotedistdfeintdoczip.schema.ToUpper().Contains("PROCEVENTOCTE"))
                {
                    //Salva o xml na tabela xmldistribuicaodfe
                    Repositorios.xmldistribuicaodfeRepositorio xmldistribuicaodfeRep = new Repositorios.xmldistribuicaodfeRepositorio(pTransacao.getContext());
                    var xmldistribuicaodfe = new Entidades.Repositorios.xmldistribuicaodfe();
                    //Verifica se já foi incluído o documento
                    if (xmldistribuicaodfeRep.Find(pFilial.cnpj, retdistdfeintlotedistdfeintdoczip.NSU) == null)
                    {
                        string chaveacesso = "";
                        string versaolayout = "";
                        string tipoevento = "";
                        if (retdistdfeintlotedistdfeintdoczip.schema.ToUpper().Contains("PROCCTE"))
                        {
                            // If infCte is present but lacks versao or Id, the read throws and the
                            // catch logs it. If infCte is absent, the key and version stay empty
                            // and the row is still inserted.
                            System.Xml.XmlNode tagPrincipal = XML.GetElementsByTagName("infCte")[0];
                            if (tagPrincipal != null)
                            {
                                versaolayout = tagPrincipal.Attributes["versao"].Value;
                                chaveacesso = tagPrincipal.Attributes["Id"].Value;
                                chaveacesso = chaveacesso.Replace("CTe", "");
                            }
                        }
                        else if (retdistdfeintlotedistdfeintdoczip.schema.ToUpper().Contains("PROCEVENTOCTE"))
                        {
                            System.Xml.XmlNode tagPrincipalEvento = XML.GetElementsByTagName("eventoCTe")[0];
                            if (tagPrincipalEvento != null)
                            {
                                versaolayout = tagPrincipalEvento.Attributes["versao"].Value;
                            }

                            System.Xml.XmlNode tagPrincipal = XML.GetElementsByTagName("infEvento")[0];
                            if (tagPrincipal != null)
                            {
                                var tagtpEvento = tagPrincipal.SelectSingleNode("//*[local-name()='tpEvento']");
                                if (tagtpEvento != null)
                                    tipoevento = tagtpEvento.InnerXml.ToString();

                                var tagchCTe = tagPrincipal.SelectSingleNode("//*[local-name()='chCTe']");
                                if (tagchCTe != null)
                                    chaveacesso = tagchCTe.InnerXml.ToString();
                            }
                        }

                        xmldistribuicaodfe.tipodocumento = (int)Entidades.Repositorios.xmldistribuicaodfe.enumTipoDocumento.CTe;
                        xmldistribuicaodfe.cnpjcpf = pFilial.cnpj;
                        xmldistribuicaodfe.nsu = retdistdfeintlotedistdfeintdoczip.NSU;
                        xmldistribuicaodfe.nomeschema = retdistdfeintlotedistdfeintdoczip.schema;
                        xmldistribuicaodfe.chaveacesso = chaveacesso;
                        xmldistribuicaodfe.versaolayout = versaolayout;
                        xmldistribuicaodfe.tipoevento = tipoevento;
                        // The non-short-circuit | on two booleans gives the same result as ||:
                        // either flag on its own stores the XML.
                        if (ParametroSistema.xmldistribuicaodfe_salvar_nfe | pIgnorarParametroServico)
                            xmldistribuicaodfe.conteudoxml = XML.InnerXml.ToString();
                        xmldistribuicaodfe.dtinc = DateTime.Now;

                        xmldistribuicaodfeRep.Adicionar(xmldistribuicaodfe);
                        xmldistribuicaodfeRep.SaveAll();
                    }
                    else if (pIgnorarParametroServico)
                    {
                        var existente = xmldistribuicaodfeRep.Find(pFilial.cnpj, retdistdfeintlotedistdfeintdoczip.NSU);
                        if (string.IsNullOrEmpty(existente.conteudoxml))
                        {
                            existente.conteudoxml = XML.InnerXml.ToString();
                            xmldistribuicaodfeRep.Atualizar(existente, "conteudoxml");
                            xmldistribuicaodfeRep.SaveAll();
                        }
                    }
                    // The repository is not in a using block, so it is disposed here after either
                    // branch.
                    xmldistribuicaodfeRep.Dispose();
                }
            }
            catch (Exception ex)
            {
                plog.GravarLog(enuTipoLog.Error, this.ToString() + ".GravarXmlDistribucaoDFeCTe", exception: ex, informacaoAdicional: EventoWindowsLog, parametroInformacaoAdicional: EventoWindowsFonte);
            }
        }

        /// <summary>
        /// Each call runs in one Transacao. It creates ParametroSistema on first use, or reloads it
        /// once the reload interval has passed, and records the last execution through
        /// fnc_gerenciamentoservico_atualizarultimaexecucao. Then it prunes finished threads and
        /// starts any enabled worker whose key is not in ControleExecucaoThread. Running threads
        /// keep their entries, so repeated calls never start a second thread for the same key. A
        /// worker that has ended is replaced on the next call if its flag is still on.
        /// </summary>
        public void ExecutarProcedimento()
        {
            try
            {
                using (Transacao transacao = new Transacao())
                {
                    Repositorio.Services.Maintenance.LogIncluir plog = null;
                    try
                    {
                        plog = new LogIncluir(enuCodigoServico.ElteDor4Service, EventoWindowsLog, EventoWindowsFonte, transacao.getContext(), false, false, false, false, false);
                        transacao.SetProcedureLog(new Action<string>(plog.GravaLog));

                        // First call: the parameters are created from the context and the load
                        // time is noted. Later calls reload through CarregarParametros once
                        // TempoPadraoParametrosRecarregar minutes have passed. With 10 and a load
                        // at 08:00, a call at 08:09 keeps the values and one at 08:10 reloads.
                        // Worker threads read the same object, so reloaded values reach them on
                        // their next pass.
                        if (this.ParametroSistema == null)
                        {
                            this.ParametroSistema = new Repositorio.Services.Maintenance.ElteDor4Service(EventoWindowsLog, EventoWindowsFonte, transacao.getContext());
                            dtHoraCarregamentoParametro = DateTime.Now;
                        }
                        else
                        {
                            CultureInfo cultureInfo = new CultureInfo("pt-BR");

                            // The interval is built as new TimeSpan(0, minutes, 0), so the setting
                            // is read in whole minutes; 0 makes every call reload.
                            if (DateTime.Now - this.dtHoraCarregamentoParametro >= new TimeSpan(0, this.ParametroSistema.TempoPadraoParametrosRecarregar, 0))
                            {
                                //atualiza as informações do parâmetro
                                this.ParametroSistema.CarregarParametros(transacao.getContext());
                                this.dtHoraCarregamentoParametro = DateTime.Now;
                            }
                        }
                        new Repositorio.DAL.Funcoes.fnc_gerenciamentoservico_atualizarultimaexecucaoFuncao(transacao.getContext()).Executar(ParametroSistema.CodigoServico);
                    }
                    catch (Exception ex)
                    {
                        // A failure while loading parameters or recording the execution is logged
                        // here. The method still goes on to the thread checks with whatever
                        // ParametroSistema then holds.
                        plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ExecutarProcedimento_ErroCarregarParametros", ex, true, EventoWindowsLog, EventoWindowsFonte);
                    }

                    // Pruning first lets a worker that ended since the last call be restarted
                    // below within this same call.
                    RemoveThreadLista(plog);

                    if (ParametroSistema.HabilitarNFeDistribuicaoDFe)
                    {
                        // DFeNFe starts only when it is enabled and no entry with its key exists.
                        // The thread is started before its entry is added, and the addition is
                        // logged with 'ADICIONADO'.
                        if ((from x in ControleExecucaoThread where x.processo == "DFeNFe" && x.controle == "DFeNFe" select x).FirstOrDefault() == null)
                        {
                            ControleEmissao controleEmissao = new ControleEmissao();
                            controleEmissao.processo = "DFeNFe";
                            controleEmissao.controle = "DFeNFe";
                            controleEmissao.dtexecucao = DateTime.Now;
                            controleEmissao.thrd = new System.Threading.Thread(() => { ThreadDFeNFe(); });
                            controleEmissao.thrd.Start();
                            ControleExecucaoThread.Add(controleEmissao);
                            plog.GravarLog(enuTipoLog.Debug, "ControleExecucaoThread", controleEmissao.processo, controleEmissao.controle, mensagemRetorno: "ADICIONADO");
                        }
                    }

                    if (ParametroSistema.HabilitarCTeDistribuicaoDFe)
                    {
                        // Same rule for the CTe worker, keyed by 'DFeCTe' and gated by
                        // HabilitarCTeDistribuicaoDFe, which ThreadDFeCTe also checks after every
                        // pass.
                        if ((from x in ControleExecucaoThread where x.processo == "DFeCTe" && x.controle == "DFeCTe" select x).FirstOrDefault() == null)
                        {
                            ControleEmissao controleEmissao = new ControleEmissao();
                            controleEmissao.processo = "DFeCTe";
                            controleEmissao.controle = "DFeCTe";
                            controleEmissao.dtexecucao = DateTime.Now;
                            controleEmissao.thrd = new System.Threading.Thread(() => { ThreadDFeCTe(); });
                            controleEmissao.thrd.Start();
                            ControleExecucaoThread.Add(controleEmissao);
                            plog.GravarLog(enuTipoLog.Debug, "ControleExecucaoThread", controleEmissao.processo, controleEmissao.controle, mensagemRetorno: "ADICIONADO");
                        }
                    }

                    // NFSe migrate work uses two keys. One is a one-shot
                    // NFSEAGUARDANDOPROCESSAMENTO thread for queue rows waiting for processing or
                    // for an EDIWS query. The other is the looping NFSE thread.
                    if (ParametroSistema.HabilitarImportacaoXMLNFSeMigrate)
                    {
                        if ((from x in ControleExecucaoThread where x.processo == "NFSE" && x.controle == "NFSEAGUARDANDOPROCESSAMENTO" select x).FirstOrDefault() == null)
                        {
                            using (Repositorio.DAL.Repositorios.filaimportacaoxmlnfsemigrateRepositorio FilaImpXMLNFSeRep = new Repositorios.filaimportacaoxmlnfsemigrateRepositorio(transacao.getContext()))
                            {
                                // The queue rows are read here on the calling thread and captured
                                // by the lambda, so the worker processes this snapshot. With no
                                // rows, no thread and no entry are created, and the check repeats
                                // on the next call.
                                List<Entidades.Repositorios.filaimportacaoxmlnfsemigrate> lstFilaImpXMLNFSe = FilaImpXMLNFSeRep.Get(x => x.situacao == (int)Entidades.Repositorios.filaimportacaoxmlnfsemigrate.enumSituacao.AguardandoProcessamento ||
                                                                                                                                          x.situacao == (int)Repositorio.Entidades.Repositorios.filaimportacaoxmlnfsemigrate.enumSituacao.ProcessadoAguardandoConsultaEDIWS).ToList();
                                if (lstFilaImpXMLNFSe.Count() > 0)
                                {
                                    ControleEmissao controleEmissao = new ControleEmissao();

                                    controleEmissao.processo = "NFSE";
                                    controleEmissao.controle = "NFSEAGUARDANDOPROCESSAMENTO";
                                    controleEmissao.dtexecucao = DateTime.Now;
                                    controleEmissao.thrd = new System.Threading.Thread(() => { ThreadDFeNFSeAguardandoProcessamento(lstFilaImpXMLNFSe); });
                                    controleEmissao.thrd.Start();
                                    ControleExecucaoThread.Add(controleEmissao);
                                    plog.GravarLog(enuTipoLog.Debug, "ControleExecucaoThread", controleEmissao.processo, controleEmissao.controle, mensagemRetorno: "ADICIONADO");
                                }
                            }
                        }

                        if ((from x in ControleExecucaoThread where x.processo == "NFSE" && x.controle == "NFSE" select x).FirstOrDefault() == null)
                        {
                            ControleEmissao controleEmissao = new ControleEmissao();
                            controleEmissao.processo = "NFSE";
                            controleEmissao.controle = "NFSE";
                            controleEmissao.dtexecucao = DateTime.Now;
                            controleEmissao.thrd = new System.Threading.Thread(() => { ThreadDFeNFSe(); });
                            controleEmissao.thrd.Start();
                            ControleExecucaoThread.Add(controleEmissao);
                            plog.GravarLog(enuTipoLog.Debug, "ControleExecucaoThread", controleEmissao.processo, controleEmissao.controle, mensagemRetorno: "ADICIONADO");
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                Repositorio.Util.EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, ex);
            }
        }

        /// <summary>
        /// Converts a minute count into a TimeSpan for Thread.Sleep. 15 gives fifteen minutes, and
        /// 0 gives zero, so the worker starts its next pass at once. If building the TimeSpan
        /// throws, the error goes to the Windows event log and a zero TimeSpan is returned.
        /// </summary>
        private System.TimeSpan BuscaTempoPadrao(int TempoMinuto)
        {
            TimeSpan retorno = new TimeSpan();
            try
            {
                retorno = new TimeSpan(0, TempoMinuto, 0);
            }
            catch (Exception ex)
            {
                Repositorio.Util.EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, ex);
            }
            return retorno;
        }

        /// <summary>
        /// Iterates over a ToList copy so entries can be removed from ControleExecucaoThread during
        /// the loop. Each entry whose thread is no longer alive is logged with 'REMOVIDO' and
        /// dropped; running threads are left alone.
        /// </summary>
        private void RemoveThreadLista(Repositorio.Services.Maintenance.LogIncluir plog)
        {
            try
            {
                foreach (ControleEmissao controleEmissao in ControleExecucaoThread.ToList())
                {
                    if (controleEmissao.thrd.IsAlive == false)
                    {
                        plog.GravarLog(enuTipoLog.Debug, "ControleExecucaoThread", controleEmissao.processo, controleEmissao.controle, mensagemRetorno: "REMOVIDO");
                        ControleExecucaoThread.Remove(controleEmissao);
                    }
                }
            }
            catch (Exception ex)
            {
                plog.GravarLog(enuTipoLog.Error, "ControleExecucaoThread", exception: ex, informacaoAdicional: EventoWindowsLog, parametroInformacaoAdicional: EventoWindowsFonte);
            }
        }

        /// <summary>
        /// Body of the DFeNFe worker. Each pass opens a fresh Transacao and LogIncluir and runs one
        /// ExecutarProcedimentoNFe sweep. The loop stops once HabilitarNFeDistribuicaoDFe is false
        /// after a sweep, and otherwise sleeps TempoPadraoProcessamento minutes. The two NFe pause
        /// maps live on this instance, so their entries carry over between passes.
        /// </summary>
        private void ThreadDFeNFe()
        {
            try
            {
                while (true)
                {
                    using (Transacao transacao = new Transacao())
                    {
                        Repositorio.Services.Maintenance.LogIncluir plog = new LogIncluir(enuCodigoServico.ElteDor4Service, EventoWindowsLog, EventoWindowsFonte, transacao.getContext(), false, false, false, false, false);
                        transacao.SetProcedureLog(new Action<string>(plog.GravaLog));

                        ExecutarProcedimentoNFe(transacao, plog);
                    }

                    if (!ParametroSistema.HabilitarNFeDistribuicaoDFe)
                        break;

                    System.Threading.Thread.Sleep(BuscaTempoPadrao(ParametroSistema.TempoPadraoProcessamento));
                }
            }
            catch (Exception ex)
            {
                Repositorio.Util.EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, ex);
            }
        }

        /// <summary>
        /// One NFe sweep with the same company and branch selection as ExecutarProcedimentoCTe,
        /// calling ExecuteConsultaSefazNFe for each branch. Before querying, a branch is skipped,
        /// with a Debug log, while either nfeUsoIndevidoPorCNPJ or nfeSemDocumentoPorCNPJ holds a
        /// time less than 1 hour 10 minutes old. Older entries are removed and the branch is
        /// queried.
        /// </summary>
        public void ExecutarProcedimentoNFe(Transacao pTransacao, LogIncluir plog)
        {
            try
            {
                using (Repositorios.empresaRepositorio empresaRep = new Repositorios.empresaRepositorio(pTransacao.getContext()))
                {
                    foreach (Entidades.Repositorios.empresa empresa in empresaRep.Get(x => x.ativoinativo == Entidades.Repositorios.empresa.enumAtivoInativo.Ativo).OrderBy(x => x.grupo).ThenBy(x => x.codigo).ToList())
                    {
                        Entidades.Repositorios.empresa_configuracao empresa_configuracao = new Repositorios.empresa_configuracaoRepositorio(pTransacao.getContext()).Find(empresa.grupo, empresa.codigo);
                        if (empresa_configuracao != null)
                        {
                            if (empresa_configuracao.importacaoxmlsefaz != Entidades.Repositorios.empresa_configuracao.enumimportacaoxmlsefaz.Nao)
                            {
                                if (string.IsNullOrEmpty(empresa_configuracao.numeroserialcertificadodigital))
                                {
                                    string mensagemLog = string.Format("Grupo: {0}, Empresa: {1} não possui certificado digital preenchido.", empresa_configuracao.grupo, empresa_configuracao.empresa);
                                    plog.GravarLog(enuTipoLog.Debug, this.ToString() + ".ExecutarProcedimentoNFe", mensagemLog, grupo: empresa_configuracao.grupo, empresa: empresa_configuracao.empresa);
                                    continue;
                                }

                                //Pega uma sugestão da consulta por NSU na filial_configuracao 
                                using (Repositorios.filialRepositorio filialRep = new Repositorios.filialRepositorio(pTransacao.getContext()))
                                {
                                    List<Entidades.Repositorios.filial> lstFiliais = filialRep.Get(x => x.grupo == empresa.grupo && x.empresa == empresa.codigo && x.ativoinativo == Entidades.Repositorios.filial.enumAtivoInativo.Ativo && x.pais == "BRA" && !string.IsNullOrEmpty(x.cnpj)).OrderBy(x => x.codigo).ToList();
                                    foreach (Entidades.Repositorios.filial RowFilial in lstFiliais)
                                    {
                                        if (nfeUsoIndevidoPorCNPJ.ContainsKey(RowFilial.cnpj))
                                        {
                                            // The wait is new TimeSpan(1, 10, 0), one hour and ten
                                            // minutes. Example: a 656 answer at 09:00 blocks the
                                            // CNPJ for sweeps at 09:30 and 10:05. A sweep at 10:10
                                            // or later removes the entry and queries again.
                                            if (DateTime.Now.Subtract(nfeUsoIndevidoPorCNPJ[RowFilial.cnpj]) >= new TimeSpan(1, 10, 0))
                                            {
                                                nfeUsoIndevidoPorCNPJ.Remove(RowFilial.cnpj);
                                            }
                                            else
                                            {
                                                string mensagemLog = string.Format("Processo Abortado! Rejeição por uso indevido as {0}, próxima consulta será executada 1 horas após a rejeição.", nfeUsoIndevidoPorCNPJ[RowFilial.cnpj].ToString("dd/MM/yyyy HH:mm:ss"));
                                                plog.GravarLog(enuTipoLog.Debug, this.ToString() + ".ExecutarProcedimentoNFe", mensagemLog, codigoServico: 12, grupo: RowFilial.grupo, empresa: RowFilial.empresa, filial: RowFilial.codigo);
                                                continue;
                                            }
                                        }

                                        // Same rule for the map set by cStat 137. A CNPJ can be in
                                        // both maps, and both entries must have expired before it
                                        // is queried.
                                        if (nfeSemDocumentoPorCNPJ.ContainsKey(RowFilial.cnpj))
                                        {
                                            if (DateTime.Now.Subtract(nfeSemDocumentoPorCNPJ[RowFilial.cnpj]) >= new TimeSpan(1, 10, 0))
                                            {
                                                nfeSemDocumentoPorCNPJ.Remove(RowFilial.cnpj);
                                            }
                                            else
                                            {
                                                string mensagemLog = string.Format("Processo Abortado! Última consulta não retornou documento as {0}, próxima consulta será executada 1 horas após.", nfeSemDocumentoPorCNPJ[RowFilial.cnpj].ToString("dd/MM/yyyy HH:mm:ss"));
                                                plog.GravarLog(enuTipoLog.Debug, this.ToString() + ".ExecutarProcedimentoNFe", mensagemLog, codigoServico: 12, grupo: RowFilial.grupo, empresa: RowFilial.empresa, filial: RowFilial.codigo);
                                                continue;
                                            }
                                        }
                                        // Branches without a filial_configuracao row are logged
                                        // and skipped, since ultimonsu and the status columns live
                                        // there.
                                        Entidades.Repositorios.filial_configuracao filial_configuracao = new Repositorios.filial_configuracaoRepositorio(pTransacao.getContext()).Find(RowFilial.grupo, RowFilial.empresa, RowFilial.codigo);
                                        if (filial_configuracao != null)
                                        {
                                            ExecuteConsultaSefazNFe(empresa_configuracao.numeroserialcertificadodigital, RowFilial, filial_configuracao, pTransacao, plog);
                                        }
                                        else
                                        {
                                            string mensagemLog = string.Format("Grupo: {0}, Empresa: {1}, Filial: {2} não possui configurações definidas.", RowFilial.grupo, RowFilial.empresa, RowFilial.codigo);
                                            plog.GravarLog(enuTipoLog.Debug, this.ToString() + ".ExecutarProcedimentoNFe", mensagemLog, codigoServico: 12, grupo: RowFilial.grupo, empresa: RowFilial.empresa, filial: RowFilial.codigo);
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            string mensagemLog = string.Format("Grupo: {0}, Empresa: {1} não possui configurações definidas.", empresa.grupo, empresa.codigo);
                            plog.GravarLog(enuTipoLog.Debug, this.ToString() + ".ExecutarProcedimentoNFe", mensagemLog, grupo: empresa.grupo, empresa: empresa.codigo);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ExecutarProcedimentoNFe", exception: ex, informacaoAdicional: EventoWindowsLog, parametroInformacaoAdicional: EventoWindowsFonte);
            }
        }

        /// <summary>
        /// NFe counterpart of RetornoImportarArquivoCTe, with the same meaning for erro, importado,
        /// evento and chaveacesso. It is the return type of the public
        /// ImportarDadosCancelamentoNFe.
        /// </summary>
        public class RetornoImportarArquivoNFe
        {
            public bool erro { get; set; }
            public bool importado { get; set; }
            public bool evento { get; set; }
            public string chaveacesso { get; set; }
        }

        /// <summary>
        /// NFe version of the NSU paging in ExecuteConsultaSefazCTe. It uses ultimonsu, the NFe
        /// URLs, tipodocumento 12 for stored exchanges and ImportarArquivoNFe for each docZip.
        /// Unlike the CTe version, every handled outcome writes dtultimaconsultanfedfe4 and the log
        /// text to mensagemretornonfedfe4. It pauses on two codes: 656 in nfeUsoIndevidoPorCNPJ and
        /// 137 in nfeSemDocumentoPorCNPJ. It returns false only for a certificate that is not found
        /// or a stopped import, and true otherwise, including after a logged exception.
        /// </summary>
        public bool ExecuteConsultaSefazNFe(string pNumeroSerialCertificadoDigital, Entidades.Repositorios.filial pFilial, Entidades.Repositorios.filial_configuracao pFilial_configuracao, Transacao pTransacao, LogIncluir plog)
        {
            Services.WS.Sefaz.NFeDistribuicaoDFe.NFeDistribuicaoDFe wsNFeDistribuicao = new Services.WS.Sefaz.NFeDistribuicaoDFe.NFeDistribuicaoDFe();
            if (ParametroSistema.ambienteEmissao == "producao")
                wsNFeDistribuicao.Url = ParametroSistema.urlWSNFeDistribuicao_Producao;
            else
                wsNFeDistribuicao.Url = ParametroSistema.urlWSNFeDistribuicao_Homologacao;

            try
            {
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

                System.Security.Cryptography.X509Certificates.X509Certificate2 oX509Certificate2 = Repositorio.Util.CertificadoDigital.GetCertificado(pNumeroSerialCertificadoDigital);
                string log = "";
                if (oX509Certificate2 == null)
                {
                    log = string.Format("Certificado digital de serial: {0}, não encontrado.", pNumeroSerialCertificadoDigital);
                    plog.GravarLog(enuTipoLog.Warning, this.ToString() + ".ExecuteConsultaSefazNFe", log, codigoServico: 12, grupo: pFilial.grupo, empresa: pFilial.empresa, filial: pFilial.codigo);
                    return false;
                }

                wsNFeDistribuicao.ClientCertificates.Add(oX509Certificate2);

                int contador = 0;
                long MaxNSU = 0;

                // At least one request is made. Paging then continues while the saved ultimonsu is
                // below the maxNSU of the last 138 page, with the same worked example as in the
                // CTe version.
                while (contador == 0 || (ParseNSU(pFilial_configuracao.ultimonsu) < MaxNSU))
                {
                    contador++;
                    System.Xml.XmlDocument XML = new System.Xml.XmlDocument();

                    distDFeInt oXmlNFe = GerarXmlNFe(pFilial, pFilial_configuracao);

                    string conteudoXML = oXmlNFe.Serialize();
                    XML.LoadXml(conteudoXML);

                    System.Xml.XmlDocument XMLRetorno = new System.Xml.XmlDocument();

                    log = string.Format("NFeDistribuicaoDFe Enviando solicitação para sefaz, CNPJ Filial: {0}.", pFilial.cnpj);
                    plog.GravarLog(enuTipoLog.Debug, this.ToString() + ".ExecuteConsultaSefazNFe", log, codigoServico: 12, grupo: pFilial.grupo, empresa: pFilial.empresa, filial: pFilial.codigo);
                    XMLRetorno.LoadXml(wsNFeDistribuicao.nfeDistDFeInteresse(XML).OuterXml);

                    retDistDFeInt strRetornoprocessarLoteResult;
                    try
                    {
                        if (ParametroSistema.gravarRetornoSefaz)
                        {
                            using (Repositorios.xmldistribuicaodfe_retornoRepositorio xmldistribuicaodfe_retRep = new Repositorios.xmldistribuicaodfe_retornoRepositorio(pTransacao.getContext()))
                            {
                                var xmldistribuicaodfe_ret = new Entidades.Repositorios.xmldistribuicaodfe_retorno();
                                xmldistribuicaodfe_ret.tipodocumento = 12;
                                xmldistribuicaodfe_ret.grupo = pFilial.grupo;
                                xmldistribuicaodfe_ret.empresa = pFilial.empresa;
                                xmldistribuicaodfe_ret.filial = pFilial.codigo;
                                xmldistribuicaodfe_ret.nsuconsulta = oXmlNFe.Item;
                                xmldistribuicaodfe_ret.xmlenvio = XML.InnerXml.ToString();
                                xmldistribuicaodfe_ret.xmlretorno = XMLRetorno.OuterXml;
                                xmldistribuicaodfe_ret.dtinc = DateTime.Now;
                                xmldistribuicaodfe_retRep.Incluir(xmldistribuicaodfe_ret);
                                xmldistribuicaodfe_retRep.SaveAll();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ExecuteConsultaSefazNFe.GravarXMLRetorno", grupo: pFilial.grupo, empresa: pFilial.empresa, filial: pFilial.codigo, exception: ex, informacaoAdicional: EventoWindowsLog, parametroInformacaoAdicional: EventoWindowsFonte);
                    }

                    strRetornoprocessarLoteResult = retDistDFeInt.Deserialize(XMLRetorno.OuterXml);

                    // On 656, the log text includes the ultNSU the service reported, or nothing if
                    // it sent none. ultimonsu is not changed, the CNPJ is paused, and only the
                    // date and message are written to the branch row.
                    if (strRetornoprocessarLoteResult.cStat == "656")
                    {
                        log = string.Format("NFeDistribuicaoDFe, CNPJ Filial: {0} cStat: {1}, xMotivo: {2}, Último NSU Consultado: {3}.", pFilial.cnpj, strRetornoprocessarLoteResult.cStat, strRetornoprocessarLoteResult.xMotivo, (string.IsNullOrEmpty(strRetornoprocessarLoteResult.ultNSU) ? "" : strRetornoprocessarLoteResult.ultNSU));
                        plog.GravarLog(enuTipoLog.Debug, this.ToString() + ".ExecuteConsultaSefazNFe", log, codigoServico: 12, grupo: pFilial.grupo, empresa: pFilial.empresa, filial: pFilial.codigo);

                        if (nfeUsoIndevidoPorCNPJ.ContainsKey(pFilial.cnpj))
                            nfeUsoIndevidoPorCNPJ[pFilial.cnpj] = DateTime.Now;
                        else
                            nfeUsoIndevidoPorCNPJ.Add(pFilial.cnpj, DateTime.Now);

                        using (Repositorios.filial_configuracaoRepositorio filialCofRep = new Repositorios.filial_configuracaoRepositorio(pTransacao.getContext()))
                        {
                            Entidades.Repositorios.filial_configuracao filial_config = filialCofRep.Find(pFilial.grupo, pFilial.empresa, pFilial.codigo);
                            filial_config.dtultimaconsultanfedfe4 = DateTime.Now;
                            filial_config.mensagemretornonfedfe4 = log;
                            filialCofRep.Atualizar(filial_config, "dtultimaconsultanfedfe4", "mensagemretornonfedfe4");
                            filialCofRep.SaveAll();
                        }
                        break;
                    }
                    else if (strRetornoprocessarLoteResult.cStat == "137")
                    {
                        log = string.Format("NFeDistribuicaoDFe, CNPJ Filial: {0}, cStat: {1}, xMotivo: {2}.", pFilial.cnpj, strRetornoprocessarLoteResult.cStat, strRetornoprocessarLoteResult.xMotivo);
                        plog.GravarLog(enuTipoLog.Warning, this.ToString() + ".ExecuteConsultaSefazNFe", log, codigoServico: 12, grupo: pFilial.grupo, empresa: pFilial.empresa, filial: pFilial.codigo);

                        if (nfeSemDocumentoPorCNPJ.ContainsKey(pFilial.cnpj))
                            nfeSemDocumentoPorCNPJ[pFilial.cnpj] = DateTime.Now;
                        else
                            nfeSemDocumentoPorCNPJ.Add(pFilial.cnpj, DateTime.Now);

                        using (Repositorios.filial_configuracaoRepositorio filialCofRep = new Repositorios.filial_configuracaoRepositorio(pTransacao.getContext()))
                        {
                            Entidades.Repositorios.filial_configuracao filial_config = filialCofRep.Find(pFilial.grupo, pFilial.empresa, pFilial.codigo);
                            filial_config.dtultimaconsultanfedfe4 = DateTime.Now;
                            filial_config.mensagemretornonfedfe4 = log;
                            filialCofRep.Atualizar(filial_config, "dtultimaconsultanfedfe4", "mensagemretornonfedfe4");
                            filialCofRep.SaveAll();
                        }
                        break;
                    }
                    else if (strRetornoprocessarLoteResult.cStat == "138")
                    {
                        log = string.Format("NFeDistribuicaoDFe, CNPJ Filial: {0} cStat: {1}, xMotivo: {2}.", pFilial.cnpj, strRetornoprocessarLoteResult.cStat, strRetornoprocessarLoteResult.xMotivo);
                        plog.GravarLog(enuTipoLog.Debug, this.ToString() + ".ExecuteConsultaSefazNFe", log, codigoServico: 12, grupo: pFilial.grupo, empresa: pFilial.empresa, filial: pFilial.codigo);

                        int totalImportados = 0;
                        string chaveacessoImportada = "";

                        foreach (retDistDFeIntLoteDistDFeIntDocZip docZip in strRetornoprocessarLoteResult.loteDistDFeInt.docZip)
                        {
                            RetornoImportarArquivoNFe ret = ImportarArquivoNFe(pFilial, docZip, pTransacao, plog);
                            if (ret.erro && ParametroSistema.pararExecucaoErroImportarXML)
                                return false;

                            if (ret.importado && !ret.evento)
                            {
                                totalImportados++;
                                chaveacessoImportada = string.IsNullOrEmpty(chaveacessoImportada) ? ret.chaveacesso : chaveacessoImportada + ", " + ret.chaveacesso;
                            }
                        }

                        if (totalImportados > 0)
                        {
                            log = string.Format("NFeDistribuicaoDFe, CNPJ Filial: {0}, Total XML Importados: {1}, ChaveAcesso: {2}.", pFilial.cnpj, totalImportados.ToString(), chaveacessoImportada);
                            plog.GravarLog(enuTipoLog.Debug, this.ToString() + ".ExecuteConsultaSefazNFe", log, codigoServico: 12, grupo: pFilial.grupo, empresa: pFilial.empresa, filial: pFilial.codigo);
                        }

                        // The saved message is the last log text: the import summary when
                        // something was imported, otherwise the 138 status line.
                        using (Repositorios.filial_configuracaoRepositorio filialCofRep = new Repositorios.filial_configuracaoRepositorio(pTransacao.getContext()))
                        {
                            Entidades.Repositorios.filial_configuracao filial_config = filialCofRep.Find(pFilial.grupo, pFilial.empresa, pFilial.codigo);
                            filial_config.ultimonsu = strRetornoprocessarLoteResult.ultNSU;
                            filial_config.dtultimaconsultanfedfe4 = DateTime.Now;
                            filial_config.mensagemretornonfedfe4 = log;
                            filialCofRep.Atualizar(filial_config, "ultimonsu", "dtultimaconsultanfedfe4", "mensagemretornonfedfe4");
                            filialCofRep.SaveAll();
                        }

                        pFilial_configuracao.ultimonsu = strRetornoprocessarLoteResult.ultNSU;
                        MaxNSU = ParseNSU(strRetornoprocessarLoteResult.maxNSU);
                    }
                    else
                    {
                        // Other codes are logged as warnings and saved to the branch row. Paging
                        // stops with ultimonsu unchanged and no pause, so the next sweep tries
                        // again.
                        log = string.Format("NFeDistribuicaoDFe, CNPJ Filial: {0}, cStat: {1}, xMotivo: {2}.", pFilial.cnpj, strRetornoprocessarLoteResult.cStat, strRetornoprocessarLoteResult.xMotivo);
                        plog.GravarLog(enuTipoLog.Warning, this.ToString() + ".ExecuteConsultaSefazNFe", log, codigoServico: 12, grupo: pFilial.grupo, empresa: pFilial.empresa, filial: pFilial.codigo);

                        using (Repositorios.filial_configuracaoRepositorio filialCofRep = new Repositorios.filial_configuracaoRepositorio(pTransacao.getContext()))
                        {
                            Entidades.Repositorios.filial_configuracao filial_config = filialCofRep.Find(pFilial.grupo, pFilial.empresa, pFilial.codigo);
                            filial_config.dtultimaconsultanfedfe4 = DateTime.Now;
                            filial_config.mensagemretornonfedfe4 = log;
                            filialCofRep.Atualizar(filial_config, "dtultimaconsultanfedfe4", "mensagemretornonfedfe4");
                            filialCofRep.SaveAll();
                        }
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ExecuteConsultaSefazNFe", exception: ex, informacaoAdicional: EventoWindowsLog, parametroInformacaoAdicional: EventoWindowsFonte, codigoServico: 12, grupo: pFilial.grupo, empresa: pFilial.empresa, filial: pFilial.codigo);
            }
            return true;
        }

        /// <summary>
        /// Builds the NFe request the same way as GerarXmlCTe, but with TVerDistDFe.Item101 and
        /// ultimonsu. The 15-character NSU rule is the same, so an empty ultimonsu asks from
        /// fifteen zeros.
        /// </summary>
        private distDFeInt GerarXmlNFe(Entidades.Repositorios.filial pFilial, Entidades.Repositorios.filial_configuracao pFilial_configuracao)
        {
            distDFeInt oNFe = new distDFeInt();
            distDFeIntDistNSU oConsNSU = new distDFeIntDistNSU();

            oNFe.versao = TVerDistDFe.Item101;
            oNFe.tpAmb = ParametroSistema.ambienteEmissao == "producao" ? TAmb.Item1 : TAmb.Item2;
            oNFe.cUFAutor = (TCodUfIBGE)Enum.Parse(typeof(TCodUfIBGE), "Item" + GetCodigoIBGE_UF(pFilial.uf).ToString());
            oNFe.Item = pFilial.cnpj;

            if (string.IsNullOrEmpty(pFilial_configuracao.ultimonsu))
            {
                oConsNSU.ultNSU = "000000000000000";
            }
            else
            {
                oConsNSU.ultNSU = (pFilial_configuracao.ultimonsu.LPad(15, '0'));
            }
            oNFe.Item1 = oConsNSU;

            return oNFe;
        }

        /// <summary>
        /// Imports one NFe docZip through a temp file under TEMP/NFE&lt;yyyyMMddHHmmss&gt;. It
        /// makes two early checks the CTe path does not: an empty gunzip result and an XML load
        /// failure each return erro true, with removepasta still false so the folder is cleaned.
        /// After GravarXmlDistribucaoDFeNFe records the entry, RESNFE summaries go to
        /// IncluirManifestacaoDestinatario and PROCEVENTONFE events to
        /// ImportarDadosCancelamentoNFe. PROCNFE documents are stored in xmldocumentoeletronico,
        /// and other schemas are logged and ignored.
        /// </summary>
        private RetornoImportarArquivoNFe ImportarArquivoNFe(Entidades.Repositorios.filial pFilial, retDistDFeIntLoteDistDFeIntDocZip pRetdistdfeintlotedistdfeintdoczip, Transacao pTransacao, LogIncluir plog)
        {
            RetornoImportarArquivoNFe result = new RetornoImportarArquivoNFe();
            result.erro = false;
            result.importado = false;
            result.evento = false;

            CultureInfo cultureInfo = new CultureInfo("pt-BR");
            bool removepasta = false;
            // The NSU names the temp file, so each docZip on a page writes its own file name, even
            // when several calls share a folder within one second.
            string nomearquivo = pRetdistdfeintlotedistdfeintdoczip.NSU + ".xml";
            string pasta = AppDomain.CurrentDomain.BaseDirectory.ToString() + "TEMP/NFE" + DateTime.Now.ToString("yyyyMMddHHmmss", cultureInfo);

            try
            {
                Repositorio.Util.Arquivo.CreateFolder(pasta);
                Repositorio.Util.Arquivo.ExcluirArquivo(System.IO.Path.Combine(pasta, nomearquivo));
                byte[] decompress = Decompress(pRetdistdfeintlotedistdfeintdoczip.Value);

                if (decompress == null || decompress.Length == 0)
                {
                    string mensagemLog2 = string.Format("Não foi possível descompactar corretamente o xml. NSU: {0}", pRetdistdfeintlotedistdfeintdoczip.NSU);
                    plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ImportarArquivoNFe", mensagemLog2, codigoServico: 12, grupo: pFilial.grupo, empresa: pFilial.empresa, filial: pFilial.codigo);
                    result.erro = true;
                    return result;
                }

                System.IO.File.WriteAllBytes(System.IO.Path.Combine(pasta, nomearquivo), decompress);

                foreach (string RowArquivo in System.IO.Directory.GetFiles(pasta, nomearquivo))
                {
                    System.Xml.XmlDocument pxml = new System.Xml.XmlDocument();
                    try
                    {
                        // Load errors are caught here so they are logged with the NSU and the
                        // exception message. The method returns erro true with removepasta false,
                        // so the folder is still deleted.
                        pxml.Load(RowArquivo);
                    }
                    catch (Exception ex)
                    {
                        string mensagemLog2 = string.Format("Erro ao carregar XML. NSU: {0} Erro: {1}", pRetdistdfeintlotedistdfeintdoczip.NSU, ex.Message);
                        plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ImportarArquivoNFe", mensagemLog2, codigoServico: 12, grupo: pFilial.grupo, empresa: pFilial.empresa, filial: pFilial.codigo);
                        result.erro = true;
                        return result;
                    }

                    GravarXmlDistribucaoDFeNFe(pFilial, pRetdistdfeintlotedistdfeintdoczip, pxml, pTransacao, plog);

                    // RESNFE is tested first. A summary is never stored as a document, and the
                    // result is erro false and importado false, whatever
                    // IncluirManifestacaoDestinatario did.
                    if (pRetdistdfeintlotedistdfeintdoczip.schema.ToUpper().Contains("RESNFE"))
                    {
                        //Processar manifestação do destinatário
                        IncluirManifestacaoDestinatario(pFilial, pxml, pTransacao, plog);

                        string mensagemLog = string.Format("Gerado manifestação destinatário, NSU: {0}, schema: {1}.", pRetdistdfeintlotedistdfeintdoczip.NSU, pRetdistdfeintlotedistdfeintdoczip.schema);
                        plog.GravarLog(enuTipoLog.Debug, this.ToString() + ".ImportarArquivoNFe", mensagemLog, codigoServico: 12, grupo: pFilial.grupo, empresa: pFilial.empresa, filial: pFilial.codigo);

                        result.erro = false;
                        return result;
                    }

                    if (!pRetdistdfeintlotedistdfeintdoczip.schema.ToUpper().Contains("PROCNFE") && !pRetdistdfeintlotedistdfeintdoczip.schema.ToUpper().Contains("PROCEVENTONFE"))
                    {
                        string mensagemLog = string.Format("Tipo de xml não é importado, NSU: {0}, schema: {1}.", pRetdistdfeintlotedistdfeintdoczip.NSU, pRetdistdfeintlotedistdfeintdoczip.schema);
                        plog.GravarLog(enuTipoLog.Debug, this.ToString() + ".ImportarArquivoNFe", mensagemLog, codigoServico: 12, grupo: pFilial.grupo, empresa: pFilial.empresa, filial: pFilial.codigo);
                        result.erro = false;
                        return result;
                    }
                    else if (pRetdistdfeintlotedistdfeintdoczip.schema.ToUpper().Contains("PROCEVENTONFE"))
                    {
                        RetornoImportarArquivoNFe ret = ImportarDadosCancelamentoNFe(pFilial, pxml, pRetdistdfeintlotedistdfeintdoczip.NSU, pRetdistdfeintlotedistdfeintdoczip, pTransacao, plog);
                        if (ret.erro)
                            removepasta = true;
                        return ret;
                    }
                    else
                    {
                        System.Xml.XmlNode tagPrincipal = pxml.GetElementsByTagName("infNFe")[0];
                        if (tagPrincipal == null)
                        {
                            string mensagemLog = string.Format("Não foi possível obter a tag principal do xml, NSU: {0}, conteúdo: {1}.", pRetdistdfeintlotedistdfeintdoczip.NSU, pxml.InnerXml.ToString());
                            plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ImportarArquivoNFe", mensagemLog, codigoServico: 12, grupo: pFilial.grupo, empresa: pFilial.empresa, filial: pFilial.codigo);
                            removepasta = true;
                            result.erro = true;
                            return result;
                        }
                        int tipodocumento = 12; //NFe
                        string versaolayout = tagPrincipal.Attributes["versao"].Value;
                        string chaveacesso = tagPrincipal.Attributes["Id"].Value;
                        chaveacesso = chaveacesso.Replace("NFe", "");

                        // The emitter id is taken from emit/CNPJ, or from emit/CPF when there is
                        // no CNPJ node; both are searched from the document root because of '//'.
                        // If neither exists, InnerXml is read on null, which throws, and the catch
                        // returns erro true.
                        var tagdestCNPJ = tagPrincipal.SelectSingleNode("//*[local-name()='emit']/*[local-name()='CNPJ']");
                        if (tagdestCNPJ == null)
                            tagdestCNPJ = tagPrincipal.SelectSingleNode("//*[local-name()='emit']/*[local-name()='CPF']");
                           
                        string cnpjcpfcodigoemissor = tagdestCNPJ.InnerXml.ToString();

                        if (string.IsNullOrEmpty(chaveacesso))
                        {
                            string mensagemLog = string.Format("Não foi possível obter a chave de acesso do xml, NSU: {0}, conteúdo: {1}.", pRetdistdfeintlotedistdfeintdoczip.NSU, pxml.InnerXml.ToString());
                            plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ImportarArquivoNFe", mensagemLog, codigoServico: 12, grupo: pFilial.grupo, empresa: pFilial.empresa, filial: pFilial.codigo);
                            removepasta = true;
                            result.erro = true;
                            return result;
                        }
                        if (string.IsNullOrEmpty(versaolayout))
                        {
                            string mensagemLog = string.Format("Não foi possível obter a versão do layout do xml, NSU: {0}, chaveacesso: {1}, conteúdo: {2}.", pRetdistdfeintlotedistdfeintdoczip.NSU, chaveacesso, pxml.InnerXml.ToString());
                            plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ImportarArquivoNFe", mensagemLog, codigoServico: 12, grupo: pFilial.grupo, empresa: pFilial.empresa, filial: pFilial.codigo);
                            removepasta = true;
                            result.erro = true;
                            return result;
                        }
                        if (string.IsNullOrEmpty(cnpjcpfcodigoemissor))
                        {
                            string mensagemLog = string.Format("Não foi possível obter o cnpj do emissor do xml, NSU: {0}, chaveacesso: {1}, conteúdo: {2}.", pRetdistdfeintlotedistdfeintdoczip.NSU, chaveacesso, pxml.InnerXml.ToString());
                            plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ImportarArquivoNFe", mensagemLog, codigoServico: 12, grupo: pFilial.grupo, empresa: pFilial.empresa, filial: pFilial.codigo);
                            removepasta = true;
                            result.erro = true;
                            return result;
                        }

                        using (Repositorios.xmldocumentoeletronicoRepositorio xmldocumentoeletronicoRep = new Repositorios.xmldocumentoeletronicoRepositorio(pTransacao.getContext()))
                        {
                            //Verifica se já foi incluído o documento
                            if (xmldocumentoeletronicoRep.Get(x => x.chaveacesso == chaveacesso).FirstOrDefault() == null)
                            {
                                // Same backslash handling as the CTe path under
                                // CaracteresEspeciaisUnicode: a single '\' is doubled, and an
                                // existing '\\' is left as two.
                                string xmlConteudo = pxml.InnerXml.ToString();
                                if (ParametroSistema.CaracteresEspeciaisUnicode)
                                {
                                    xmlConteudo = xmlConteudo.Replace(@"\", @"\\");
                                    xmlConteudo = xmlConteudo.Replace(@"\\\\", @"\\");
                                }

                                Entidades.Repositorios.xmldocumentoeletronico xmldocumentoeletronico = new Entidades.Repositorios.xmldocumentoeletronico();
                                xmldocumentoeletronico.grupo = pFilial.grupo;
                                xmldocumentoeletronico.empresa = pFilial.empresa;
                                xmldocumentoeletronico.filial = pFilial.codigo;

                                xmldocumentoeletronico.sequencia = new Repositorio.DAL.Funcoes.fnc_sequenceFuncao(pTransacao.getContext()).Executar("xmldocumentoeletronico", pFilial.grupo, pFilial.empresa, pFilial.codigo);

                                xmldocumentoeletronico.dtinc = DateTime.Now;
                                xmldocumentoeletronico.tipodocumento = tipodocumento;
                                xmldocumentoeletronico.cnpjcpfcodigoemissor = cnpjcpfcodigoemissor;
                                xmldocumentoeletronico.versaolayout = versaolayout;
                                xmldocumentoeletronico.chaveacesso = chaveacesso;
                                xmldocumentoeletronico.conteudoxml = xmlConteudo;
                                xmldocumentoeletronico.tipoinclusao = ParametroSistema.TipoInclusao_XmlDocumentoEletronico;
                                xmldocumentoeletronico.operacao = (short)Entidades.Repositorios.xmldocumentoeletronico.enumOperacao.Entrada;
                                xmldocumentoeletronico.geradodocumentoidee = (int)Entidades.Repositorios.xmldocumentoeletronico.enumGeradoDocumentoIDEE.Nao;
                                xmldocumentoeletronico.cancelardocumentoidee = (int)Entidades.Repositorios.xmldocumentoeletronico.enumCancelarDocumentoIDEE.Nao;
                                xmldocumentoeletronicoRep.Adicionar(xmldocumentoeletronico);
                                xmldocumentoeletronicoRep.SaveAll();

                                // Same late-cancellation pairing as in ImportarArquivoCTe: an
                                // earlier stored '110111' event for this key is applied through
                                // ImportarDadosCancelamentoNFe, with no docZip.
                                using (Repositorios.xmldistribuicaodfeRepositorio xmldistribuicaodfeRep = new Repositorios.xmldistribuicaodfeRepositorio(pTransacao.getContext()))
                                {
                                    var xmldistribuicaodfe = xmldistribuicaodfeRep.Get(x=> x.chaveacesso == chaveacesso && x.tipoevento == "110111").FirstOrDefault();
                                    if (xmldistribuicaodfe != null)
                                    {
                                        var xml = new System.Xml.XmlDocument();
                                        xml.LoadXml(xmldistribuicaodfe.conteudoxml);
                                        ImportarDadosCancelamentoNFe(pFilial, xml, xmldistribuicaodfe.nsu, null, pTransacao, plog);
                                    }
                                }

                                result.importado = true;
                                result.chaveacesso = chaveacesso;

                                return result;
                            }
                            else
                            {
                                string mensagemLog = string.Format("Xml já importado, NSU: {0}, chaveacesso: {1}, arquivo: {2}.", pRetdistdfeintlotedistdfeintdoczip.NSU, chaveacesso, RowArquivo);
                                plog.GravarLog(enuTipoLog.Debug, this.ToString() + ".ImportarArquivoNFe", mensagemLog, codigoServico: 12, grupo: pFilial.grupo, empresa: pFilial.empresa, filial: pFilial.codigo);
                                result.erro = false;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception that reaches here, such as a missing versao or Id attribute, is
                // logged with the NSU. removepasta is set, so the temp file is kept.
                string mensagemLog = string.Format("Erro ao carregar xml. NSU: {0}", pRetdistdfeintlotedistdfeintdoczip.NSU);
                plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ImportarArquivoNFe", mensagemLog, grupo: pFilial.grupo, empresa: pFilial.empresa, filial: pFilial.codigo, exception: ex, informacaoAdicional: EventoWindowsLog, parametroInformacaoAdicional: EventoWindowsFonte);
                removepasta = true;
                result.erro = true;
            }
            finally
            {
                // As in the CTe path, the temp folder is deleted only while removepasta is false.
                // A failure while deleting is logged with the NSU and not thrown.
                try
                {
                    if (!removepasta)
                    {
                        if (System.IO.Directory.Exists(pasta))
                        {
                            foreach (string ArquivoRow in System.IO.Directory.GetFiles(pasta, "*.*"))
                                Repositorio.Util.Arquivo.ExcluirArquivo(ArquivoRow);
                            System.IO.Directory.Delete(pasta);
                        }
                    }
                }
                catch (Exception ex)
                {
                    string mensagemLog = string.Format("Não foi possível remover o xml da pasta temporária. NSU: {0}", pRetdistdfeintlotedistdfeintdoczip.NSU);
                    plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ImportarArquivoNFe", mensagemLog, grupo: pFilial.grupo, empresa: pFilial.empresa, filial: pFilial.codigo, exception: ex, informacaoAdicional: EventoWindowsLog, parametroInformacaoAdicional: EventoWindowsFonte);
                }
            }

            return result;
        }

        /// <summary>
        /// Public NFe counterpart of ImportarDadosCancelamentoCTe. For tpEvento '110111' it reads
        /// chNFe, dhEvento, detEvento/xJust and detEvento/nProt, updates the stored document's
        /// cancellation columns and calls XMLCancelamento.GravarXMLCancelamento. Other event types
        /// return all flags false, and missing data returns erro true. If the document is not
        /// stored yet and a docZip was passed, the event XML is kept for later pairing. Logs here
        /// carry no codigoServico, and the success log has no branch fields.
        /// </summary>
        public RetornoImportarArquivoNFe ImportarDadosCancelamentoNFe(Entidades.Repositorios.filial pFilial, System.Xml.XmlDocument pXML, string pNSU, retDistDFeIntLoteDistDFeIntDocZip pRetdistdfeintlotedistdfeintdoczip, Transacao pTransacao, LogIncluir plog)
        {
            System.Globalization.CultureInfo culturaInfo = new System.Globalization.CultureInfo("pt-BR");
            RetornoImportarArquivoNFe result = new RetornoImportarArquivoNFe();
            result.erro = false;
            result.importado = false;
            result.evento = false;

            var tagPrincipal = pXML.GetElementsByTagName("infEvento")[0];
            
            if (tagPrincipal == null)
            {
                string mensagemLog = string.Format("Não foi possível obter a tag principal do xml, NSU: {0}, conteúdo: {1}.", pNSU, pXML.InnerXml.ToString());
                plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ImportarDadosCancelamentoNFe", mensagemLog, grupo: pFilial.grupo, empresa: pFilial.empresa, filial: pFilial.codigo);
                result.erro = true;
                return result;
            }

            var tagtpEvento = tagPrincipal.SelectSingleNode("//*[local-name()='tpEvento']");
            string tptpEvento = "";
            if (tagtpEvento != null)
                tptpEvento = tagtpEvento.InnerXml.ToString();
            if (tptpEvento == "110111")
            {
                System.Xml.XmlNode tagchNFe = tagPrincipal.SelectSingleNode("//*[local-name()='chNFe']");
                string chaveacesso = tagchNFe.InnerXml.ToString();
                if (string.IsNullOrEmpty(chaveacesso))
                {
                    string mensagemLog = string.Format("Não foi possível obter a chave de acesso do xml, NSU: {0}, conteúdo: {1}.", pNSU, pXML.InnerXml.ToString());
                    plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ImportarDadosCancelamentoNFe", mensagemLog, grupo: pFilial.grupo, empresa: pFilial.empresa, filial: pFilial.codigo);
                    result.erro = true;
                    return result;
                }

                System.Xml.XmlNode tagdhEvento = tagPrincipal.SelectSingleNode("//*[local-name()='dhEvento']");
                DateTime? dtevento = null;
                if (tagdhEvento != null)
                {
                    // The regex captures the first 19-character date-time. A dhEvento ending in
                    // '-03:00' parses to the same clock time with the offset dropped.
                    System.Text.RegularExpressions.Regex rgx = new System.Text.RegularExpressions.Regex(@"(\d{4}-\d{2}-\d{2}T\d{2}:\d{2}:\d{2})", System.Text.RegularExpressions.RegexOptions.Compiled);
                    System.Text.RegularExpressions.Match match = rgx.Match(tagdhEvento.InnerText.ToString());

                    if (match.Success)
                    {
                        try
                        {
                            dtevento = DateTime.ParseExact(match.Groups[1].Value, @"yyyy-MM-dd'T'HH:mm:ss", culturaInfo);
                        }
                        catch (Exception) { }
                    }
                }
                if (dtevento == null)
                {
                    string mensagemLog = string.Format("Não foi possível obter a data do evento de cancelamento, NSU: {0}, conteúdo: {1}.", pNSU, pXML.InnerXml.ToString());
                    plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ImportarDadosCancelamentoNFe", mensagemLog, grupo: pFilial.grupo, empresa: pFilial.empresa, filial: pFilial.codigo);
                    result.erro = true;
                    return result;
                }

                var tagxJust = tagPrincipal.SelectSingleNode("//*[local-name()='detEvento']/*[local-name()='xJust']");
                string motivocancelamento = "";
                if (tagxJust != null)
                {
                    motivocancelamento = tagxJust.InnerXml.ToString();
                }
                if (string.IsNullOrEmpty(motivocancelamento))
                {
                    string mensagemLog = string.Format("Não foi possível obter a justificafiva do cancelamento, NSU: {0}, conteúdo: {1}.", pNSU, pXML.InnerXml.ToString());
                    plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ImportarDadosCancelamentoNFe", mensagemLog, grupo: pFilial.grupo, empresa: pFilial.empresa, filial: pFilial.codigo);
                    result.erro = true;
                    return result;
                }

                var tagnProt = tagPrincipal.SelectSingleNode("//*[local-name()='detEvento']/*[local-name()='nProt']");
                long nProt = 0;
                if (tagnProt != null)
                {
                    nProt = ParseNSU(tagnProt.InnerXml.ToString());
                }
                // ParseNSU returns 0 for missing, non-numeric or overflowing text, and 0 is
                // rejected here as having no protocol.
                if (nProt == 0)
                {
                    string mensagemLog = string.Format("Não foi possível obter o número do protocolo do cancelamento, NSU: {0}, conteúdo: {1}.", pNSU, pXML.InnerXml.ToString());
                    plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ImportarDadosCancelamentoNFe", mensagemLog, grupo: pFilial.grupo, empresa: pFilial.empresa, filial: pFilial.codigo);
                    result.erro = true;
                    return result;
                }

                using (Repositorios.xmldocumentoeletronicoRepositorio xmldocumentoeletronicoRep = new Repositorios.xmldocumentoeletronicoRepositorio(pTransacao.getContext()))
                {
                    var xmldocumentoeletronico = xmldocumentoeletronicoRep.Get(x => x.chaveacesso == chaveacesso).FirstOrDefault();
                    if (xmldocumentoeletronico != null)
                    {
                        xmldocumentoeletronico.dtalt = DateTime.Now;
                        xmldocumentoeletronico.dtcancelamento = dtevento;
                        xmldocumentoeletronico.numeroprotocolocancelamento = nProt;
                        xmldocumentoeletronico.motivocancelamento = motivocancelamento;
                        xmldocumentoeletronicoRep.Atualizar(xmldocumentoeletronico, "dtalt", "dtcancelamento", "numeroprotocolocancelamento", "motivocancelamento");
                        xmldocumentoeletronicoRep.SaveAll();
                        result.importado = true;
                        result.evento = true;
                        result.chaveacesso = chaveacesso;

                        result.erro = false;
                        string mensagemLog = string.Format("Inclusão de xml de cancelamento: {0}, conteúdo: {1}.", chaveacesso, pXML.InnerXml.ToString());
                        plog.GravarLog(enuTipoLog.Debug, this.ToString() + ".ImportarDadosCancelamentoNFe", mensagemLog);

                        XMLCancelamento.GravarXMLCancelamento(pTransacao, pXML, chaveacesso, plog);

                        return result;
                    }
                    else
                    {
                        // GravarXmlDistribucaoDFeNFe has already inserted the row for this NSU
                        // with pIgnorarParametroServico false. This second call takes its update
                        // branch and fills conteudoxml if it is empty, so the later PROCNFE import
                        // can load the event XML.
                        if (pRetdistdfeintlotedistdfeintdoczip != null)
                        {
                            GravarXmlDistribucaoDFeNFe(pFilial, pRetdistdfeintlotedistdfeintdoczip, pXML, pTransacao, plog, true);
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Gunzips a byte array with GZipStream, copying through a 4096-byte buffer until Read
        /// returns 0, and returns everything read. Empty decompressed content gives an empty array.
        /// Input that is not valid gzip throws to the caller, whose catch logs it. All three
        /// streams are disposed by the using statements.
        /// </summary>
        public byte[] Decompress(byte[] data)
        {
            using (System.IO.MemoryStream input = new System.IO.MemoryStream(data))
            using (System.IO.Compression.GZipStream gzipStream = new System.IO.Compression.GZipStream(input, System.IO.Compression.CompressionMode.Decompress))
            using (System.IO.MemoryStream output = new System.IO.MemoryStream())
            {
                byte[] buffer = new byte[4096];
                int bytesRead;

                while ((bytesRead = gzipStream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    output.Write(buffer, 0, bytesRead);
                }

                return output.ToArray();
            }
        }

        /// <summary>
        /// NFe version of GravarXmlDistribucaoDFeCTe, storing four schema kinds, tested in this
        /// order with the first match winning. PROCNFE takes key and version from infNFe. RESNFE
        /// takes the version from resNFe and the key from chNFe. PROCEVENTONFE takes the version
        /// from evento and tpEvento and chNFe from infEvento. RESEVENTO takes all three from
        /// resEvento. The CNPJ/NSU dedupe, the conteudoxml rule and the filling of an empty
        /// conteudoxml when pIgnorarParametroServico is true match the CTe version.
        /// </summary>
        private void GravarXmlDistribucaoDFeNFe(Entidades.Repositorios.filial pFilial, retDistDFeIntLoteDistDFeIntDocZip retdistdfeintlotedistdfeintdoczip, System.Xml.XmlDocument XML, Transacao pTransacao, LogIncluir plog, bool pIgnorarParametroServico = false)
        {
            try
            {
                if (retdistdfeintlotedistdfeintdoczip.schema.ToUpper().Contains("PROCNFE")
                    || retdistdfeintlotedistdfeintdoczip.schema.ToUpper().Contains("RESNFE")
                    || retdistdfeintlotedistdfeintdoczip.schema.ToUpper().Contains("PROCEVENTONFE")
                    || retdistdfeintlotedistdfeintdoczip.schema.ToUpper().Contains("RESEVENTO"))
                {
                    //Salva o xml na tabela xmldistribuicaodfe
                    Repositorios.xmldistribuicaodfeRepositorio xmldistribuicaodfeRep = new Repositorios.xmldistribuicaodfeRepositorio(pTransacao.getContext());
                    var xmldistribuicaodfe = new Entidades.Repositorios.xmldistribuicaodfe();
                    //Verifica se já foi incluído o documento
                    if (xmldistribuicaodfeRep.Find(pFilial.cnpj, retdistdfeintlotedistdfeintdoczip.NSU) == null)
                    {
                        string chaveacesso = "";
                        string versaolayout = "";
                        string tipoevento = "";
                        if (retdistdfeintlotedistdfeintdoczip.schema.ToUpper().Contains("PROCNFE"))
                        {
                            System.Xml.XmlNode tagPrincipal = XML.GetElementsByTagName("infNFe")[0];
                            if (tagPrincipal != null)
                            {
                                versaolayout = tagPrincipal.Attributes["versao"].Value;
                                chaveacesso = tagPrincipal.Attributes["Id"].Value;
                                chaveacesso = chaveacesso.Replace("NFe", "");
                            }
                        }
                        else if (retdistdfeintlotedistdfeintdoczip.schema.ToUpper().Contains("RESNFE"))
                        {
                            System.Xml.XmlNode tagPrincipal = XML.GetElementsByTagName("resNFe")[0];
                            if (tagPrincipal != null)
                            {
                                versaolayout = tagPrincipal.Attributes["versao"].Value;

                                var tagchNFe = tagPrincipal.SelectSingleNode("//*[local-name()='chNFe']");
                                if (tagchNFe != null)
                                    chaveacesso = tagchNFe.InnerXml.ToString();
                            }
                        }
                        else if (retdistdfeintlotedistdfeintdoczip.schema.ToUpper().Contains("PROCEVENTONFE"))
                        {
                            System.Xml.XmlNode tagPrincipalEvento = XML.GetElementsByTagName("evento")[0];
                            if (tagPrincipalEvento != null)
                            {
                                versaolayout = tagPrincipalEvento.Attributes["versao"].Value;
                            }

                            System.Xml.XmlNode tagPrincipal = XML.GetElementsByTagName("infEvento")[0];
                            if (tagPrincipal != null)
                            {
                                var tagtpEvento = tagPrincipal.SelectSingleNode("//*[local-name()='tpEvento']");
                                if (tagtpEvento != null)
                                    tipoevento = tagtpEvento.InnerXml.ToString();

                                var tagchNFe = tagPrincipal.SelectSingleNode("//*[local-name()='chNFe']");
                                if (tagchNFe != null)
                                    chaveacesso = tagchNFe.InnerXml.ToString();
                            }
                        }
                        else if (retdistdfeintlotedistdfeintdoczip.schema.ToUpper().Contains("RESEVENTO"))
                        {
                            System.Xml.XmlNode tagPrincipalEvento = XML.GetElementsByTagName("resEvento")[0];
                            if (tagPrincipalEvento != null)
                            {
                                versaolayout = tagPrincipalEvento.Attributes["versao"].Value;
                            
                                // '//' in these lookups searches the whole document, so the first
                                // tpEvento and chNFe anywhere are taken, not only those inside
                                // resEvento.
                                var tagtpEvento = tagPrincipalEvento.SelectSingleNode("//*[local-name()='tpEvento']");
                                if (tagtpEvento != null)
                                    tipoevento = tagtpEvento.InnerXml.ToString();

                                var tagchNFe = tagPrincipalEvento.SelectSingleNode("//*[local-name()='chNFe']");
                                if (tagchNFe != null)
                                    chaveacesso = tagchNFe.InnerXml.ToString();
                            }
                        }

                        xmldistribuicaodfe.tipodocumento = (int)Entidades.Repositorios.xmldistribuicaodfe.enumTipoDocumento.NFe;
                        xmldistribuicaodfe.cnpjcpf = pFilial.cnpj;
                        xmldistribuicaodfe.nsu = retdistdfeintlotedistdfeintdoczip.NSU;
                        xmldistribuicaodfe.nomeschema = retdistdfeintlotedistdfeintdoczip.schema;
                        xmldistribuicaodfe.chaveacesso = chaveacesso;
                        xmldistribuicaodfe.versaolayout = versaolayout;
                        xmldistribuicaodfe.tipoevento = tipoevento;
                        if (ParametroSistema.xmldistribuicaodfe_salvar_nfe | pIgnorarParametroServico)
                            xmldistribuicaodfe.conteudoxml = XML.InnerXml.ToString();
                        xmldistribuicaodfe.dtinc = DateTime.Now;

                        xmldistribuicaodfeRep.Adicionar(xmldistribuicaodfe);
                        xmldistribuicaodfeRep.SaveAll();
                    }
                    else if (pIgnorarParametroServico)
                    {
                        var existente = xmldistribuicaodfeRep.Find(pFilial.cnpj, retdistdfeintlotedistdfeintdoczip.NSU);
                        if (string.IsNullOrEmpty(existente.conteudoxml))
                        {
                            existente.conteudoxml = XML.InnerXml.ToString();
                            xmldistribuicaodfeRep.Atualizar(existente, "conteudoxml");
                            xmldistribuicaodfeRep.SaveAll();
                        }
                    }
                    xmldistribuicaodfeRep.Dispose();
                }
            }
            catch (Exception ex)
            {
                plog.GravarLog(enuTipoLog.Error, this.ToString() + ".GravarXmlDistribucaoDFeNFe", exception: ex, informacaoAdicional: EventoWindowsLog, parametroInformacaoAdicional: EventoWindowsFonte, codigoServico: 12, grupo: pFilial.grupo, empresa: pFilial.empresa, filial: pFilial.codigo);
            }
        }

        /// <summary>
        /// Signs pXmlAssinar at pTagAssinar with the certificate found by serial, through
        /// AssinaturaDigital.AssinaDocumento with TipoAssinatura.Modelo4 and autoAjusta true, and
        /// returns the signed document. Before signing, it logs the certificate, the tag and the
        /// whole XML at Warning level.
        /// </summary>
        private System.Xml.XmlDocument AssinarXML(System.Xml.XmlDocument pXmlAssinar, string pTagAssinar, string pSerialCertificadoDigital, LogIncluir plog)
        {
            Repositorio.Util.AssinaturaDigital oAD = new Repositorio.Util.AssinaturaDigital();
            System.Security.Cryptography.X509Certificates.X509Certificate2 x509Cert = Repositorio.Util.CertificadoDigital.GetCertificado(pSerialCertificadoDigital);

            string log = string.Format("Chama metodo assinaturaDigital.\\n {0} \\nURI: {1} \\nXML:\\n {2}", x509Cert, pTagAssinar, pXmlAssinar.InnerXml);
            plog.GravarLog(enuTipoLog.Warning, this.ToString() + ".AssinarXML", log);

            System.Xml.XmlDocument signedXML = oAD.AssinaDocumento(x509Cert, pTagAssinar, pXmlAssinar, asinaturaTipo: Repositorio.Util.TipoAssinatura.Modelo4, autoAjusta: true);
            
            return signedXML;
        }

        /// <summary>
        /// Lenient long parse used for NSUs and protocol numbers. Leading zeros are accepted, so
        /// '000000000000150' gives 150. Null, empty, non-numeric or overflowing text gives 0, which
        /// callers treat as the start of paging or as missing.
        /// </summary>
        private long ParseNSU(string nsu)
        {
            long nsuRetorno = 0;
            long.TryParse(nsu, out nsuRetorno);
            return nsuRetorno;
        }

        /// <summary>
        /// Maps a two-letter Brazilian state abbreviation to its IBGE numeric code for cUFAutor;
        /// for example, 'RJ' gives 33. Matching is exact and case-sensitive, so any other value,
        /// including lower case or null, returns 0.
        /// </summary>
        private int GetCodigoIBGE_UF(string pUF)
        {
            int ret = 0;
            switch (pUF)
            {
                case "RO": ret = 11; break;
                case "AC": ret = 12; break;
                case "AM": ret = 13; break;
                case "RR": ret = 14; break;
                case "PA": ret = 15; break;
                case "AP": ret = 16; break;
                case "TO": ret = 17; break;
                case "MA": ret = 21; break;
                case "PI": ret = 22; break;
                case "CE": ret = 23; break;
                case "RN": ret = 24; break;
                case "PB": ret = 25; break;
                case "PE": ret = 26; break;
                case "AL": ret = 27; break;
                case "SE": ret = 28; break;
                case "BA": ret = 29; break;
                case "MG": ret = 31; break;
                case "ES": ret = 32; break;
                case "RJ": ret = 33; break;
                case "SP": ret = 35; break;
                case "PR": ret = 41; break;
                case "SC": ret = 42; break;
                case "RS": ret = 43; break;
                case "MS": ret = 50; break;
                case "MT": ret = 51; break;
                case "GO": ret = 52; break;
                case "DF": ret = 53; break;
            }

            return ret;
        }

        /// <summary>
        /// Passes a RESNFE summary XML to the database function
        /// fnc_manifestacaodestinatario_incluir for the branch, with tpAmb 1 for 'producao' and 2
        /// otherwise. It does nothing when InclurMDeUtilizandoResumoNFe is off. A function error or
        /// an exception is logged and not thrown, so ImportarArquivoNFe still returns erro false.
        /// </summary>
        private void IncluirManifestacaoDestinatario(Entidades.Repositorios.filial filial, System.Xml.XmlDocument XML, Transacao pTransacao, LogIncluir plog)
        {

            if (!ParametroSistema.InclurMDeUtilizandoResumoNFe)
                return;

            try
            {
                int tpAmb = ParametroSistema.ambienteEmissao == "producao" ? 1 : 2;
                Repositorio.Entidades.Funcoes.fnc_manifestacaodestinatario_incluir pFunc = new Repositorio.DAL.Funcoes.fnc_manifestacaodestinatario_incluirFuncao(pTransacao.getContext()).Executar(filial.grupo, filial.empresa, filial.codigo, XML.InnerXml.ToString(), tpAmb);

                if (pFunc.erro)
                {
                    string mensagemLog = string.Format("Ocorreu um erro ao incluir a manifestação destinatário, Mensagem: {0}, xml: {1}.", pFunc.mensagem, XML.InnerXml.ToString());
                    plog.GravarLog(enuTipoLog.Error, this.ToString() + ".IncluirManifestacaoDestinatario", mensagemLog);
                }
            }
            catch (Exception ex)
            {
                plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ImportarArquivo", exception: ex, informacaoAdicional: EventoWindowsLog, parametroInformacaoAdicional: EventoWindowsFonte);
            }
        }
    }
}
