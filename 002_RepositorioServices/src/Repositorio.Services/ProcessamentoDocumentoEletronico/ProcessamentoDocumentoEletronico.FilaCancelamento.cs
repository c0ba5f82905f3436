/*
 * Runs two background jobs on a shared Transacao context. The first re-checks CTe batches that are
 * stuck awaiting processing. The second drains the cancellation queue.
 * ProcessarCTE_AguardandoProcessamento walks the active companies and skips any without
 * configuration. For each active filial it picks CTe batches in situacao 2 inside a time window
 * and with fewer than 3 transmission attempts, and passes each one to
 * Transmitir.processarRetornoEnvioLote. ThreadFilaCancelamento loops, opening a new Transacao and
 * log on each pass and calling ExecutarFilaCancelamento, which groups open queue entries by grupo
 * and empresa and cancels each entry with that company's configuration.
 */
using System;
using System.Linq;
using Repositorio.DAL.Contexto;
using Repositorio.Util;
using Repositorio.Entidades.Repositorios;
using Repositorio.Entidades.Repositorios.Enumerados;
using System.Threading;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
namespace Repositorio.Services.ProcessamentoDocumentoEletronico
{
    public partial class ProcessamentoDocumentoEletronico
    {
        public void ProcessarCTE_AguardandoProcessamento(Transacao pTransacao, LogIncluir plog)
        {
            try
            {
                // One Transmitir instance is built before the loops and reused for every company
                // and batch.
                Transmitir documento = new Transmitir(ParametroSistema, cUrlWebService, cUrlWebServiceSolreZo);
                using (Repositorio.DAL.Repositorios.empresaRepositorio repoempresa = new DAL.Repositorios.empresaRepositorio(pTransacao.getContext()))
                {
                    foreach (empresa cEmpresa in repoempresa.Get(x=>x.ativoinativo==1).ToList())
                    {
                        using (Repositorio.DAL.Repositorios.documentoeletronicoloteRepositorio repoevetoelote = new DAL.Repositorios.documentoeletronicoloteRepositorio(pTransacao.getContext()))
                        {
                            Repositorio.Entidades.Repositorios.empresa_configuracao configempresa = null;
                            using (Repositorio.DAL.Repositorios.empresa_configuracaoRepositorio repconfigempresa = new DAL.Repositorios.empresa_configuracaoRepositorio(pTransacao.getContext()))
                            {
                                // The configuration is looked up by the company's grupo and
                                // codigo, and a null result means that pair has no configuration
                                // row.
                                configempresa = repconfigempresa.Find(cEmpresa.grupo, cEmpresa.codigo);
                            }
                            if (configempresa == null)
                            {
                                String cMsg = String.Format("Grupo: {0}, Empresa: {1} não possui configuração definida.", cEmpresa.grupo, cEmpresa.codigo);
                                plog.GravarLog(enuTipoLog.Debug, this.ToString() + ".ProcessarCTE_AguardandoProcessamento", cMsg);
                                // A company without configuration is logged only at Debug level,
                                // and the loop moves on to the next company.
                                continue;
                            }
                            DAL.Funcoes.fnc_define_horariolocalFuncao repfnchoralocal = new DAL.Funcoes.fnc_define_horariolocalFuncao(pTransacao.getContext());
                            // Sets the lower bound on batch inclusion date from the server clock.
                            // For example, with DiaAnteriorProcessarDocumento = 5, only batches
                            // included within the last 5 days qualify.
                            DateTime dtInclusaoFiltro = DateTime.Now.AddDays(ParametroSistema.DiaAnteriorProcessarDocumento * -1);
                            using (Repositorio.DAL.Repositorios.filialRepositorio repefilial = new DAL.Repositorios.filialRepositorio(pTransacao.getContext()))
                            {
                                // Filiais are taken in codigo order, so batches are handled filial
                                // by filial.
                                foreach (filial filialeve in repefilial.Get(x => x.grupo == cEmpresa.grupo && x.empresa == cEmpresa.codigo && x.ativoinativo == (int)enumSimNao.Sim).OrderBy(x => x.codigo).ToList())
                                {
                                    //FILTRA DATA REFERENCIA DE GERAÇÃO
                                    DateTime dtPrazoProcessar = Convert.ToDateTime(repfnchoralocal.Executar(filialeve.grupo, filialeve.empresa, filialeve.codigo)).AddHours(configempresa.prazocteaguardandoprocessarchaveacesso* -1);
                                    // dtPrazoProcessar is the filial's local time minus
                                    // prazocteaguardandoprocessarchaveacesso hours. For example, a
                                    // local time of 14:00 with a prazo of 2 picks only batches
                                    // sent at or before 12:00. A batch with 3 or more attempts is
                                    // excluded.
                                    foreach (documentoeletronicolote eve in repoevetoelote.Get(x => x.situacao == 2
                                            && x.tipodocumento == (int)enumTipoDocumento.CTe
                                            && x.grupo == filialeve.grupo && x.empresa == filialeve.empresa && x.filial == filialeve.codigo
                                            && x.dtinc >= dtInclusaoFiltro 
                                            && x.dtenvio <= dtPrazoProcessar
                                            && x.qtdtentativatransmissao < 3).OrderBy(x => x.filial).ThenBy(x => x.unidade).ToList())
                                    {
                                        // Each batch is processed in turn with the company
                                        // configuration and the same transaction and log.
                                        documento.processarRetornoEnvioLote(eve, configempresa, pTransacao, plog, true);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception stops all remaining companies. It is logged at Error level and
                // also written to the Windows event log.
                plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarCTE_AguardandoProcessamento", ex, cGravarEventoLog: true, EventoWindowsLog: EventoWindowsLog, EventoWindowsFonte: EventoWindowsFonte);
            }
        }
        private void ThreadFilaCancelamento()
        {
            try
            {
                // bNonStop is checked here and again before sleeping, so a stop request can skip
                // the wait.
                while (bNonStop)
                {
                    // Each pass gets a new transaction, which is disposed before the thread
                    // sleeps.
                    using (Transacao pTransacao = new Transacao())
                    {
                        LogIncluir log = new LogIncluir(Maintenance.Enums.enuCodigoServico.ZaldeTor, EventoWindowsLog, EventoWindowsFonte, pTransacao.getContext(), false, false, false,false,false);
                        // The transaction's procedure log is routed to this pass's LogIncluir.
                        pTransacao.SetProcedureLog(log.GravaLog);
                        ExecutarFilaCancelamento(pTransacao,log);
                    }
                    // When processarFilaCancelamento is false, the thread runs one pass and then
                    // exits.
                    if (ParametroSistema.processarFilaCancelamento == false)
                        break;
                    if (bNonStop)
                        Thread.Sleep(BuscaTempoPadrao(ParametroSistema.TempoPadraoFilaCancelamento));
                }

            }
            catch (Exception ex)
            {
                // An exception here ends the thread, and it is recorded only in the Windows event
                // log.
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, System.Diagnostics.EventLogEntryType.Error, ex);
            }
        }
        public void ExecutarFilaCancelamento(Transacao pTransacao, LogIncluir plog)
        {
            try
            {
                Repositorio.Entidades.Repositorios.empresa_configuracao _empresa_configuracao = null;
                using (DAL.Repositorios.filacancelamentoRepositorio repfilacancelamento = new DAL.Repositorios.filacancelamentoRepositorio(pTransacao.getContext()))
                {
                    // ToList loads the open entries before grouping, so GroupBy runs in memory.
                    // Groups keep the order of first appearance, and entries inside each group
                    // stay ordered by filial.
                    foreach (var listEmpresa in repfilacancelamento.Get(x => x.situacao == (int)enumFilaCancelamentoSituacao.Aberto).OrderBy(x => x.filial).ToList().GroupBy(x => new { x.grupo, x.empresa }).Select(y => new { Grupo = y.Key.grupo, Empresa = y.Key.empresa, listDoc = y }))
                    {
                        using (DAL.Repositorios.empresa_configuracaoRepositorio repconfiguracaoempresa = new DAL.Repositorios.empresa_configuracaoRepositorio(pTransacao.getContext()))
                        {
                            // The configuration is fetched once per grupo and empresa, and may be
                            // null when no row matches.
                            _empresa_configuracao = repconfiguracaoempresa.Find(listEmpresa.Grupo, listEmpresa.Empresa);
                        }
                        foreach (filacancelamento itemFila in listEmpresa.listDoc)
                        {
                            // Entries are cancelled one at a time, and an exception stops the
                            // remaining entries and groups.
                            CancelarDocumento(_empresa_configuracao, itemFila, pTransacao,plog);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are logged at Error level with the exception and the event log names.
                plog.GravarLog(enuTipoLog.Error,
                               this.ToString() + ".ExecutarFilaCancelamento",
                               cExcecao:ex,
                               EventoWindowsFonte: EventoWindowsFonte,
                               EventoWindowsLog: EventoWindowsLog);
            }
        }
    }
}
