/*
 * Checks and renumbers the print numbers of a receipt (document type 8) inside a transaction the
 * caller supplies, and prunes worker threads from a shared receipt thread list. trocarNumeroRecibo
 * first loads a print configuration. It then runs a validation database function and finally a
 * number-swap function, whose returned start and end numbers drive one
 * fnc_busca_faturas_documentos call per number. Both database functions run on the context of the
 * passed transaction. Each handled failure writes to the general log and the automatic-document
 * log, then returns a retornoTrocaNumero with erro set and a message. RemoveThreadListaRecibo
 * walks a copy of ControleExecucaoThreadRecibo, removing finished threads and, when bNonStop is
 * false, waiting for live ones first.
 */
using System;
using System.Linq;
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Funcoes;
using Repositorio.Entidades.Funcoes;
using Repositorio.Entidades.Repositorios;

namespace Repositorio.Services.ProcessamentoDocumentoEletronico
{
    public partial class ProcessamentoDocumentoEletronico
    {

        /// <summary>
        /// Runs three stages in order: configuration, validation, then swap and fetch. The first
        /// stage to fail sets erro and mensagem and returns at once. Only the empty-range case
        /// below rolls back pTransacao; the other failures return with the transaction left as it
        /// was.
        /// </summary>
        private retornoTrocaNumero trocarNumeroRecibo(recibo pRecibo, Transacao pTransacao, Maintenance.LogIncluir plog)
        {
            retornoTrocaNumero objRetorno = new retornoTrocaNumero();
            try
            {
                Transacao transacao = pTransacao;
                // The literal 8 is repeated directly in every log call and procedure argument
                // below, so changing this variable alone does not change those.
                int tipoDocumento = 8;
                int grupo = pRecibo.grupo;
                int empresa = pRecibo.empresa;
                int filial = pRecibo.filial;
                int unidade = pRecibo.unidade;
                int diferenciadorNumero = pRecibo.diferenciadornumero;
                int? serie = pRecibo.serie;
                int ano = pRecibo.numero;
                int? codigoUsuario = pRecibo.codigousuario;
                // codigoUsuario.Value throws InvalidOperationException when the receipt has no
                // user code. The outer catch then reads it with GetValueOrDefault, so a null user
                // code does not throw a second time there.
                ConfiguracaoImpressao objConfiguracaoImpressao = BuscarConfiguracaoImpressao
                (
                    transacao,
                    tipoDocumento,
                    grupo,
                    empresa,
                    filial,
                    unidade,
                    diferenciadorNumero,
                    serie,
                    ano,
                    null,
                    null,
                    codigoUsuario.Value
                );

                #region Log
                // A non-empty Mensagem from the configuration lookup is treated as a failure. It
                // is logged as a warning, and no database function runs.
                if (!string.IsNullOrEmpty(objConfiguracaoImpressao.Mensagem))
                {
                    plog.GravarLog(Maintenance.Enums.enuTipoLog.Warning, ToString() + ".trocarNumeroRecibo", objConfiguracaoImpressao.Mensagem, null, 8, pRecibo.grupo, pRecibo.empresa, pRecibo.filial, pRecibo.unidade, pRecibo.diferenciadornumero, pRecibo.serie, pRecibo.numero, null, null);
                    plog.GravarLogDocumentoAutomatico(2, ParametroSistema.CodigoServico, 0, Maintenance.Enums.enuRotinaEmissaoAutomatica.NotaFiscalTipoLoteProcessamento, ToString() + ".trocarNumeroRecibo", objConfiguracaoImpressao.Mensagem, codigoUsuario.Value, 8, pRecibo.grupo, pRecibo.empresa, pRecibo.filial, pRecibo.unidade, pRecibo.diferenciadornumero, pRecibo.serie, pRecibo.numero, null, null);

                    objRetorno.erro = true;
                    objRetorno.mensagem = objConfiguracaoImpressao.Mensagem;
                    return objRetorno;
                }
                #endregion

                #region Verificar se os dados para impressão estão nos termos requeridos para permitir a impressão
                // The values selected by the configuration (differentiator, series, CNPJ/CPF code,
                // print range, form control number) are what this check and the swap below
                // receive, not the receipt's own differentiator and series.
                fnc_verifica_dados_imprimir objTemplate = null;
                using (fnc_verifica_dados_imprimirFuncao obj = new fnc_verifica_dados_imprimirFuncao(pTransacao.getContext()))
                {
                    // Arguments are passed as SQL literal text. Numbers are concatenated as they
                    // are. The CNPJ/CPF code becomes NULL when empty, or is wrapped in single
                    // quotes with inner quotes doubled, so 12'3 becomes '12''3'.
                    // FiltrarPorSituacao becomes NULL when null. Only the first returned row is
                    // used.
                    objTemplate = obj.ExecuteProc("fnc_verifica_dados_imprimir", @"8"
                    , @"" + pRecibo.grupo + ""
                    , @"" + pRecibo.empresa + ""
                    , @"" + pRecibo.filial + ""
                    , @"" + pRecibo.unidade + ""
                    , @"" + objConfiguracaoImpressao.DiferenciadorNumeroaserUtilizado + ""
                    , @"" + objConfiguracaoImpressao.SerieaserUtilizada + ""
                    , @"" + pRecibo.numero + ""
                    , @"" + (string.IsNullOrEmpty(objConfiguracaoImpressao.CnpjCpfCodigoaserUtilizado) ? "NULL" : "'" + objConfiguracaoImpressao.CnpjCpfCodigoaserUtilizado.Replace("'", "''") + "'") + ""
                    , @"NULL"
                    , @"" + pRecibo.codigousuario + ""
                    , @"" + objConfiguracaoImpressao.NumeroInicialASerImpresso + ""
                    , @"" + objConfiguracaoImpressao.NumerofinalaSerImpresso + ""
                    , @"'I'"
                    , @"" + objConfiguracaoImpressao.NumeroControleFormulario + ""
                    , @"" + objConfiguracaoImpressao.NumeroInicial + ""
                    , @"" + (objConfiguracaoImpressao.FiltrarPorSituacao != null ? objConfiguracaoImpressao.FiltrarPorSituacao.ToString() : "NULL") + ""
                   ).FirstOrDefault();
                }

                // If the validation function returns no rows, FirstOrDefault yields null and this
                // dereference throws, which lands in the outer catch. A non-empty mensagem is
                // logged at Debug level and returned as the failure.
                if (!string.IsNullOrEmpty(objTemplate.mensagem))
                {
                    plog.GravarLog(Maintenance.Enums.enuTipoLog.Debug, ToString() + ".trocarNumeroRecibo", objTemplate.mensagem, null, 8, pRecibo.grupo, pRecibo.empresa, pRecibo.filial, pRecibo.unidade, pRecibo.diferenciadornumero, pRecibo.serie, pRecibo.numero, null, null);
                    plog.GravarLogDocumentoAutomatico(2, ParametroSistema.CodigoServico, 0, Maintenance.Enums.enuRotinaEmissaoAutomatica.NotaFiscalTipoLoteProcessamento, ToString() + ".trocarNumeroRecibo", objTemplate.mensagem, codigoUsuario.Value, 8, pRecibo.grupo, pRecibo.empresa, pRecibo.filial, pRecibo.unidade, pRecibo.diferenciadornumero, pRecibo.serie, pRecibo.numero, null, null);

                    objRetorno.erro = true;
                    objRetorno.mensagem = objTemplate.mensagem;
                    return objRetorno;
                }
                #endregion

                #region Trocar os Numeros na Impressão
                // This inner try logs exceptions together with the receipt's key values, whereas
                // the outer catch's general log call passes nulls for them.
                try
                {
                    fnc_troca_numeros_documentos_na_impressao objTrocaNumeros = null;
                    using (fnc_troca_numeros_documentos_na_impressaoFuncao obj = new fnc_troca_numeros_documentos_na_impressaoFuncao(pTransacao.getContext()))
                    {
                        // The argument order differs from the validation call. The user code comes
                        // after the print range, and the 'I' literal and form control number are
                        // not passed.
                        objTrocaNumeros = obj.ExecuteProc<fnc_troca_numeros_documentos_na_impressao>("fnc_troca_numeros_documentos_na_impressao", @"8"
                        , @"" + pRecibo.grupo + ""
                        , @"" + pRecibo.empresa + ""
                        , @"" + pRecibo.filial + ""
                        , @"" + pRecibo.unidade + ""
                        , @"" + objConfiguracaoImpressao.DiferenciadorNumeroaserUtilizado + ""
                        , @"" + objConfiguracaoImpressao.SerieaserUtilizada + ""
                        , @"" + pRecibo.numero + ""
                        , @"" + (string.IsNullOrEmpty(objConfiguracaoImpressao.CnpjCpfCodigoaserUtilizado) ? "NULL" : "'" + objConfiguracaoImpressao.CnpjCpfCodigoaserUtilizado.Replace("'", "''") + "'") + ""
                        , @"NULL"
                        , @"" + objConfiguracaoImpressao.NumeroInicialASerImpresso + ""
                        , @"" + objConfiguracaoImpressao.NumerofinalaSerImpresso + ""
                        , @"" + pRecibo.codigousuario + ""
                        , @"" + objConfiguracaoImpressao.NumeroInicial + ""
                        , @"" + (objConfiguracaoImpressao.FiltrarPorSituacao != null ? objConfiguracaoImpressao.FiltrarPorSituacao.ToString() : "NULL") + ""
                       ).FirstOrDefault();

                        // A zero start or end number is treated as no range assigned. Example:
                        // start 0 and end 57 still fails, because either being zero is enough.
                        if (objTrocaNumeros.numeroinicialaserretornado == 0 || objTrocaNumeros.numerofinalaserretornado == 0)
                        {
                            // The rollback acts on the caller's transaction object before the
                            // failure is logged and returned.
                            pTransacao.Rollback();

                            string msgErro = string.Format("Não foi possível imprimir o documento, (tipodocumento, Grupo, Empresa, Filial, Unidade, DiferenciadorNumero, Serie, Numero) = ({0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}).", 8, pRecibo.grupo, pRecibo.empresa, pRecibo.filial, pRecibo.unidade, pRecibo.diferenciadornumero, pRecibo.serie, pRecibo.numero);
                            plog.GravarLog(Maintenance.Enums.enuTipoLog.Debug, ToString() + ".trocarNumeroRecibo", msgErro, null, 8, pRecibo.grupo, pRecibo.empresa, pRecibo.filial, pRecibo.unidade, pRecibo.diferenciadornumero, pRecibo.serie, pRecibo.numero, null, null);
                            plog.GravarLogDocumentoAutomatico(2, ParametroSistema.CodigoServico, 0, Maintenance.Enums.enuRotinaEmissaoAutomatica.NotaFiscalTipoLoteProcessamento, ToString() + ".trocarNumeroRecibo", msgErro, codigoUsuario.Value, 8, pRecibo.grupo, pRecibo.empresa, pRecibo.filial, pRecibo.unidade, pRecibo.diferenciadornumero, pRecibo.serie, pRecibo.numero, null, null);

                            objRetorno.erro = true;
                            objRetorno.mensagem = msgErro;
                            return objRetorno;
                        }

                        // The range is inclusive: start 101 and end 103 makes three calls with i =
                        // 101, 102 and 103. If start exceeds end, the loop body never runs. The
                        // results of each call are discarded, and the same function wrapper is
                        // reused through its generic ExecuteProc.
                        for (int i = objTrocaNumeros.numeroinicialaserretornado; i <= objTrocaNumeros.numerofinalaserretornado; i++)
                        {
                            obj.ExecuteProc<fnc_busca_faturas_documentos>("fnc_busca_faturas_documentos", @"" + pRecibo.grupo + ""
                            , @"" + pRecibo.empresa + ""
                            , @"" + pRecibo.filial + ""
                            , @"" + pRecibo.unidade + ""
                            , @"" + objConfiguracaoImpressao.DiferenciadorNumeroaserUtilizado + ""
                            , @"" + objConfiguracaoImpressao.SerieaserUtilizada + ""
                            , @"" + i + ""
                            , @"8"
                            , @"" + (string.IsNullOrEmpty(objConfiguracaoImpressao.CnpjCpfCodigoaserUtilizado) ? "NULL" : "'" + objConfiguracaoImpressao.CnpjCpfCodigoaserUtilizado.Replace("'", "''") + "'") + ""
                            , @"NULL"
                           );
                        }
                    }


                }
                catch (Exception ex)
                {
                    // pRecibo.codigousuario.Value here throws again when the user code is null,
                    // and that exception then propagates to the outer catch.
                    plog.GravarLog(Maintenance.Enums.enuTipoLog.Debug, ToString() + ".trocarNumeroRecibo", null, null, 8, pRecibo.grupo, pRecibo.empresa, pRecibo.filial, pRecibo.unidade, pRecibo.diferenciadornumero, pRecibo.serie, pRecibo.numero, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte, null);
                    plog.GravarLogDocumentoAutomatico(2, ParametroSistema.CodigoServico, 0, Maintenance.Enums.enuRotinaEmissaoAutomatica.NotaFiscalTipoLoteProcessamento, ToString() + ".trocarNumeroRecibo", ex, pRecibo.codigousuario.Value, 8, pRecibo.grupo, pRecibo.empresa, pRecibo.filial, pRecibo.unidade, pRecibo.diferenciadornumero, pRecibo.serie, pRecibo.numero, null, null);

                    // Each part falls back to an empty string when null. The inner exception is
                    // rendered with ToString, so its own stack trace is included in the returned
                    // message.
                    string mensagem = ex.Message == null ? "" : ex.Message.ToString(),
                           innerexception = ex.InnerException == null ? "" : ex.InnerException.ToString(),
                           stacktrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();

                    objRetorno.erro = true;
                    objRetorno.mensagem = string.Format(@"Message: {0}," + Environment.NewLine + " InnerException: {1}," + Environment.NewLine + " StackTrace: {2}", mensagem, innerexception, stacktrace);
                    return objRetorno;
                }
                #endregion
            }
            catch (Exception ex)
            {
                // The general log receives only the exception here, without document keys, while
                // the automatic-document log still records the receipt's values.
                plog.GravarLog(Maintenance.Enums.enuTipoLog.Debug, ToString() + ".trocarNumeroRecibo", null, null, null, null, null, null, null, null, null, null, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte, null);
                plog.GravarLogDocumentoAutomatico(2, ParametroSistema.CodigoServico, 0, Maintenance.Enums.enuRotinaEmissaoAutomatica.NotaFiscalTipoLoteProcessamento, ToString() + ".trocarNumeroRecibo", ex, pRecibo.codigousuario.GetValueOrDefault(), 8, pRecibo.grupo, pRecibo.empresa, pRecibo.filial, pRecibo.unidade, pRecibo.diferenciadornumero, pRecibo.serie, pRecibo.numero, null, null);

                string mensagem = ex.Message == null ? "" : ex.Message.ToString(),
                       innerexception = ex.InnerException == null ? "" : ex.InnerException.ToString(),
                       stacktrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                
                objRetorno.erro = true;
                objRetorno.mensagem = string.Format(@"Message: {0}," + Environment.NewLine + " InnerException: {1}," + Environment.NewLine + " StackTrace: {2}", mensagem, innerexception, stacktrace);
                return objRetorno;
            }

            // Reached only when no stage returned early; mensagem is left unset on success.
            objRetorno.erro = false;
            return objRetorno;
        }

