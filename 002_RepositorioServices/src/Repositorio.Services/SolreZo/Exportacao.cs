/*
 * Serves two exports that run entirely through database functions, each inside its own
 * transaction: the AconKN XML of a CT-e, chosen by group, company and access key, and the EDI file
 * of an export menu, assembled from the rows its function returns. Both catch every exception,
 * write it to the Windows event log and report it through the erro and mensagem fields of their
 * result instead of throwing.
 */
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Funcoes;
using Repositorio.Entidades.Funcoes;
using Repositorio.Entidades.SolreZo.Exportacao;
using Repositorio.Entidades.SolreZo.Exportacao.AconKN;
using Repositorio.Entidades.SolreZo.Exportacao.EnvioViagem;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Repositorio.Services.SolreZo
{
    /// <summary>
    /// Exportações da API que não passam por uma plataforma: o XML AconKN de um CT-e e o arquivo EDI de um menu.
    /// </summary>
    public class Exportacao
    {
        private string EventoWindowsLog;
        private string EventoWindowsFonte;
        private LogIncluir log;

        public Exportacao(Maintenance.SolreZo pParametroSistema, string pEventoWindowsLog, string pEventoWindowsFonte)
        {
            EventoWindowsLog = pEventoWindowsLog;
            EventoWindowsFonte = pEventoWindowsFonte;
            // pParametroSistema is dereferenced without a null check, so a null argument throws
            // NullReferenceException here.
            log = new LogIncluir(enuCodigoServico.SolreZo, EventoWindowsLog, EventoWindowsFonte, null, true, pParametroSistema.logDebug, pParametroSistema.logError, pParametroSistema.logWarning, pParametroSistema.logSQL);
        }

        /// <summary>
        /// XML do CT-e no layout AconKN (fnc_exportacao_aconkn_xml).
        /// </summary>
        public RetornoWs XmlAconKN(RequestJson pRequestJson)
        {
            RetornoWs retorno = new RetornoWs();
            try
            {
                using (Transacao transacao = new Transacao())
                {
                    transacao.SetProcedureLog(log.GravaLog);
                    using (var funcao = new fnc_exportacao_aconkn_xmlFuncao(transacao.getContext()))
                    {
                        // The function's erro, mensagem and xml pass through unchanged; no check
                        // of its own is added.
                        fnc_exportacao_aconkn_xml resultado = funcao.Executar(pRequestJson.grupo, pRequestJson.empresa, pRequestJson.chaveacesso);
                        retorno.erro = resultado.erro;
                        retorno.mensagem = resultado.mensagem;
                        retorno.xml = resultado.xml;
                    }
                }
            }
            catch (Exception e)
            {
                // Only this method reports inner exception and stack trace to the caller;
                // GerarArquivoMenuEDIExportacao returns just e.Message.
                log.GravarLog(enuTipoLog.Error, ToString() + ".XmlAconKN", e, true, EventoWindowsLog, EventoWindowsFonte);
                retorno.erro = true;
                retorno.mensagem = string.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};", e.Message, e.InnerException, e.StackTrace);
            }
            return retorno;
        }

        /// <summary>
        /// Arquivo EDI do menu de exportação: as linhas da fnc_menu_ediexportacao_gerararquivo.
        /// </summary>
        public ArquivoMenuEDI GerarArquivoMenuEDIExportacao(int pIdMenu, int pGrupo, int pEmpresa, int pUsuario)
        {
            ArquivoMenuEDI retorno = new ArquivoMenuEDI();
            try
            {
                using (Transacao transacao = new Transacao())
                {
                    transacao.SetProcedureLog(log.GravaLog);
                    List<fnc_menu_ediexportacao_gerararquivo> linhas;
                    using (var funcao = new fnc_menu_ediexportacao_gerararquivoFuncao(transacao.getContext()))
                    {
                        linhas = funcao.Executar(pIdMenu, pGrupo, pEmpresa, pUsuario);
                    }
                    // One row flagged erro rejects the whole file: the first such row's mensagem
                    // is returned, and nomearquivo and conteudo stay unset.
                    fnc_menu_ediexportacao_gerararquivo erro = linhas.FirstOrDefault(x => x.erro);
                    if (erro != null)
                    {
                        retorno.erro = true;
                        retorno.mensagem = erro.mensagem;
                        return retorno;
                    }
                    // The file name is taken from the first row; with no rows it is null.
                    retorno.nomearquivo = linhas.Select(x => x.nomearquivo).FirstOrDefault();
                    // Every line gets CRLF, the last included: rows "A" and "B" give "A\r\nB\r\n",
                    // six UTF-8 bytes, with no byte order mark since GetBytes emits none.
                    retorno.conteudo = Encoding.UTF8.GetBytes(string.Concat(linhas.Select(x => x.linha + "\r\n")));
                    // Counts all rows, so an empty result yields an empty byte array and "0
                    // linha(s) gerada(s).".
                    retorno.mensagem = string.Format("{0} linha(s) gerada(s).", linhas.Count);
                }
            }
            catch (Exception e)
            {
                log.GravarLog(enuTipoLog.Error, ToString() + ".GerarArquivoMenuEDIExportacao", e, true, EventoWindowsLog, EventoWindowsFonte);
                retorno.erro = true;
                retorno.mensagem = e.Message;
            }
            return retorno;
        }
    }
}
