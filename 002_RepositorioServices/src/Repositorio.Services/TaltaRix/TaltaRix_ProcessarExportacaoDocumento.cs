/*
 * Part of the TaltaRix class that handles document export runs. One routine records the status row
 * for a scheduled export whose generated file came out empty or failed, and rewrites that row's
 * name/value parameter rows, all in a single transaction. It updates the existing row on a
 * regeneration request and inserts a new row otherwise. Another routine prunes the worker thread
 * list, waiting on live threads when bNonStop is false. The third expands brace placeholders in a
 * file name template from the execution time and the record's fields, and uses a fixed code-based
 * name when the template is blank.
 */
using Newtonsoft.Json;
using Repositorio.DAL;
using Repositorio.Entidades;
using Repositorio.Services.Maintenance;
using Repositorio.DAL.Repositorios;
using System;
using System.Collections.Generic;
using System.Linq;
using Repositorio.Entidades.Repositorios;
using System.Text.RegularExpressions;
using Repositorio.Entidades.Funcoes;
using Repositorio.DAL.Contexto;
using System.IO.Compression;
using Repositorio.Services.TaltaRix;

namespace Repositorio.Services.TaltaRix
{
    public partial class TaltaRix
    {
        /// <summary>
        /// Records the result of a generation that gave an empty file or an error. Begin, the
        /// status write, the parameter rewrite and Commit all share pTransacao's context, so an
        /// exception rolls back both tables together; the exception is logged and not rethrown.
        /// </summary>
        private void ProcessarExportacaoDocumentoRegistroErroArquivoVazio(Repositorio.DAL.Contexto.Transacao pTransacao, Repositorio.Services.Maintenance.LogIncluir plog, Repositorio.Entidades.Funcoes.fnc_exportacaodocumento_retornar_horarioexecucao pRegistro, retGerarArquivo pArquivoGerado)
        {
            try
            {
                pTransacao.Begin();

                // Both using blocks share this instance. The parameter rows below take their
                // foreign key from its id, so it must be either the loaded row or the freshly
                // numbered one.
                exportacaodocumento_destino_horario_status exportDocDestHorStatus = new exportacaodocumento_destino_horario_status();

                using (Repositorio.DAL.Repositorios.exportacaodocumento_destino_horario_statusRepositorio repositorioExportacaoDestinoHorario = new exportacaodocumento_destino_horario_statusRepositorio(pTransacao.getContext()))
                {
                    // regerar 1 marks a regeneration request for an existing status row, found by
                    // idexportacaodocumentodestinohorariostatus. Any other value inserts a new
                    // row.
                    if (pRegistro.regerar == 1)
                    {
                        exportDocDestHorStatus = repositorioExportacaoDestinoHorario.Find(pRegistro.idexportacaodocumentodestinohorariostatus);

                        exportDocDestHorStatus.idexportacaoarquivo = null;
                        // The stored name is "name.ext" when an extension is present, else the
                        // bare name; e.g. nomearquivo "REL01" with extensao "csv" gives
                        // "REL01.csv".
                        exportDocDestHorStatus.nomearquivo = !string.IsNullOrEmpty(pArquivoGerado.extensao) ? $"{pArquivoGerado.nomearquivo}.{pArquivoGerado.extensao}" : pArquivoGerado.nomearquivo;
                        exportDocDestHorStatus.idrelatorio = pRegistro.idrelatorio;
                        exportDocDestHorStatus.idrelatorioupload = pRegistro.idrelatorioupload;
                        exportDocDestHorStatus.urllatromi = pArquivoGerado.linkarquivo;
                        exportDocDestHorStatus.grupoloteexportacaoedi = pArquivoGerado.grupoEdiLote;
                        exportDocDestHorStatus.empresaloteexportacaoedi = pArquivoGerado.empresaEdiLote;
                        exportDocDestHorStatus.idloteexportacaoedi = pArquivoGerado.sequenciaEdiLote;
                        // Setting 2 takes the row out of the regeneration-request state that the
                        // check above looks for.
                        exportDocDestHorStatus.regerar = 2;
                        exportDocDestHorStatus.dthoraexecucaoregeracao = DateTime.Now;
                        exportDocDestHorStatus.dtalt = DateTime.Now;

                        // An empty file without error gets situacaoarquivo 1 and visualizado 1. An
                        // error wins over empty and gets 3 and 2. If neither flag is set, these
                        // fields keep the values loaded by Find.
                        if (!pArquivoGerado.erro && pArquivoGerado.arquivovazio)
                        {
                            exportDocDestHorStatus.situacaoarquivo = 1;
                            exportDocDestHorStatus.visualizado = 1;
                            exportDocDestHorStatus.mensagemerro = pArquivoGerado.mensagem;
                        }
                        else if (pArquivoGerado.erro)
                        {
                            exportDocDestHorStatus.situacaoarquivo = 3;
                            exportDocDestHorStatus.visualizado = 2;
                            exportDocDestHorStatus.mensagemerro = pArquivoGerado.mensagem;
                        }

                        // The name array lists the columns passed to the update, including
                        // idexportacaoarquivo so its cleared value goes along with the rest.
                        repositorioExportacaoDestinoHorario.Atualizar(exportDocDestHorStatus, new string[] { "nomearquivo", "idrelatorio", "idrelatorioupload", "urllatromi", "grupoloteexportacaoedi", "empresaloteexportacaoedi", "idloteexportacaoedi", "situacaoarquivo", "regerar", "visualizado", "mensagemerro", "dthoraexecucaoregeracao", "dtalt", "idexportacaoarquivo" });
                    }
                    else
                    {
                        // The new id is drawn from the named sequence before the insert, so the
                        // parameter rows can reference it inside the same transaction.
                        exportDocDestHorStatus.id = (long)repositorioExportacaoDestinoHorario.Sequence("exportacaodocumento_destino_horario_status");

                        exportDocDestHorStatus.idexportacaodocumentodestino = (long)pRegistro.idexportacaodocumentodestino;
                        exportDocDestHorStatus.idexportacaodocumentohorario = (long)pRegistro.idexportacaodocumentohorario;
                        exportDocDestHorStatus.dthoraexecucao = pRegistro.datahoraexecucao;
                        exportDocDestHorStatus.nomearquivo = !string.IsNullOrEmpty(pArquivoGerado.extensao) ? $"{pArquivoGerado.nomearquivo}.{pArquivoGerado.extensao}" : pArquivoGerado.nomearquivo;
                        exportDocDestHorStatus.idrelatorio = pRegistro.idrelatorio;
                        exportDocDestHorStatus.idrelatorioupload = pRegistro.idrelatorioupload;
                        exportDocDestHorStatus.urllatromi = pArquivoGerado.linkarquivo;
                        exportDocDestHorStatus.grupoloteexportacaoedi = pArquivoGerado.grupoEdiLote;
                        exportDocDestHorStatus.empresaloteexportacaoedi = pArquivoGerado.empresaEdiLote;
                        exportDocDestHorStatus.idloteexportacaoedi = pArquivoGerado.sequenciaEdiLote;
                        exportDocDestHorStatus.dtinc = DateTime.Now;

                        // Same status codes as the update branch, but regerar is also set only in
                        // these two cases. A result that is neither empty nor an error leaves
                        // situacaoarquivo, regerar, visualizado and mensagemerro unset.
                        if (!pArquivoGerado.erro && pArquivoGerado.arquivovazio)
                        {
                            exportDocDestHorStatus.situacaoarquivo = 1;
                            exportDocDestHorStatus.regerar = 2;
                            exportDocDestHorStatus.visualizado = 1;
                            exportDocDestHorStatus.mensagemerro = pArquivoGerado.mensagem;
                        }
                        else if (pArquivoGerado.erro)
                        {
                            exportDocDestHorStatus.situacaoarquivo = 3;
                            exportDocDestHorStatus.regerar = 2;
                            exportDocDestHorStatus.visualizado = 2;
                            exportDocDestHorStatus.mensagemerro = pArquivoGerado.mensagem;
                        }

                        repositorioExportacaoDestinoHorario.Adicionar(exportDocDestHorStatus);
                    }

                    // The status row is saved before any parameter row is written.
                    repositorioExportacaoDestinoHorario.SaveAll();
                }

                using (Repositorio.DAL.Repositorios.exportacaodocumento_destino_horario_status_parametroRepositorio repositorioExportacaoDestinoHorarioParametro = new exportacaodocumento_destino_horario_status_parametroRepositorio(pTransacao.getContext()))
                {
                    // On regeneration, the old parameter rows of this status are deleted first, so
                    // the new list replaces them instead of adding to them.
                    if (pRegistro.regerar == 1)
                    {
                        repositorioExportacaoDestinoHorarioParametro.Excluir(x => x.idexportdocdesthorstat == exportDocDestHorStatus.id);
                        repositorioExportacaoDestinoHorarioParametro.SaveAll();
                    }

                    // A null list writes no parameters. Each entry is copied into a new row
                    // holding only nome and valor, keyed to the status row, and saved one at a
                    // time; duplicate names become separate rows.
                    if (pArquivoGerado.lstParametros != null)
                    {
                        foreach (exportacaodocumento_destino_horario_status_parametro exportDocDest in pArquivoGerado.lstParametros)
                        {
                            exportacaodocumento_destino_horario_status_parametro exportDocDestNovo = new exportacaodocumento_destino_horario_status_parametro();

                            exportDocDestNovo.idexportdocdesthorstat = exportDocDestHorStatus.id;
                            exportDocDestNovo.nome = exportDocDest.nome;
                            exportDocDestNovo.valor = exportDocDest.valor;

                            repositorioExportacaoDestinoHorarioParametro.Adicionar(exportDocDestNovo);
                            repositorioExportacaoDestinoHorarioParametro.SaveAll();
                        }
                    }
                }

                pTransacao.Commit();
            }
            catch (Exception e)
            {
                // Undoes both the status and the parameter writes before the error is logged under
                // this method's name.
                pTransacao.Rollback();

                plog.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error, this.ToString() + ".ProcessarExportacaoDocumentoRegistroErroArquivoVazio", null, null, null, null, null, null, null, null, null, null, null, null, null, null, e, EventoWindowsLog, EventoWindowsFonte);
            }
        }