        /// <summary>
        /// Cleans up ControleExecucaoThreadRecibo. With bNonStop true, only finished threads are
        /// removed and live ones stay for a later call. With bNonStop false, every entry in the
        /// copy is removed, and the method blocks until each live thread ends.
        /// </summary>
        private void RemoveThreadListaRecibo(Maintenance.LogIncluir plog)
        {
            try
            {
                // Iterating a ToList copy lets entries be removed from the underlying collection
                // inside the loop without disturbing the enumeration. Entries added after the copy
                // is taken are not seen in this pass.
                foreach (ControleEmissao controle in ControleExecucaoThreadRecibo.ToList())
                {
                    if (!controle.thrd.IsAlive)
                    {
                        // plog may be null here, unlike in trocarNumeroRecibo, so every log call
                        // is guarded. The removed entry's processo and controle values are logged
                        // with the marker REMOVIDO.
                        if (plog != null)
                        {
                            plog.GravarLog(Maintenance.Enums.enuTipoLog.Debug, "RemoveThreadListaRecibo", controle.processo, controle.controle, null, null, null, null, null, null, null, null, "REMOVIDO", null);
                        }
                        ControleExecucaoThreadRecibo.Remove(controle);
                    }
                    else if (!bNonStop)
                    {
                        // Join waits with no timeout, so a thread that never ends blocks this call
                        // indefinitely.
                        controle.thrd.Join();
                        ControleExecucaoThreadRecibo.Remove(controle);
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are swallowed after optional logging. An error partway through leaves
                // the remaining entries in the list for the next call.
                if (plog != null)
                {
                    plog.GravarLog(Maintenance.Enums.enuTipoLog.Error, "RemoveThreadListaRecibo", null, null, null, null, null, null, null, null, null, null, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte, null);
                }
            }
        }
    }
}
