/*
 * Runs the automatic generation of MDF-e documents for one queued request, and also provides a
 * polling loop that processes incoming invoices. GerarMDFeApartirColeta reads the request's
 * dratevioi field. Value 2 calls a stored function once per linked manifest. Value 1 either
 * imports MDF-e from XML or calls a processing function for the whole request. Failures are never
 * rethrown: error flags returned by the database functions and any caught exceptions go to two
 * logs, the general one (GravarLog) and the per-request automatic-document one
 * (GravarLogDocumentoAutomatico). ThreadNotaFiscalEntrada repeats ProcessarNotaFiscalEntrada, each
 * pass inside its own Transacao, until bNonStop is cleared.
 */
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Funcoes;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.Funcoes;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.Log;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
using Repositorio.Util;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Repositorio.Services.GerarDocumentoAutomatico
{
    public partial class GerarDocumentoAutomatico
    {
        /// <summary>
        /// Every repository and function object here is built from pTransacao.getContext(), so all
        /// reads and calls share one context. Since dratevioi cannot be both 2 and 1, at most one
        /// branch does work, and any other value makes the method a no-op.
        /// </summary>
        private void GerarMDFeApartirColeta(gerardocumentoautomatico gerardocaut, Transacao pTransacao, LogIncluir plog)
        {
            if (gerardocaut.dratevioi == 2)
            {
                // An exception while handling one manifest leaves the loop, so later manifests of
                // the same request are not attempted. It is logged with the ".Manifesto" suffix,
                // and execution then falls through to the second block, which does nothing for
                // dratevioi 2.
                try
                {
                    using (fnc_gerar_mdfeFuncao fncGeraMDFeFuncao = new fnc_gerar_mdfeFuncao(pTransacao.getContext()))
                    using (gerardocumentoautomatico_manifestoRepositorio gdamRepositorio = new gerardocumentoautomatico_manifestoRepositorio(pTransacao.getContext()))
                    {
                        // The link rows are the ones whose sequencia equals the request's
                        // sequencia. ToList reads them all before the loop starts, so the loop
                        // walks a fixed list while other queries run on the same context.
                        List<gerardocumentoautomatico_manifesto> lstGDAM = gdamRepositorio.Get(x => x.sequencia == gerardocaut.sequencia).ToList();
                        foreach (gerardocumentoautomatico_manifesto gdam in lstGDAM)
                        {
                            // A separate manifest repository is created and disposed for each link
                            // row.
                            using (manifestoRepositorio manifestoRepositorio = new manifestoRepositorio(pTransacao.getContext()))
                            {
                                // The seven-part key comes from the link row. When no manifest
                                // matches, the row is skipped without any log entry.
                                manifesto manifesto = manifestoRepositorio.Find(gdam.grupo, gdam.empresa, gdam.filial, gdam.unidade, gdam.diferenciadornumero, gdam.serie, gdam.numero);
                                if (manifesto != null)
                                {
                                    // Only manifests with no cancellation date get an MDF-e.
                                    // Cancelled ones are reported in the else branch.
                                    if (!manifesto.dtcancelamento.HasValue)
                                    {
                                        // All arguments are passed as strings in a fixed order:
                                        // "23", the seven key parts, the literal "NULL", the
                                        // emitting user's code and the request sequencia. Only the
                                        // first result row is read.
                                        fnc_gerar_mdfe fncGeraMDFe = fncGeraMDFeFuncao.ExecuteProc("fnc_gerar_mdfe", "23", gdam.grupo.ToString(), gdam.empresa.ToString(),
                                            gdam.filial.ToString(), gdam.unidade.ToString(), gdam.diferenciadornumero.ToString(), gdam.serie.ToString(), gdam.numero.ToString(),
                                            "NULL", gerardocaut.usuariocodigoemissor.ToString(), gerardocaut.sequencia.ToString()
                                        ).FirstOrDefault();
                                        // A successful call logs nothing and the loop moves on.
                                        // Only an erro flag produces the two log entries.
                                        if (fncGeraMDFe.erro)
                                        {
                                            // The message repeats the same eleven argument values
                                            // in the same order as the call, followed by a newline
                                            // and the function's own mensagem. This lets a logged
                                            // failure be reproduced by hand.
                                            string strErro = string.Format("Retorno método \"fnc_gerar_mdfe\" paramêtros({0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10}): ",
                                                "23", gdam.grupo, gdam.empresa, gdam.filial, gdam.unidade, gdam.diferenciadornumero, gdam.serie, gdam.numero, "NULL",
                                                gerardocaut.usuariocodigoemissor, gerardocaut.sequencia) + Environment.NewLine + fncGeraMDFe.mensagem;
                                            // The general log records this as Alerta and includes
                                            // the function's exceptioncontext. The entry is keyed
                                            // by the request's own document fields, not by the
                                            // manifest's key.
                                            plog.GravarLog(enuTipoLog.Alerta, this.ToString() + ".GerarMDFeApartirColeta", strErro, fncGeraMDFe.exceptioncontext, gerardocaut.tipodocumento,
                                                gerardocaut.grupo, gerardocaut.empresa, gerardocaut.filial, gerardocaut.unidade, gerardocaut.diferenciadornumero, gerardocaut.serie,
                                                gerardocaut.numero, null, null, null, gerardocaut.sequencia, null);

                                            // The same text goes to the per-request log with level
                                            // Erro under routine Rot_GerarDoc, so the two logs
                                            // record different severities for one failure.
                                            plog.GravarLogDocumentoAutomatico(
                                                (int)enuTipoLog.Erro, ParametroSistema.CodigoServico, gerardocaut.sequencia, enuRotinaEmissaoAutomatica.Rot_GerarDoc, this.ToString() + ".GerarMDFeApartirColeta",
                                                strErro, gerardocaut.usuariocodigoemissor, gerardocaut.tipodocumento, gerardocaut.grupo, gerardocaut.empresa, gerardocaut.filial,
                                                gerardocaut.unidade, gerardocaut.diferenciadornumero, gerardocaut.serie, gerardocaut.numero, null, null
                                            );
                                        }
                                    }
                                    else
                                    {
                                        // The message carries the manifest's key, so the cancelled
                                        // manifest can be identified even though the log entries
                                        // are keyed by the request.
                                        string strErro = string.Format("Manifesto cancelado mdfe não será gerado, pk({0},{1},{2},{3},{4},{5},{6}): ", gdam.grupo, gdam.empresa,
                                            gdam.filial, gdam.unidade, gdam.diferenciadornumero, gdam.serie, gdam.numero);
                                        plog.GravarLog(enuTipoLog.Alerta, this.ToString() + ".GerarMDFeApartirColeta", strErro, null, gerardocaut.tipodocumento,
                                            gerardocaut.grupo, gerardocaut.empresa, gerardocaut.filial, gerardocaut.unidade, gerardocaut.diferenciadornumero, gerardocaut.serie,
                                            gerardocaut.numero, null, null, null, gerardocaut.sequencia, null);

                                        plog.GravarLogDocumentoAutomatico(
                                            (int)enuTipoLog.Erro, ParametroSistema.CodigoServico, gerardocaut.sequencia, enuRotinaEmissaoAutomatica.Rot_GerarDoc, this.ToString() + ".GerarMDFeApartirColeta",
                                            strErro, gerardocaut.usuariocodigoemissor, gerardocaut.tipodocumento, gerardocaut.grupo, gerardocaut.empresa, gerardocaut.filial,
                                            gerardocaut.unidade, gerardocaut.diferenciadornumero, gerardocaut.serie, gerardocaut.numero, null, null
                                        );
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // In the catch, the message is null and the exception object itself is passed,
                    // together with the Windows event log name and source.
                    plog.GravarLog(enuTipoLog.Erro, this.ToString() + ".GerarMDFeApartirColeta.Manifesto", null, null, gerardocaut.tipodocumento,
                        gerardocaut.grupo, gerardocaut.empresa, gerardocaut.filial, gerardocaut.unidade, gerardocaut.diferenciadornumero, gerardocaut.serie,
                        gerardocaut.numero, null, null, null, gerardocaut.sequencia, ex, EventoWindowsLog, 
                        EventoWindowsFonte);

                    // This overload takes the exception in place of a message string.
                    plog.GravarLogDocumentoAutomatico(
                        (int)enuTipoLog.Erro, ParametroSistema.CodigoServico, gerardocaut.sequencia, enuRotinaEmissaoAutomatica.Rot_GerarDoc, this.ToString() + ".GerarMDFeApartirColeta.Manifesto",
                        ex, gerardocaut.usuariocodigoemissor, gerardocaut.tipodocumento, gerardocaut.grupo, gerardocaut.empresa, gerardocaut.filial,
                        gerardocaut.unidade, gerardocaut.diferenciadornumero, gerardocaut.serie, gerardocaut.numero, null, null
                    );
                }
            }
            // This block covers dratevioi 1, and its exceptions are logged with the ".Transporte"
            // suffix. It runs even after the first block has caught an exception.
            try
            {
                if (gerardocaut.dratevioi == 1)
                {
                    // A gerardocumentoapartirxmlmdfe value of 1 selects the XML import route. Any
                    // other value calls the processing function directly.
                    if (gerardocaut.gerardocumentoapartirxmlmdfe == 1)
                    {
                        using (fnc_manifestoeletronico_importarxml_gerarmdfeFuncao fncLoteMDFe = new fnc_manifestoeletronico_importarxml_gerarmdfeFuncao(pTransacao.getContext()))
                        {
                            // grupo, empresa, filial and unidade are nullable and unwrapped with
                            // .Value, so a null in any of them throws InvalidOperationException,
                            // which the catch below logs. The sixth argument is passed as null.
                            // Result rows without erro are ignored.
                            foreach (fnc_manifestoeletronico_importarxml_gerarmdfe mdfe in fncLoteMDFe.Executar(gerardocaut.grupo.Value, gerardocaut.empresa.Value, gerardocaut.filial.Value,
                                gerardocaut.unidade.Value, gerardocaut.usuariocodigoemissor, null, gerardocaut.sequencia))
                            {
                                if (mdfe.erro)
                                {
                                    // The sixth slot of the message shows the failing row's
                                    // chaveacesso rather than the null that was passed in, so the
                                    // failing document can be told apart.
                                    string strErro = string.Format("Retorno método \"fnc_manifestoeletronico_importarxml_gerarmdfe\" paramêtros({0},{1},{2},{3},{4},{5},{6}): ",
                                        gerardocaut.grupo.Value, gerardocaut.empresa.Value, gerardocaut.filial.Value,
                                        gerardocaut.unidade.Value, gerardocaut.usuariocodigoemissor, mdfe.chaveacesso, gerardocaut.sequencia) + Environment.NewLine + mdfe.mensagem;
                                    // Every error row is logged as Alerta in the general log,
                                    // whichever way it is handled next.
                                    plog.GravarLog(enuTipoLog.Alerta, this.ToString() + ".GerarMDFeApartirColeta", strErro, null, gerardocaut.tipodocumento,
                                        gerardocaut.grupo, gerardocaut.empresa, gerardocaut.filial, gerardocaut.unidade,
                                        gerardocaut.diferenciadornumero, gerardocaut.serie, gerardocaut.numero, null, null, null, gerardocaut.sequencia, null);
                                    // An error row flagged encerradotrocatrajeto = 1 triggers the
                                    // request-level processing function, and the import error
                                    // itself is not written to the per-request log. Other error
                                    // rows are written there by the else branch. Two flagged rows
                                    // in one result run the processing function twice.
                                    if (mdfe.encerradotrocatrajeto == 1)
                                    {
                                        using (fnc_gerardocumentoautomatico_processar_mdfeFuncao fncGerarDoc = new fnc_gerardocumentoautomatico_processar_mdfeFuncao(pTransacao.getContext()))
                                        {
                                            // The processing function receives only the emitting
                                            // user and the request sequencia, not the document
                                            // key.
                                            fnc_gerardocumentoautomatico_processar_mdfe fncGerarDocR = fncGerarDoc.Executar(gerardocaut.usuariocodigoemissor, gerardocaut.sequencia);
                                            // Only a failure of the processing function reaches
                                            // the per-request log on this path.
                                            if (fncGerarDocR.erro)
                                            {
                                                string strErro2 = string.Format("Retorno método \"fnc_gerardocumentoautomatico_processar_mdfe\" paramêtros({0},{1}): ",
                                                    gerardocaut.usuariocodigoemissor, gerardocaut.sequencia) + Environment.NewLine + fncGerarDocR.mensagem;
                                                plog.GravarLog(enuTipoLog.Alerta, this.ToString() + ".GerarMDFeApartirColeta", strErro2, null, gerardocaut.tipodocumento,
                                                    gerardocaut.grupo, gerardocaut.empresa, gerardocaut.filial, gerardocaut.unidade,
                                                    gerardocaut.diferenciadornumero, gerardocaut.serie, gerardocaut.numero, null, null, null, gerardocaut.sequencia, null);


                                                plog.GravarLogDocumentoAutomatico(
                                                    (int)enuTipoLog.Erro, ParametroSistema.CodigoServico, gerardocaut.sequencia, enuRotinaEmissaoAutomatica.Rot_GerarDoc, this.ToString() + ".GerarMDFeApartirColeta",
                                                    strErro2, gerardocaut.usuariocodigoemissor, gerardocaut.tipodocumento, gerardocaut.grupo, gerardocaut.empresa, gerardocaut.filial,
                                                    gerardocaut.unidade, gerardocaut.diferenciadornumero, gerardocaut.serie, gerardocaut.numero, null, null
                                                );
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // For an import error without the route-change flag, the
                                        // import message itself becomes the per-request log entry.
                                        plog.GravarLogDocumentoAutomatico(
                                            (int)enuTipoLog.Erro, ParametroSistema.CodigoServico, gerardocaut.sequencia, enuRotinaEmissaoAutomatica.Rot_GerarDoc, this.ToString() + ".GerarMDFeApartirColeta",
                                            strErro, gerardocaut.usuariocodigoemissor, gerardocaut.tipodocumento, gerardocaut.grupo, gerardocaut.empresa, gerardocaut.filial,
                                            gerardocaut.unidade, gerardocaut.diferenciadornumero, gerardocaut.serie, gerardocaut.numero, null, null
                                        );
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // The non-XML route makes one call for the whole request, the same one
                        // used after a flagged import error.
                        using (fnc_gerardocumentoautomatico_processar_mdfeFuncao fncGerarDoc = new fnc_gerardocumentoautomatico_processar_mdfeFuncao(pTransacao.getContext()))
                        {
                            fnc_gerardocumentoautomatico_processar_mdfe fncGerarDocR = fncGerarDoc.Executar(gerardocaut.usuariocodigoemissor, gerardocaut.sequencia);
                            // Handled as on the import path: nothing is logged on success, and on
                            // erro the function's mensagem is logged twice.
                            if (fncGerarDocR.erro)
                            {
                                string strErro2 = string.Format("Retorno método \"fnc_gerardocumentoautomatico_processar_mdfe\" paramêtros({0},{1}): ",
                                    gerardocaut.usuariocodigoemissor, gerardocaut.sequencia) + Environment.NewLine + fncGerarDocR.mensagem;
                                plog.GravarLog(enuTipoLog.Alerta, this.ToString() + ".GerarMDFeApartirColeta", strErro2, null, gerardocaut.tipodocumento,
                                    gerardocaut.grupo, gerardocaut.empresa, gerardocaut.filial, gerardocaut.unidade,
                                    gerardocaut.diferenciadornumero, gerardocaut.serie, gerardocaut.numero, null, null, null, gerardocaut.sequencia, null);


                                plog.GravarLogDocumentoAutomatico(
                                    (int)enuTipoLog.Erro, ParametroSistema.CodigoServico, gerardocaut.sequencia, enuRotinaEmissaoAutomatica.Rot_GerarDoc, this.ToString() + ".GerarMDFeApartirColeta",
                                    strErro2, gerardocaut.usuariocodigoemissor, gerardocaut.tipodocumento, gerardocaut.grupo, gerardocaut.empresa, gerardocaut.filial,
                                    gerardocaut.unidade, gerardocaut.diferenciadornumero, gerardocaut.serie, gerardocaut.numero, null, null
                                );
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions from either route of the dratevioi 1 branch end up here.
                plog.GravarLog(enuTipoLog.Erro, this.ToString() + ".GerarMDFeApartirColeta.Transporte", null, null, gerardocaut.tipodocumento,
                    gerardocaut.grupo, gerardocaut.empresa, gerardocaut.filial, gerardocaut.unidade, gerardocaut.diferenciadornumero, gerardocaut.serie,
                    gerardocaut.numero, null, null, null, gerardocaut.sequencia, ex, EventoWindowsLog,
                    EventoWindowsFonte);

                plog.GravarLogDocumentoAutomatico(
                    (int)enuTipoLog.Erro, ParametroSistema.CodigoServico, gerardocaut.sequencia, enuRotinaEmissaoAutomatica.Rot_GerarDoc, this.ToString() + ".GerarMDFeApartirColeta.Transporte",
                    ex, gerardocaut.usuariocodigoemissor, gerardocaut.tipodocumento, gerardocaut.grupo, gerardocaut.empresa, gerardocaut.filial,
                    gerardocaut.unidade, gerardocaut.diferenciadornumero, gerardocaut.serie, gerardocaut.numero, null, null
                );
            }
        }
        /// <summary>
        /// Intended to run for a long time as a worker loop for the given grupo and empresa, which
        /// are forwarded unchanged to every pass.
        /// </summary>
        public void ThreadNotaFiscalEntrada(int pGrupo, int pEmpresa)
        {
            try
            {
                // bNonStop is checked before each pass and again before the wait. Clearing it
                // during a pass therefore ends the loop right after that pass, with no final
                // sleep.
                while (this.bNonStop)
                {
                    // Each pass gets a new Transacao, disposed by the using block before the
                    // sleep. No transaction is held across the wait.
                    using (Transacao pTransacao = new Transacao())
                    {
                        // The logger is bound to this pass's context. Its five boolean flags are
                        // all passed as false.
                        LogIncluir Log = new LogIncluir(enuCodigoServico.FensaBex, EventoWindowsLog, EventoWindowsFonte, pTransacao.getContext(), false, false, false, false, false);
                        // Log.GravaLog is registered on the transaction before processing starts,
                        // so it is in place for everything this pass runs.
                        pTransacao.SetProcedureLog(Log.GravaLog);
                        ProcessarNotaFiscalEntrada(pGrupo, pEmpresa, pTransacao, Log);
                    }

                    if (this.bNonStop)
                        System.Threading.Thread.Sleep(this.BuscaTempoPadrao(ParametroSistema.TempoPadraoProcessamentoNFEntradaMDe));
                }
            }
            catch (Exception e)
            {
                // Any exception that escapes a pass ends the whole loop. It is written to the
                // Windows event log as an Error and the method returns, with no retry here.
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, System.Diagnostics.EventLogEntryType.Error, e);
            }
        }
    }
}
