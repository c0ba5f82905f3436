/*
 * Runs automatic document generation for lists of gerardocumentoautomatico records. Each of the
 * three Thread methods passes a per-record generator to ExecutarThreadDocumento, which opens one
 * Transacao and one LogIncluir and applies the generator to every record in list order.
 * ProcessarCarregamento does the same for manifests, but uses the transaction and log the caller
 * supplies. Each generator shown here calls a database function with the record's emitter user
 * code and sequence. When the result flags an error or an exception is caught, it hands the
 * problem to GravarErroGeracao, which writes both the service log and the automatic-emission log.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Funcoes;
using Repositorio.Entidades.Funcoes;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.Maintenance;
using Repositorio.Util;
using static Repositorio.Services.Maintenance.Enums;

namespace Repositorio.Services.GerarDocumentoAutomatico
{
    /// <summary>
    /// Rotinas da geração automática que o ExecutarProcedimento e as outras partes chamam e que nenhuma parte traz.
    /// </summary>
    public partial class GerarDocumentoAutomatico
    {
        /// <summary>
        /// Thread body for shipment scheduling: hands GerarProgramacaoEmbarqueApartirColeta to
        /// ExecutarThreadDocumento as the per-record generator.
        /// </summary>
        private void ThreadProgramacaoEmbarque(int pGrupo, int pEmpresa, int? pFilial, int? pUnidade, List<gerardocumentoautomatico> pGerarDocumentoAutomatico)
        {
            ExecutarThreadDocumento(pGerarDocumentoAutomatico, GerarProgramacaoEmbarqueApartirColeta);
        }

        /// <summary>
        /// Thread body that runs GerarTransporte for each record through ExecutarThreadDocumento.
        /// </summary>
        private void ThreadTransporte(int pGrupo, int pEmpresa, int? pFilial, int? pUnidade, List<gerardocumentoautomatico> pGerarDocumentoAutomatico)
        {
            ExecutarThreadDocumento(pGerarDocumentoAutomatico, GerarTransporte);
        }

        /// <summary>
        /// Thread body that runs GerarRedespacho for each record through ExecutarThreadDocumento.
        /// </summary>
        private void ThreadRedespacho(int pGrupo, int pEmpresa, int? pFilial, int? pUnidade, List<gerardocumentoautomatico> pGerarDocumentoAutomatico)
        {
            ExecutarThreadDocumento(pGerarDocumentoAutomatico, GerarRedespacho);
        }

        /// <summary>
        /// Thread de um grupo/empresa/filial/unidade: gera o documento de cada registro numa transação própria.
        /// </summary>
        private void ExecutarThreadDocumento(List<gerardocumentoautomatico> pGerarDocumentoAutomatico, Action<gerardocumentoautomatico, Transacao, LogIncluir> pGerar)
        {
            // An exception that reaches this catch, for example while opening the Transacao or
            // building the log, stops the remaining records and is written only to the Windows
            // event log.
            try
            {
                using (Transacao tr = new Transacao())
                {
                    // The log is built on the transaction's context, so it shares that context
                    // with the generation functions.
                    LogIncluir plog = new LogIncluir(enuCodigoServico.FensaBex, EventoWindowsLog, EventoWindowsFonte, tr.getContext());
                    // Registers plog.GravaLog with the transaction before any record runs, so
                    // calls made through tr can log into the same LogIncluir.
                    tr.SetProcedureLog(plog.GravaLog);
                    // All records share this one transaction and log and are processed in list
                    // order; an empty list opens and disposes the transaction without generating
                    // anything.
                    pGerarDocumentoAutomatico.ForEach(x => pGerar(x, tr, plog));
                }
            }
            catch (Exception ex)
            {
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, ex);
            }
        }

        /// <summary>
        /// Processa os carregamentos: gera o manifesto de cada registro.
        /// </summary>
        public void ProcessarCarregamento(int pGrupo, int pEmpresa, int? pFilial, int? pUnidade, List<gerardocumentoautomatico> pGerarDocumentoAutomatico, Transacao pTransacao, LogIncluir plog)
        {
            // Unlike the Thread methods, this neither creates nor disposes a transaction, so the
            // caller owns the lifetime of pTransacao and plog.
            pGerarDocumentoAutomatico.ForEach(x => GerarManifesto(x, pTransacao, plog));
        }

        /// <summary>
        /// Generates the manifest of one record; the catch keeps one failed record from stopping
        /// the rest of the list, as long as writing the error log itself does not throw.
        /// </summary>
        private void GerarManifesto(gerardocumentoautomatico gerardocaut, Transacao pTransacao, LogIncluir plog)
        {
            try
            {
                var retorno = new fnc_gerardocumentoautomatico_processar_manifestoFuncao(pTransacao.getContext()).Executar(gerardocaut.usuariocodigoemissor, gerardocaut.sequencia);
                // An erro result is logged with the function name as origin and the function's
                // message; the record is then left as it is.
                if (retorno.erro)
                    GravarErroGeracao(gerardocaut, enuRotinaEmissaoAutomatica.GerarManifesto, "fnc_gerardocumentoautomatico_processar_manifesto", retorno.mensagem, null, plog);
            }
            catch (Exception ex)
            {
                // An exception is logged with the method name as origin and no message, so
                // GravarErroGeracao records it at Error level.
                GravarErroGeracao(gerardocaut, enuRotinaEmissaoAutomatica.GerarManifesto, "GerarManifesto", null, ex, plog);
            }
        }

        /// <summary>
        /// Follows the same pattern as GerarManifesto, with errors logged under the
        /// GerarRedespachoContratado routine.
        /// </summary>
        private void GerarRedespacho(gerardocumentoautomatico gerardocaut, Transacao pTransacao, LogIncluir plog)
        {
            try
            {
                var retorno = new fnc_gerardocumentoautomatico_processar_redespachoFuncao(pTransacao.getContext()).Executar(gerardocaut.usuariocodigoemissor, gerardocaut.sequencia);
                if (retorno.erro)
                    GravarErroGeracao(gerardocaut, enuRotinaEmissaoAutomatica.GerarRedespachoContratado, "fnc_gerardocumentoautomatico_processar_redespacho", retorno.mensagem, null, plog);
            }
            catch (Exception ex)
            {
                GravarErroGeracao(gerardocaut, enuRotinaEmissaoAutomatica.GerarRedespachoContratado, "GerarRedespacho", null, ex, plog);
            }
        }

        /// <summary>
        /// Gera o contrato de frete (PEF) da coleta; a transmissão fica com o ZaldeTor (pagamento pendente de envio).
        /// </summary>
        private void GerarPefApartirColeta(gerardocumentoautomatico gerardocaut, Transacao pTransacao, LogIncluir plog)
        {
            try
            {
                // Errors from the PEF function are logged under the GerarPagamentoEletronico
                // routine.
                var retorno = new fnc_gerardocumentoautomatico_processar_pefFuncao(pTransacao.getContext()).Executar(gerardocaut.usuariocodigoemissor, gerardocaut.sequencia);
                if (retorno.erro)
                    GravarErroGeracao(gerardocaut, enuRotinaEmissaoAutomatica.GerarPagamentoEletronico, "fnc_gerardocumentoautomatico_processar_pef", retorno.mensagem, null, plog);
            }
            catch (Exception ex)
            {
                GravarErroGeracao(gerardocaut, enuRotinaEmissaoAutomatica.GerarPagamentoEletronico, "GerarPefApartirColeta", null, ex, plog);
            }
        }

        /// <summary>
        /// Grava no log do serviço e no log da emissão automática do registro o erro devolvido pela função (ou a exceção).
        /// </summary>
        private void GravarErroGeracao(gerardocumentoautomatico gerardocaut, enuRotinaEmissaoAutomatica pRotina, string pOrigem, string pMensagem, Exception ex, LogIncluir plog)
        {
            // Only a function message gets a header. For origin fnc_x, emitter 10 and sequence 55,
            // it becomes the "Retorno método" line naming fnc_x with (10,55), then a newline, then
            // the message. With an exception, pMensagem stays null.
            if (pMensagem != null)
                pMensagem = string.Format("Retorno método \"{0}\" paramêtros({1},{2}): ", pOrigem, gerardocaut.usuariocodigoemissor, gerardocaut.sequencia) + Environment.NewLine + pMensagem;

            // Function errors are written as Debug and exceptions as Error. The origin is this
            // object's ToString plus the method or function name, followed by the record's
            // document keys and sequence.
            plog.GravarLog(ex == null ? enuTipoLog.Debug : enuTipoLog.Error, ToString() + "." + pOrigem, pMensagem, null, gerardocaut.tipodocumento, gerardocaut.grupo, gerardocaut.empresa,
                gerardocaut.filial, gerardocaut.unidade, gerardocaut.diferenciadornumero, gerardocaut.serie, gerardocaut.numero, null, null, null, gerardocaut.sequencia, ex, EventoWindowsLog, EventoWindowsFonte);
            // The detail is the message when one is present, otherwise the exception; the cast to
            // object gives the ?? operator a common type for a string and an Exception.
            plog.GravarLogDocumentoAutomatico(2, ParametroSistema.CodigoServico, gerardocaut.sequencia, pRotina, ToString() + "." + pOrigem, (object)pMensagem ?? ex, gerardocaut.usuariocodigoemissor,
                gerardocaut.tipodocumento, gerardocaut.grupo, gerardocaut.empresa, gerardocaut.filial, gerardocaut.unidade, gerardocaut.diferenciadornumero, gerardocaut.serie, gerardocaut.numero);
        }

        /// <summary>
        /// Importa o XML pendente do WMS (nota fiscal do WMS) com o usuário padrão de inclusão.
        /// </summary>
        private void ImportarXML_NotaFiscalWMS(fnc_xmlimportacaoautomaticawms_verificapendencia pXml, Transacao pTransacao, LogIncluir plog)
        {
            // Imports by the pending entry's id, using ParametroSistema.UsuarioPadraoInclusaoWms
            // as the user; there is no catch here, so exceptions go to the caller.
            var retorno = new fnc_xmlimportacaoautomaticawms_importarFuncao(pTransacao.getContext()).Executar(pXml.id, ParametroSistema.UsuarioPadraoInclusaoWms);
            // A failed import is logged as Warning and a successful one as Debug, both with the
            // function's message, the access key, and the id as the sequence.
            plog.GravarLog(retorno.erro ? enuTipoLog.Warning : enuTipoLog.Debug, ToString() + ".ImportarXML_NotaFiscalWMS", retorno.mensagem, chaveacesso: pXml.chaveacesso, sequencia: pXml.id);
        }
    }
}