        /// <summary>
        /// Prunes ControleExecucaoThreadProcessarExportacaoDocumento. The loop runs over a ToList
        /// copy, so entries can be removed from the live list during iteration.
        /// </summary>
        private void RemoveThreadListaProcessarExportacaoDocumento(Repositorio.Services.Maintenance.LogIncluir plog)
        {
            try
            {
                foreach (ControleEmissao ctrl in ControleExecucaoThreadProcessarExportacaoDocumento.ToList())
                {
                    // Finished threads are removed; the debug entry is logged only when plog is
                    // given.
                    if (!ctrl.thrd.IsAlive)
                    {
                        if (plog != null)
                            plog.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Debug, "RemoveThreadListaProcessarExportacaoDocumento", ctrl.processo, ctrl.controle, null, null, null, null, null, null, null, null, "REMOVIDO", null, null, null, null);

                        ControleExecucaoThreadProcessarExportacaoDocumento.Remove(ctrl);
                    }
                    else
                    {
                        // With bNonStop false, a live thread is joined, which blocks the caller
                        // until it ends, and is then removed. With bNonStop true, live threads
                        // stay in the list for a later pass.
                        if (bNonStop == false)
                        {
                            ctrl.thrd.Join();
                            ControleExecucaoThreadProcessarExportacaoDocumento.Remove(ctrl);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Errors are not rethrown and are logged only if plog is not null.
                if (plog != null)
                    plog.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error, "RemoveThreadListaProcessarExportacaoDocumento", null, null, null, null, null, null, null, null, null, null, null, null, null, null, e, EventoWindowsLog, EventoWindowsFonte);
            }
        }

        /// <summary>
        /// Builds a file name from a template. Tokens match case-insensitively. Each pattern
        /// includes its closing brace, so {AA} does not match inside {AAAA}, and {SEQUENCIA} does
        /// not match {SEQUENCIAARQUIVO} or {SEQUENCIACLIENTE}.
        /// </summary>
        public string trataNomeArquivo(fnc_exportacaodocumento_retornar_horarioexecucao pRegistro, string pTexto, DateTime? pDataHoraExecucao)
        {
            // A null execution time falls back to the current local time.
            DateTime dataHoraExecucao = (pDataHoraExecucao.HasValue ? pDataHoraExecucao.Value : DateTime.Now);

            if (string.IsNullOrEmpty(pTexto))
                pTexto = string.Empty;

            string retorno = pTexto;

            // A whitespace-only template takes the fallback branch, the same as an empty one.
            if (!string.IsNullOrEmpty(retorno) && !(string.IsNullOrWhiteSpace(retorno)))
            {
                retorno = Regex.Replace(retorno, "{DD}", Convert.ToString(dataHoraExecucao.Day).PadLeft(2, '0'), RegexOptions.IgnoreCase);
                retorno = Regex.Replace(retorno, "{MM}", Convert.ToString(dataHoraExecucao.Month).PadLeft(2, '0'), RegexOptions.IgnoreCase);
                // Two-digit year: 2024 is padded to "2024", and characters 2 and 3 give "24".
                retorno = Regex.Replace(retorno, "{AA}", Convert.ToString(dataHoraExecucao.Year).PadLeft(4, '0').Substring(2, 2), RegexOptions.IgnoreCase);
                retorno = Regex.Replace(retorno, "{AAAA}", Convert.ToString(dataHoraExecucao.Year).PadLeft(4, '0'), RegexOptions.IgnoreCase);
                retorno = Regex.Replace(retorno, "{YYYY}", Convert.ToString(dataHoraExecucao.Year).PadLeft(4, '0'), RegexOptions.IgnoreCase);
                retorno = Regex.Replace(retorno, "{HH}", Convert.ToString(dataHoraExecucao.Hour).PadLeft(2, '0'), RegexOptions.IgnoreCase);
                retorno = Regex.Replace(retorno, "{MI}", Convert.ToString(dataHoraExecucao.Minute).PadLeft(2, '0'), RegexOptions.IgnoreCase);
                retorno = Regex.Replace(retorno, "{SS}", Convert.ToString(dataHoraExecucao.Second).PadLeft(2, '0'), RegexOptions.IgnoreCase);
                retorno = Regex.Replace(retorno, "{G_USUARIO}", "SERVICO", RegexOptions.IgnoreCase);
                retorno = Regex.Replace(retorno, "{GRUPO}", pRegistro.grupo.ToString(), RegexOptions.IgnoreCase);
                retorno = Regex.Replace(retorno, "{EMPRESA}", pRegistro.empresa.ToString(), RegexOptions.IgnoreCase);
                retorno = Regex.Replace(retorno, "{FILIAL}", pRegistro.filial.ToString(), RegexOptions.IgnoreCase);
                retorno = Regex.Replace(retorno, "{UNIDADE}", pRegistro.unidade.ToString(), RegexOptions.IgnoreCase);
                // {SEQUENCIA} takes the record's sequenciacliente field as stored, unlike
                // {SEQUENCIACLIENTE} below, which is computed.
                retorno = Regex.Replace(retorno, "{SEQUENCIA}", pRegistro.sequenciacliente.ToString(), RegexOptions.IgnoreCase);                
                retorno = Regex.Replace(retorno, "{SEQUENCIAARQUIVO}", pRegistro.sequenciaarquivo.ToString(), RegexOptions.IgnoreCase);
                // A null cnpjcpfcodigo is replaced by an empty string.
                retorno = Regex.Replace(retorno, "{CNPJCPFCODIGO}", pRegistro.cnpjcpfcodigo ?? string.Empty, RegexOptions.IgnoreCase);

                // Client sequence = sequenciaarquivo + sequenciainicialcliente - 1, floored at 0
                // and wrapped to fit four digits.
                if (retorno.ToUpper().Contains("{SEQUENCIACLIENTE}"))
                {
                    long? sequenciacliente;

                    long? SequenciaArquivo = pRegistro.sequenciaarquivo;
                    long? SequenciaInicialCliente = pRegistro.sequenciainicialcliente;

                    // If either operand is null the sum is null, both range checks are false, and
                    // the token becomes "0000", because Convert.ToString of a null value returns
                    // an empty string.
                    sequenciacliente = SequenciaArquivo + SequenciaInicialCliente;

                    int pular = 1;

                    sequenciacliente = sequenciacliente - pular;

                    if (sequenciacliente < 0)
                        sequenciacliente = 0;

                    // Above 9999, the largest multiple of 9999 is subtracted; the division is
                    // already integer, so Truncate changes nothing. Examples: 10000 gives a = 1
                    // and result 1 ("0001"); 20000 gives 20000 - 19998 = 2; 9999 itself is kept.
                    if (sequenciacliente > 9999)
                    {
                        int a, b;

                        b = 9999;
                        a = Convert.ToInt32(Math.Truncate(Convert.ToDecimal((sequenciacliente / b))));
                        pular = a * 9999;

                        sequenciacliente = sequenciacliente - pular;
                    }

                    // Padded to at least four digits; e.g. sequenciaarquivo 5 with
                    // sequenciainicialcliente 1 gives 5, written "0005".
                    retorno = Regex.Replace(retorno, "{SEQUENCIACLIENTE}", Convert.ToString(sequenciacliente).PadLeft(4, '0'), RegexOptions.IgnoreCase);
                }
            }
            else
            {
                // Fallback name; e.g. idexportacaodocumento 7, grupo 1, empresa 2 and
                // sequenciaarquivo 30 give "COD7G1E2SA30".
                retorno = "COD" + pRegistro.idexportacaodocumento + "G" + pRegistro.grupo + "E" + pRegistro.empresa + "SA" + pRegistro.sequenciaarquivo;
            }
            return retorno;
        }
    }

}
