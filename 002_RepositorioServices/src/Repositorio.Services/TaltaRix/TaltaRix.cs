/*
 * Builds export-file parameter values from date rules and text tokens, and runs a polling loop
 * that hands pending export records to worker threads by delivery type.
 * ExecutarProcedimentoProcessarExportacao loops while bNonStop is set. On each pass it opens a
 * Transacao, prunes ControleExecucaoThreadProcessarExportacao, fetches records from a date cutoff,
 * groups them by tipoenvio and starts a thread for each type not already in that list. Each thread
 * opens its own Transacao and calls ProcessarExportacao, which picks the email, directory, FTP,
 * SFTP or web service routine. ProcessarExportacaoRegistrosFilhos reuses the same dispatch,
 * synchronously on the caller's transaction, for records found by parent id. Exceptions are caught
 * at each level and logged rather than rethrown.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Migrations;
using System.Linq;
using System.Text.RegularExpressions;
using System.Diagnostics;
using System.Threading;
using System.Transactions;
using System.Net.Http;

using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;

using Repositorio.DAL.Contexto;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.Funcoes;
using Repositorio.Entidades.Procedures;
using Repositorio.Entidades.Repositorios;
using Repositorio.DAL.Funcoes;
using Repositorio.Util;

namespace Repositorio.Services.TaltaRix
{
    public partial class TaltaRix
    {

        /// <summary>
        /// Returns an exportacaoarquivo_parametro holding the final name and value. The value is
        /// built in four steps: a rule by parameter type, a whole-value token check, replacement of
        /// embedded tokens, and a restore of the caller's casing when no token changed anything.
        /// </summary>
        public Repositorio.Entidades.Repositorios.exportacaoarquivo_parametro atribuiValor(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pSequenciaCliente, long pSequenciaArquivo, int? pSequenciaInicialCliente, string pCnpjCpfCodigo, string pNomeParametro, string pValorParametro, string pNomeArquivo, int? pTipoParametro, int? pTipoData, int? pQuantidadeDias, string pMascaraData, long? pSequenciaLote, DateTime? pDataHoraExecucao, int pTipoExportacao)
        {
            Repositorio.Entidades.Repositorios.exportacaoarquivo_parametro oParametro = new Entidades.Repositorios.exportacaoarquivo_parametro();
            string nomeParametro = "";
            string valorParametro = "";
            DateTime dtDataHoraAtribuiValor;

            // This single reference instant drives the day increments, the relative masks and the
            // {DD}..{SS} tokens, so all of them agree within one call. Date types 3 and 4 read
            // DateTime.Now directly instead.
            if (!pDataHoraExecucao.HasValue)
            {
                dtDataHoraAtribuiValor = DateTime.Now;
            }
            else
            {
                dtDataHoraAtribuiValor = pDataHoraExecucao.Value;
            }

            // Null becomes empty so the ToUpper and Equals calls below never run on null.
            if (string.IsNullOrEmpty(pValorParametro))
            {
                pValorParametro = string.Empty;
            }

            // The underscore is added only once: "DATA" becomes "_DATA", while "_DATA" is kept as
            // it is.
            if (pTipoExportacao == 2) // 2 - layout proprio PelvivioOne com nome de tag
            {
                nomeParametro = pNomeParametro.StartsWith("_") ? pNomeParametro : "_" + pNomeParametro;
            }
            else
            {
                nomeParametro = pNomeParametro;
            }

            switch (pTipoParametro ?? 0)
            {
                case 1: //Simples
                    valorParametro = pValorParametro;
                    break;

                case 2: //Literal
                    valorParametro = pValorParametro;
                    break;

                case 3: //boolean
                    if (pValorParametro.ToUpper().Equals("TRUE") || pValorParametro.Equals("1"))
                    {
                        valorParametro = "TRUE";
                    }
                    else
                    {
                        valorParametro = "FALSE";
                    }
                    break;

                case 4: //Data
                    switch (pTipoData ?? 0)
                    {
                        case 1: //Incremento de data
                            // pQuantidadeDias must have a value on this path. A negative count
                            // moves back, so -1 gives the day before the reference date.
                            valorParametro = dtDataHoraAtribuiValor.AddDays(pQuantidadeDias.Value).ToString("yyyy-MM-dd");
                            break;

                        case 2: //Data Fixa
                            // An empty mask gives the reference date. A mask that parses as a date
                            // is used as that date. Any other mask is read as day/month/year
                            // parts, and each part may be a signed offset.
                            if (string.IsNullOrEmpty(pMascaraData))
                            {
                                valorParametro = dtDataHoraAtribuiValor.ToString("yyyy-MM-dd");
                            }
                            else
                            {
                                if (DateTime.TryParse(pMascaraData, out DateTime oMascara))
                                {
                                    valorParametro = DateTime.Parse(pMascaraData).ToString("yyyy-MM-dd");
                                }
                                else
                                {
                                    DateTime dtData = dtDataHoraAtribuiValor;

                                    // The mask needs at least three '/'-separated parts, and each
                                    // must be non-empty, because index 2 and Substring(0, 1) are
                                    // read. For example, "-1/+0/+0" gives the reference date minus
                                    // one day.
                                    string[] srtMascara = pMascaraData.Split('/');

                                    string srt_xDia = srtMascara[0];
                                    string srt_xMes = srtMascara[1];
                                    string srt_xAno = srtMascara[2];

                                    List<string> lstMask = new List<string>() { "+", "-" };

                                    // Years are applied first, then months, then days. Order
                                    // matters because AddMonths clips to month end: day 31 plus
                                    // one month lands on the shorter month's last day before any
                                    // days are added.
                                    if (lstMask.Contains(srt_xAno.Substring(0, 1)))
                                    {
                                        // Convert.ToInt32 accepts the sign, so "+2" adds two years
                                        // and "-2" subtracts two. Substring(0, Length) is the
                                        // whole part.
                                        dtData = dtData.AddYears(Convert.ToInt32(srt_xAno.Substring(0, srt_xAno.Length)));
                                    }
                                    if (lstMask.Contains(srt_xMes.Substring(0, 1)))
                                    {
                                        dtData = dtData.AddMonths(Convert.ToInt32(srt_xMes.Substring(0, srt_xMes.Length)));
                                    }
                                    if (lstMask.Contains(srt_xDia.Substring(0, 1)))
                                    {
                                        dtData = dtData.AddDays(Convert.ToInt32(srt_xDia.Substring(0, srt_xDia.Length)));
                                    }

                                    if (!lstMask.Contains(srt_xAno.Substring(0, 1)) && !lstMask.Contains(srt_xMes.Substring(0, 1)) && !lstMask.Contains(srt_xDia.Substring(0, 1)))
                                    {
                                        valorParametro = DateTime.Parse(pMascaraData).ToString("yyyy-MM-dd");
                                    }
                                    else
                                    {
                                        // When any part is signed, the shifted reference date is
                                        // used and unsigned parts are ignored. In "10/+1/5", only
                                        // the month moves.
                                        valorParametro = dtData.ToString("yyyy-MM-dd");
                                    }
                                }
                            } 
                            break;

                        case 3: //Inicio do mes
                            // First day of the current month, taken from the clock rather than
                            // from the reference instant.
                            valorParametro = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).ToString("yyyy-MM-dd");
                            break;

                        case 4: //Fim do mes
                            // First of the month, plus one month, minus one day gives the last
                            // day. That is 30 for a 30-day month, and 28 or 29 for February.
                            valorParametro = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(1).AddDays(-1).ToString("yyyy-MM-dd");
                            break;
                    }
                    // Writing the date back into pValorParametro is what carries it forward,
                    // because the token steps below start again from pValorParametro.
                    pValorParametro = valorParametro;
                    break;

                case 5: //Expressao
                    valorParametro = pValorParametro;
                    break;

                case 6: //Consulta
                    valorParametro = pValorParametro;
                    break;

                case 7: //Data Hora
                    // Any date type other than 1, including null, uses the fixed or relative mask
                    // branch here. In the date-only case, an unlisted type leaves the value empty
                    // instead.
                    switch (pTipoData ?? 0)
                    {
                        case 1: //Incremento de data
                            valorParametro = dtDataHoraAtribuiValor.AddDays(pQuantidadeDias.Value).ToString("yyyy-MM-dd HH:mm");
                            break;

                        default: //Data Fixa
                            if (string.IsNullOrEmpty(pMascaraData))
                            {
                                // Relative masks keep the reference hour and minute, since only
                                // the year, month and day are shifted.
                                valorParametro = dtDataHoraAtribuiValor.ToString("yyyy-MM-dd HH:mm");
                            }
                            else
                            {
                                if (DateTime.TryParse(pMascaraData, out DateTime oMascara))
                                {
                                    valorParametro = DateTime.Parse(pMascaraData).ToString("yyyy-MM-dd HH:mm");
                                }
                                else
                                {
                                    DateTime dtData = dtDataHoraAtribuiValor;

                                    string[] srtMascara = pMascaraData.Split('/');

                                    string srt_xDia = srtMascara[0];
                                    string srt_xMes = srtMascara[1];
                                    string srt_xAno = srtMascara[2];

                                    List<string> lstMask = new List<string>() { "+", "-" };

                                    if (lstMask.Contains(srt_xAno.Substring(0, 1)))
                                    {
                                        dtData = dtData.AddYears(Convert.ToInt32(srt_xAno.Substring(0, srt_xAno.Length)));
                                    }
                                    if (lstMask.Contains(srt_xMes.Substring(0, 1)))
                                    {
                                        dtData = dtData.AddMonths(Convert.ToInt32(srt_xMes.Substring(0, srt_xMes.Length)));
                                    }
                                    if (lstMask.Contains(srt_xDia.Substring(0, 1)))
                                    {
                                        dtData = dtData.AddDays(Convert.ToInt32(srt_xDia.Substring(0, srt_xDia.Length)));
                                    }

                                    if (!lstMask.Contains(srt_xAno.Substring(0, 1)) && !lstMask.Contains(srt_xMes.Substring(0, 1)) && !lstMask.Contains(srt_xDia.Substring(0, 1)))
                                    {
                                        valorParametro = DateTime.Parse(pMascaraData).ToString("yyyy-MM-dd HH:mm");
                                    }
                                    else
                                    {
                                        valorParametro = dtData.ToString("yyyy-MM-dd HH:mm");
                                    }
                                }
                            }
                            break;

                    }
                    pValorParametro = valorParametro;
                    break;
            }

            // Two whole-value tokens are checked first: "{SEQUENCIALOTE}" becomes the batch
            // number, or empty when null, and "{NOMEARQUIVO}" becomes the file name. Anything else
            // is uppercased so later comparisons work on one case.
            if (pValorParametro.ToUpper().Equals("{SEQUENCIALOTE}"))
            {
                valorParametro = pSequenciaLote == null ? "" : pSequenciaLote.ToString();
            }
            else if (pValorParametro.ToUpper().Equals("{NOMEARQUIVO}"))
            {
                valorParametro = pNomeArquivo;
            }
            else
            {
                valorParametro = pValorParametro.ToUpper();
            }

            // Replacement ignores case and zero-pads each part of the reference instant. With hour
            // 7, {HH} gives "07". {AA} takes the last two digits of the four-digit year.
            valorParametro = Regex.Replace(valorParametro, "{DD}", Convert.ToString(dtDataHoraAtribuiValor.Day).PadLeft(2, '0'), RegexOptions.IgnoreCase);
            valorParametro = Regex.Replace(valorParametro, "{MM}", Convert.ToString(dtDataHoraAtribuiValor.Month).PadLeft(2, '0'), RegexOptions.IgnoreCase);
            valorParametro = Regex.Replace(valorParametro, "{AA}", Convert.ToString(dtDataHoraAtribuiValor.Year).PadLeft(4, '0').Substring(2, 2), RegexOptions.IgnoreCase);
            valorParametro = Regex.Replace(valorParametro, "{AAAA}", Convert.ToString(dtDataHoraAtribuiValor.Year).PadLeft(4, '0'), RegexOptions.IgnoreCase);
            valorParametro = Regex.Replace(valorParametro, "{YYYY}", Convert.ToString(dtDataHoraAtribuiValor.Year).PadLeft(4, '0'), RegexOptions.IgnoreCase);
            valorParametro = Regex.Replace(valorParametro, "{HH}", Convert.ToString(dtDataHoraAtribuiValor.Hour).PadLeft(2, '0'), RegexOptions.IgnoreCase);
            valorParametro = Regex.Replace(valorParametro, "{MI}", Convert.ToString(dtDataHoraAtribuiValor.Minute).PadLeft(2, '0'), RegexOptions.IgnoreCase);
            valorParametro = Regex.Replace(valorParametro, "{SS}", Convert.ToString(dtDataHoraAtribuiValor.Second).PadLeft(2, '0'), RegexOptions.IgnoreCase);
            // The user token is always replaced by the fixed text "SERVICO".
            valorParametro = Regex.Replace(valorParametro, "{G_USUARIO}", "SERVICO", RegexOptions.IgnoreCase);


            // Identity tokens get the caller's numbers as plain decimal text, without padding. A
            // null CNPJ/CPF code gives an empty string.
            valorParametro = Regex.Replace(valorParametro, "{GRUPO}", pGrupo.ToString(), RegexOptions.IgnoreCase);
            valorParametro = Regex.Replace(valorParametro, "{EMPRESA}", pEmpresa.ToString(), RegexOptions.IgnoreCase);
            valorParametro = Regex.Replace(valorParametro, "{FILIAL}", pFilial.ToString(), RegexOptions.IgnoreCase);
            valorParametro = Regex.Replace(valorParametro, "{UNIDADE}", pUnidade.ToString(), RegexOptions.IgnoreCase);
            valorParametro = Regex.Replace(valorParametro, "{SEQUENCIA}", pSequenciaCliente.ToString(), RegexOptions.IgnoreCase);
            valorParametro = Regex.Replace(valorParametro, "{SEQUENCIAARQUIVO}", pSequenciaArquivo.ToString(), RegexOptions.IgnoreCase);
            valorParametro = Regex.Replace(valorParametro, "{CNPJCPFCODIGO}", pCnpjCpfCodigo ?? string.Empty, RegexOptions.IgnoreCase);

            // The check runs on pValorParametro, the value before replacements. Number = initial
            // sequence (null counts as 0) + file sequence - 1, floored at 0, wrapped above 9999
            // and padded to four digits. For example, 1 + 5 - 1 = 4 gives "0004". 12000 gives
            // 12000 - 1 × 9999 = 2001, so "2001".
            if (pValorParametro.ToUpper().Contains("{SEQUENCIACLIENTE}"))
            {
                long? sequenciaCliente = null;
                int SequenciaInicialCliente = pSequenciaInicialCliente != null ? (int)pSequenciaInicialCliente : 0;
                sequenciaCliente = (SequenciaInicialCliente + pSequenciaArquivo) - 1;
                if (sequenciaCliente < 0)
                {
                    sequenciaCliente = 0;
                }
                if (sequenciaCliente > 9999)
                {
                    sequenciaCliente = sequenciaCliente - (Convert.ToInt32(Math.Truncate(Convert.ToDecimal(sequenciaCliente / 9999))) * 9999);
                }

                valorParametro = Regex.Replace(valorParametro,
                                               "{SEQUENCIACLIENTE}",
                                               Convert.ToString(sequenciaCliente).PadLeft(4, '0'),
                                               RegexOptions.IgnoreCase);
            }

            // If no token changed the uppercased text, the caller's casing is returned. "abc"
            // stays "abc", while "arq_{DD}" with day 7 comes back as "ARQ_07".
            if (valorParametro.Equals(pValorParametro?.ToUpper()))
            {
                valorParametro = pValorParametro;
            }

            oParametro.nome = nomeParametro;
            oParametro.valor = valorParametro;

            return oParametro;
        }
        /// <summary>
        /// pTipoEnvio is passed to the record lookup as the delivery-type argument. The method
        /// returns when bNonStop is cleared, when the export switch is turned off, or when an
        /// exception occurs.
        /// </summary>
        public void ExecutarProcedimentoProcessarExportacao(int? pTipoEnvio = null)
        {
            try
            {
                while (bNonStop)
                {
                    // Every pass opens and disposes its own Transacao and log. Worker threads
                    // never share this context, because each opens its own.
                    using (var contexto = new Transacao())
                    {
                        var log = new LogIncluir(enuCodigoServico.TaltaRix, EventoWindowsLog, EventoWindowsFonte,
                            contexto.getContext());
                        contexto.SetProcedureLog(log.GravaLog);
                        // Pruning runs before new threads start, so a type whose thread has
                        // finished, or was aborted after two hours, can get a new thread in this
                        // same pass.
                        RemoveThreadListaProcessarExportacao(log);

                        // The cutoff is DiaAnteriorProcessarDocumento days before now. A setting
                        // of 3 looks back three days.
                        DateTime pData = DateTime.Now.AddDays(-ParametroSistema.DiaAnteriorProcessarDocumento);
                        List<fnc_exportacaoarquivo_buscaregistro_tipoenvio> lstRegistros;
                        using (fnc_exportacaoarquivo_buscaregistro_tipoenvioFuncao fncData =
                            new fnc_exportacaoarquivo_buscaregistro_tipoenvioFuncao(contexto.getContext()))
                        {
                            lstRegistros = fncData.Executar(null, null, null, pTipoEnvio, pData, 0);
                        }

                        if (lstRegistros.Count() > 0)
                        {
                            // Records are grouped by tipoenvio, so each delivery type gets at most
                            // one thread per pass, and that thread receives all of the type's
                            // records.
                            foreach (var item in lstRegistros.GroupBy(x => new {x.tipoenvio}).Select(y =>
                                new {TipoEnvio = y.Key.tipoenvio, listDoc = y}))
                            {
                                var semProcessamento = "";
                                semProcessamento = String.Format("{0}", item.TipoEnvio);
                                // The key is the process name plus the type as text, such as "3".
                                // A type with an entry still in the list gets no new thread until
                                // pruning removes it.
                                if (ControleExecucaoThreadProcessarExportacao.Where(x =>
                                    x.processo == "EXPORTACAOTIPOENVIO" &&
                                    x.controle == semProcessamento).FirstOrDefault() == null)
                                {
                                    ControleEmissao controle = new ControleEmissao();
                                    controle.processo = "EXPORTACAOTIPOENVIO";
                                    controle.controle = semProcessamento;
                                    controle.dtexecucao = DateTime.Now;
                                    // The lambda captures this iteration's item, so each thread
                                    // works on its own group.
                                    controle.thrd = new Thread(
                                    () => ThreadProcessarExportacao(item.TipoEnvio, item.listDoc.ToList()));
                                    controle.thrd.Start();
                                    // dtexecucao is set at start so the two-hour limit in
                                    // RemoveThreadListaProcessarExportacao can be measured against
                                    // it.
                                    ControleExecucaoThreadProcessarExportacao.Add(controle);
                                    log.GravarLog(enuTipoLog.Debug, "ControleExecucaoThreadProcessarExportacao",
                                        controle.processo, controle.controle, null, null, null, null, null, null, null,
                                        null, "ADICIONADO", null);
                                }
                            }
                        }
                    }

                    // Turning the export switch off ends the loop after this pass. bNonStop is
                    // still set in that case, so the shutdown join below is skipped and running
                    // threads are not waited for.
                    if (!ParametroSistema.ProcessarExportacaoArquivo)
                    {
                        break;
                    }

                    if (bNonStop)
                    {
                        // The wait length comes from BuscaTempoPadrao applied to
                        // TempoPadraoProcessamento.
                        Thread.Sleep(BuscaTempoPadrao(ParametroSistema.TempoPadraoProcessamento, 1));
                    }

                }

                // On shutdown, calling with a null log takes the join branch for every live
                // thread, so this method returns only after all workers have ended.
                if (!this.bNonStop)
                {
                    RemoveThreadListaProcessarExportacao(null);
                }
            }
            catch (Exception e)
            {
                // An exception anywhere ends the polling loop for good. It is only written to the
                // Windows event log.
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, e);
            }

        }
        /// <summary>
        /// Thread entry point. It opens its own Transacao and log, which are disposed when
        /// processing returns, and catches all exceptions so nothing escapes the thread.
        /// </summary>
        public void ThreadProcessarExportacao(int pTipoEnvio, List<fnc_exportacaoarquivo_buscaregistro_tipoenvio> pListRegistro)
        {
            try
            {
                using (var contextExportacao = new Transacao())
                {
                    var log = new LogIncluir(enuCodigoServico.TaltaRix, EventoWindowsLog, EventoWindowsFonte, contextExportacao.getContext());
                    contextExportacao.SetProcedureLog(log.GravaLog);

                    ProcessarExportacao(pTipoEnvio, pListRegistro, contextExportacao, log);

                }
            }
            catch (System.Exception ex)
            {
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, ex);
            }

        }
        private void ProcessarExportacao(int pTipoEnvio, List<fnc_exportacaoarquivo_buscaregistro_tipoenvio> pListRegistro, Transacao pTransacao, LogIncluir plog)
        {
            try
            {
                // Type codes are 1 email, 2 directory, 3 FTP, 4 SFTP and 5 web service. Every
                // routine receives the same transaction and log.
                switch (pTipoEnvio)
                {
                    //1 - EMAIL, 2 - Diretório, 3 - FTP, 4 - SFTP, 5 - WEB SERVICE
                    case 1:
                        ProcessarExportacaoEmail(pTransacao, plog, pListRegistro);
						
						break;
                    case 2:
                        ProcessarExportacaoDiretorio(pTransacao, plog, pListRegistro);
                        break;
                    case 3:
                        ProcessarExportacaoFTP(pTransacao, plog, pListRegistro);
                        break;
                    case 4:
                        ProcessarExportacaoSFTP(pTransacao, plog, pListRegistro);
                        break;
                    case 5:
                        ProcessarExportacaoWebService(pTransacao, plog, pListRegistro);
                        break;
                    // An unlisted type only logs a warning and does not process the records.
                    default:
                        string sMensagem = string.Format("Processo Abortado! Tipo Envio: {0} não homologado.", pTipoEnvio);
                        plog.GravarLog(enuTipoLog.Warning, this.ToString() + ".ThreadProcessarExportacao", sMensagem);
                        break;
                }

            }
            catch (System.Exception ex)
            {
                // Exceptions from the senders are logged here with the caller's log, so they do
                // not reach the caller's catch block.
                plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarExportacao", null, null, null, null, null, null, null, null, null, null, null, null, null, null, exception: ex, parEventoWindowsLog: EventoWindowsLog, parEventoWindowsFonte: EventoWindowsFonte);
            }
        }

        //Método para processar o arquivo dependentes pelo seu pai ex: M_NOTAFISCAL - MI_ITEMNOTAFISCAL 
        private void ProcessarExportacaoRegistrosFilhos(Int64 pIDRegistroPai, Transacao pTransacao, LogIncluir plog)
        {
            try
            {
                // Looks up records by the parent id, passed as the third argument, with no type or
                // date filter. Each type group is then dispatched synchronously on the caller's
                // transaction, unlike the threads in the polling loop.
                List<fnc_exportacaoarquivo_buscaregistro_tipoenvio> lstRegistros;
                using (fnc_exportacaoarquivo_buscaregistro_tipoenvioFuncao fncData =
                    new fnc_exportacaoarquivo_buscaregistro_tipoenvioFuncao(pTransacao.getContext()))
                {
                    lstRegistros = fncData.Executar(null, null, pIDRegistroPai, null, null, 0);
                }

                if (lstRegistros.Count() > 0)
                {
                    foreach (var item in lstRegistros.GroupBy(x => new { x.tipoenvio }).Select(y => new { TipoEnvio = y.Key.tipoenvio, listDoc = y }))
                    {
                        ProcessarExportacao(item.TipoEnvio, item.listDoc.ToList(), pTransacao, plog);
                    }
                }

            }
            catch (System.Exception ex)
            {
                plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarExportacaoRegistrosFilhos", null, null, null, null, null, null, null, null, null, null, null, null, null, null, exception: ex, parEventoWindowsLog: EventoWindowsLog, parEventoWindowsFonte: EventoWindowsFonte);
            }
        }

        /// <summary>
        /// Works on a ToList copy so entries can be removed while looping. A dead thread is
        /// removed. During shutdown, a live thread is joined, then removed. Otherwise, a live
        /// thread older than two hours is aborted. The abort branch runs only while bNonStop is
        /// set, which is when the loop passes a non-null log.
        /// </summary>
        void RemoveThreadListaProcessarExportacao(LogIncluir plog)
        {
            try
            {
                foreach (var exec in ControleExecucaoThreadProcessarExportacao.ToList())
                {
                    if (!exec.thrd.IsAlive)
                    {
                        if (plog != null)
                        {
                            plog.GravarLog(enuTipoLog.Debug, "RemoveThreadListaProcessarExportacao",
                                exec.processo, exec.controle, null, null, null, null, null, null, null, null, "REMOVIDO", null);
                        }

                        ControleExecucaoThreadProcessarExportacao.Remove(exec);
                    }
                    else if (!bNonStop)
                    {
                        // Join blocks until that worker ends, so shutdown waits on each live
                        // thread in turn.
                        exec.thrd.Join();
                        ControleExecucaoThreadProcessarExportacao.Remove(exec);
                    }
                    else if (exec.dtexecucao.AddHours(2) < DateTime.Now)
                    {
                        // The entry is removed right after Abort is requested. A new thread for
                        // that type can then start in the same pass.
                        exec.thrd.Abort();
                        ControleExecucaoThreadProcessarExportacao.Remove(exec);
                        plog.GravarLog(enuTipoLog.Debug, "RemoveThreadListaProcessarExportacao", exec.processo,
                            exec.controle, null, null, null, null, null, null, null, null, "ABORT", null);
                    }
                }
            }
            catch (Exception e)
            {
                // One exception stops pruning for the rest of the list. It is logged only when a
                // log was supplied, so during shutdown it goes unrecorded.
                if (plog != null)
                {
                    plog.GravarLog(enuTipoLog.Error, "RemoveThreadListaProcessarExportacao", null, null, null, null,
                        null, null, null, null, null, null, null, null, null, null, e, EventoWindowsLog,
                        EventoWindowsFonte);
                }
            }
        }
        /// <summary>
        /// Adds one exportacaoarquivo_log row with the message and the current time, and saves it
        /// at once on the shared transaction's context. A failure is logged and swallowed, so the
        /// calling export continues.
        /// </summary>
        void ExportacaoArquivoIncluirLog(Transacao pTransacao, LogIncluir plog, long pIdExportacaoArquivo, string pMensagem)
        {
            try
            {
                using (exportacaoarquivo_logRepositorio repLog = new exportacaoarquivo_logRepositorio(pTransacao.getContext()))
                {
                    exportacaoarquivo_log oLog = new exportacaoarquivo_log();

                    oLog.idexportacaoarquivo = pIdExportacaoArquivo;
                    oLog.mensagem = pMensagem;
                    oLog.dtinc = DateTime.Now;
                    repLog.Adicionar(oLog);
                    repLog.SaveAll();
                }
            }
            catch (System.Exception ex)
            {
                plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ExportacaoArquivoIncluirLog", null, null, null, null, null, null, null, null, null, null, null, null, null, null, exception: ex, parEventoWindowsLog: EventoWindowsLog, parEventoWindowsFonte: EventoWindowsFonte);
            }
        }

    }
}
