/*
 * Drives ProcessarConhecimento for one grupo, empresa, filial and unidade and its document list,
 * inside a dedicated transaction. The constructor fixes the system parameters and two web-service
 * URLs into a ProcessamentoDocumentoEletronico. ThreadBuscaNumeroDocCTE then opens a Transacao,
 * builds a LogIncluir on that transaction's context and wires its GravaLog in as the procedure log
 * before processing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Repositorio.DAL.Contexto;
using Repositorio.Services.Maintenance;
using Repositorio.Services.ProcessamentoDocumentoEletronico;
using Repositorio.Util;

namespace Repositorio.DAL.Repositorios.InterfaceDratevio
{
    /// <summary>
    /// Thread da troca de número dos CT-e 2.00 de uma unidade: busca o número definitivo de cada CT-e provisório
    /// (ProcessarConhecimento, com o rateio dos documentos automáticos).
    /// </summary>
    public class ProcessarConhecimentoFilial
    {
        /// <summary>
        /// Event log name and source used for failures. Both are also given to LogIncluir, so
        /// ordinary log entries and error entries share them.
        /// </summary>
        private const string EventoWindowsLog = "ZaldeTor";
        private const string EventoWindowsFonte = "ServicoProcessarDocumentoEletronico";
        /// <summary>
        /// Built once per instance and reused by every ThreadBuscaNumeroDocCTE call on that
        /// instance.
        /// </summary>
        private readonly ProcessamentoDocumentoEletronico processamento;

        public ProcessarConhecimentoFilial(Repositorio.Services.Maintenance.ZaldeTor pParametroSistema, string pCUrlWebService, string pCUrlWebServiceSolreZo)
        {
            processamento = new ProcessamentoDocumentoEletronico()
            {
                ParametroSistema = pParametroSistema,
                cUrlWebService = pCUrlWebService,
                cUrlWebServiceSolreZo = pCUrlWebServiceSolreZo
            };
        }

        public void ThreadBuscaNumeroDocCTE(int pGrupo, int pEmpresa, int pFilial, int pUnidade, List<Repositorio.Entidades.Repositorios.conhecimento> pLstDoc)
        {
            try
            {
                using (var transacao = new Transacao())
                {
                    var plog = new LogIncluir(Enums.enuCodigoServico.ZaldeTor, EventoWindowsLog, EventoWindowsFonte, transacao.getContext());
                    // The callback is registered before ProcessarConhecimento runs, so procedure
                    // log output produced during processing reaches GravaLog on the same
                    // transaction context.
                    transacao.SetProcedureLog(plog.GravaLog);
                    processamento.ProcessarConhecimento(pGrupo, pEmpresa, pFilial, pUnidade, pLstDoc, transacao, plog);
                }
            }
            catch (Exception ex)
            {
                // Any failure ends here, including one while opening the transaction or creating
                // the log. It is recorded as an Error entry instead of reaching the caller.
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, ex);
            }
        }
    }
}
