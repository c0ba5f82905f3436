/*
 * Runs one pass of the service loop inside a single Transacao: it reloads the parameters, prunes
 * ControleExecucaoThread, then starts one thread per enabled routine not yet listed.
 * ControleExecucaoThread, keyed by process name, is the shared state that keeps a routine from
 * running twice. A routine can start again only after its entry has left that list. Nothing starts
 * when bNonStop is false or no parameters were loaded.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Repositorio.DAL.Contexto;
using Repositorio.Services.Maintenance;
using Repositorio.Util;
using static Repositorio.Services.Maintenance.Enums;

namespace Repositorio.Services.ProcessamentoDocumentoEletronico
{
    public partial class ProcessamentoDocumentoEletronico
    {
        /// <summary>
        /// Turno do serviço ZaldeTor: recarrega os parâmetros, tira da lista de controle as threads que terminaram e inicia
        /// uma thread para cada rotina que os parâmetros ligam e que ainda não está em execução. Cada rotina repete o seu
        /// processamento no seu intervalo até ser desligada nos parâmetros ou até o serviço parar (bNonStop).
        /// </summary>
        public void ExecutarProcedimento()
        {
            try
            {
                using (Transacao tr = new Transacao())
                {
                    // Loads the parameters and the logger with this pass's transaction; the
                    // returned log is handed to every Iniciar call below.
                    LogIncluir log = CarregaParametros(tr);

                    // The list is pruned before the stop check, so pruning still happens on passes
                    // that start nothing.
                    RemoveThreadLista(log);

                    if (!bNonStop || ParametroSistema == null)
                    {
                        return;
                    }

                    var p = ParametroSistema;
                    // processarCTe enables the pair and processarCTe200 picks which one runs. For
                    // example, true/false starts "CTE", true/true starts "CTE200", and
                    // false/anything starts neither.
                    Iniciar(p.processarCTe && !p.processarCTe200, "CTE", ExecutarProcedimentoCTe, log);
                    Iniciar(p.processarCTe && p.processarCTe200, "CTE200", ExecutarProcedimentoCTe200, log);
                    Iniciar(p.processarCTeAguardandoProcessamento, "CTEAGUARDANDOPROCESSAMENTO", ThreadCTE_AguardandoProcessamento, log);
                    Iniciar(p.processarNFe, "NFE", ExecutarProcedimentoNFe, log);
                    Iniciar(p.processarNFe_EventoMDE, "MDE", ExecutarProcedimentoMDe, log);
                    Iniciar(p.processarNFSe, "NFSE", ExecutarProcedimentoNFSe, log);
                    Iniciar(p.processarMDFe, "MDFE", ExecutarProcedimentoMDFe, log);
                    Iniciar(p.processarEncerramentoAutomaticoMDFE, "MDFEENCERRAMENTO", ThreadMDFeEncerramento, log);
                    // One "TROCANUMERO" thread serves all six renumbering flags. The lambda
                    // captures p, so that thread keeps this pass's parameter object.
                    Iniciar(p.processarCTe_TrocarNumero || p.processarCRT_TrocarNumero || p.processarNFe_TrocarNumero || p.processarNFSe_TrocarNumero
                        || p.processarRecibo_TrocarNumero || p.processarManifesto_TrocarNumero, "TROCANUMERO", () => ProcessarTrocaNumero(p), log);
                    Iniciar(p.processarFilaCancelamento, "FILACANCELAMENTO", ThreadFilaCancelamento, log);
                    Iniciar(p.DownloadXMLChaveAcesso, "DOWNLOADXML", ThreadDownloadXML, log);
                    Iniciar(p.processarDadosAuxiliaresGerenciadoraRisco, "DADOSAUXILIARES", ExecutarProcedimentoDadosAuxiliares, log);

                    Iniciar(p.processarGerenciamentoRisco, "GERENCIAMENTORISCO", ExecutarProcedimentoGerenciamentoRisco, log);
                    Iniciar(p.processarEncerramentoAutomaticoGerenciamentoRisco, "GERENCIAMENTORISCOENCERRAMENTO", ThreadProcessarGerenciamentoRiscoEncerramento, log);
                    Iniciar(p.processarGerenciamentoTemperatura, "GERENCIAMENTOTEMPERATURA", ExecutarProcedimentoGerenciamentoTemperatura, log);
                    // Both temperature routines depend on the same flag, as do the two PEF
                    // routines below; each runs as its own thread under its own name.
                    Iniciar(p.processarGerenciamentoTemperatura, "GERENCIAMENTOTEMPERATURAENCERRAMENTO", ExecutarProcedimentoGerenciamentoTemperaturaEncerramento, log);
                    Iniciar(p.processarPEF, "PEF", ExecutarProcedimentoPEF, log);
                    Iniciar(p.processarPEF, "PEFTRANSACAOFINANCEIRA", () => ExecutarProcedimentoPEF_TransacaoFinanceira(null), log);
                    Iniciar(p.processarEncerramentoAutomaticoPEF, "PEFENCERRAMENTO", ExecutarProcedimentoPEFEncerramento, log);
                    Iniciar(p.processarValePedagio, "VALEPEDAGIO", ExecutarProcedimentoValePedagio, log);
                    Iniciar(p.processarSemParar, "SEMPARAR", ThreadSemParar, log);
                    Iniciar(p.processarREINF, "REINF", ThreadREINF, log);
                    Iniciar(p.processarGNRE, "GNRE", ExecutarProcedimentoGNRE, log);
                    Iniciar(p.processar99Kote, "99KOTE", ThreadNNKote, log);
                    Iniciar(p.processarIntegracaoFUSION, "INTEGRACAOFUSION", ExecutarProcedimentoIntegracaoFusion, log);
                    Iniciar(p.processarIntegracaoMercadoLivre, "INTEGRACAOMERCADOLIVRE", ExecutarProcedimentoIntegracaoMercadoLivre, log);
                    // Any one of the seven averbacao flags starts the single "AVERBACAO" thread.
                    Iniciar(p.processarAverbacaoCTe || p.processarAverbacaoNFS || p.processarAverbacaoCRT || p.processarAverbacaoMDFe || p.processarAverbacaoColeta
                        || p.processarAverbacaoRecibo || p.processarAverbacaoMIC, "AVERBACAO", ExecutarProcedimentoAverbacao, log);
                }
            }
            catch (Exception ex)
            {
                // Failures anywhere in the pass, including parameter loading and thread start, go
                // to the Windows event log and are not rethrown, so the pass just ends.
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, ex);
            }
        }

        /// <summary>
        /// Inicia a rotina numa thread e a guarda na lista de controle, quando ligada e ainda não em execução.
        /// </summary>
        private void Iniciar(bool pLigado, string pProcesso, ThreadStart pRotina, LogIncluir plog)
        {
            // The process name is the key. Any entry with the same name, whether its thread is
            // still running or merely not yet removed, blocks a new start.
            if (!pLigado || ControleExecucaoThread.Any(x => x.processo == pProcesso))
            {
                return;
            }

            ControleEmissao ce = new ControleEmissao();
            ce.processo = pProcesso;
            // controle holds the same process name here.
            ce.controle = pProcesso;
            ce.dtexecucao = DateTime.Now;
            ce.thrd = new Thread(pRotina);
            ce.thrd.Start();
            ControleExecucaoThread.Add(ce);

            // A Debug entry marked "ADICIONADO" is logged once the entry is in the list.
            plog.GravarLog(enuTipoLog.Debug, "ControleExecucaoThread", ce.processo, ce.controle, null, null, null, null, null, null, null, null, "ADICIONADO");
        }
    }
}
