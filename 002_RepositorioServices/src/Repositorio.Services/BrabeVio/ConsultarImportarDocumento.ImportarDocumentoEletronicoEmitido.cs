/*
 * Turns stored XML records of documents issued by third parties into documents in the system,
 * using per-branch import settings. Every settings row is read and grouped by document type and
 * branch keys. For each group the branch is looked up, and its pending XML records are fetched by
 * the branch's CNPJ and taken one at a time. Each record is sent to the database import function
 * for its type, and the outcome is logged. Transport documents (CT-e) that import without error
 * then go on to insurance registration (averbação). When every group is done, cancellation of
 * imported documents runs with the same date cutoff, and all steps share the caller's Transacao
 * context.
 */
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Funcoes;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.Funcoes;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Repositorio.Util;

namespace Repositorio.Services.BrabeVio
{
    public partial class ConsultarImportarDocumento
    {
        /// <summary>
        /// Entry point for one import run. The outer try logs and swallows any failure that is not
        /// caught per document, so the caller never receives an exception from here; an early
        /// failure simply ends the run, including the cancellation step.
        /// </summary>
        public void ProcessarImportarDocumentoEletronicoEmitido(Transacao pTransacao, LogIncluir plog)
        {
            try
            {
                // The cutoff is computed once so that the selection below and
                // CancelaDocumentosImportados use the same instant. Example: with
                // DiaAnteriorGerarDocumento = 5 and a run at 10:00, only records included since
                // 10:00 five days earlier are considered.
                var amb = new
                {
                    dtInclusaoFiltro = DateTime.Now.AddDays(-ParametroSistema.DiaAnteriorGerarDocumento)
                };
                using (integracaoxmlemitidoterceiro_documentoRepositorio Repositorio = new integracaoxmlemitidoterceiro_documentoRepositorio(pTransacao.getContext()))
                {
                    // The whole settings table is loaded into memory; with no rows, the import
                    // loop is skipped but cancellation still runs.
                    List<integracaoxmlemitidoterceiro_documento> ListaConfiguracao = Repositorio.GetAll().ToList();
                    if (ListaConfiguracao.Count() > 0)
                    {
                        // Rows that share document type, group, company and branch collapse into
                        // one entry, so the branch lookup and XML query run once per combination.
                        // The choice among the group's rows is made per document by
                        // BuscarConfigImportacao.
                        var ListaConfigImportacao = ListaConfiguracao
                                            .GroupBy(x => new { x.tipodocumento, x.grupo, x.empresa, x.filial })
                                            .Select(y => new { TipoDocumento = y.Key.tipodocumento, Grupo = y.Key.grupo, Empresa = y.Key.empresa, Filial = y.Key.filial, Configs = y });
                        foreach (var config in ListaConfigImportacao)
                        {
                            // The branch supplies the CNPJ used to match the issuer on the XML
                            // records below.
                            filial filial = new filial();
                            using (filialRepositorio RepositorioFilial = new filialRepositorio(pTransacao.getContext()))
                            {
                                filial = RepositorioFilial.Find(config.Grupo, config.Empresa, config.Filial);
                                // A missing branch logs an error and skips only this group. The
                                // continue leaves the using block, so the repository is still
                                // disposed.
                                if (filial == null)
                                {
                                    const string ErroConfiguracao = "Processo Abortado! Filial não encontrada.";
                                    plog.GravarLog(enuTipoLog.Error, ToString() + ".GerarDocumentoXmlDocumentoEletronicoNovo", ErroConfiguracao, null, null, config.Grupo, config.Empresa, config.Filial, null, null, null, null, null, null, null);
                                    continue;
                                }
                            }
                            using (xmldocumentoeletronicoRepositorio RepositorioXmlEmitidoDocumento = new xmldocumentoeletronicoRepositorio(pTransacao.getContext()))
                            {
                                // Picks XML records of this type, issued under the branch CNPJ,
                                // marked as third-party issue and not yet generated. They must
                                // have fewer than 3 import attempts and fall inside the date
                                // window. ToList reads all matches before any import function runs
                                // on the same context.
                                foreach (var el in RepositorioXmlEmitidoDocumento.Get(x => x.tipodocumento == config.TipoDocumento
                                                                                  && x.cnpjcpfcodigoemissor == filial.cnpj
                                                                                  && x.geradodocumentoidee == (int)SimNao.Nao
                                                                                  && x.emissaoterceiro == (int)SimNao.Sim
                                                                                  && x.quantidadetentativaimportacao < 3
                                                                                  && x.dtinc >= amb.dtInclusaoFiltro).ToList())
                                {
                                    // The per-document try keeps one failing record from stopping
                                    // the rest of the group or the other groups.
                                    try
                                    {
                                        // A null result skips the record without any log entry
                                        // here.
                                        var vConfigImportacao = BuscarConfigImportacao(config.TipoDocumento, filial.grupo, filial.empresa, filial.codigo, el, pTransacao, plog);
                                        if (vConfigImportacao == null)
                                            continue;
                                        // Only CT-e and service invoice types are imported; any
                                        // other type matched by the query is passed over silently.
                                        switch (el.tipodocumento)
                                        {
                                            case (int)Documento.ConhecimentoEletronico:
                                                ImportaXmlConhecimento(pTransacao, plog, vConfigImportacao.grupo, vConfigImportacao.empresa, vConfigImportacao.filial, vConfigImportacao.unidade, vConfigImportacao.usuarioemissor, el.chaveacesso, vConfigImportacao.id);
                                                break;
                                            case (int)Documento.NotaFiscalServico:
                                                ImportaXmlNotaFiscalSaida(pTransacao, plog, vConfigImportacao.grupo, vConfigImportacao.empresa, vConfigImportacao.filial, vConfigImportacao.unidade, vConfigImportacao.usuarioemissor, el.chaveacesso, vConfigImportacao.id);
                                                break;
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        // The exception is logged with the access key. The
                                        // third-party error log is then written with pErro forced
                                        // to true and a null unit, which
                                        // GravarLogErroImportacaoEmissaoTerceiro records as unit
                                        // 1. Group, company and branch come from the XML record,
                                        // not from the selected settings.
                                        plog.GravarLog(enuTipoLog.Error, ToString() + ".GerarDocumentoXmlDocumentoEletronicoNovo", null, null, null, null, null, null, null, null, null, null, null, null, el.chaveacesso, null, e, EventoWindowsLog, EventoWindowsFonte, null);
                                        switch (el.tipodocumento)
                                        {
                                            case (int)Documento.ConhecimentoEletronico:
                                                GravarLogErroImportacaoEmissaoTerceiro(pTransacao, plog, true, (int)Documento.ConhecimentoEletronico, el.grupo, el.empresa, el.filial, null, null, null, null, el.chaveacesso, e.Message.ToString());
                                                break;
                                            case (int)Documento.NotaFiscalServico:
                                                GravarLogErroImportacaoEmissaoTerceiro(pTransacao, plog, true, (int)Documento.NotaFiscalServico, el.grupo, el.empresa, el.filial, null, null, null, null, el.chaveacesso, e.Message.ToString());
                                                break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Runs after the import loops even when no settings exist, reusing the cutoff
                // computed at the start.
                CancelaDocumentosImportados(pTransacao, plog, amb.dtInclusaoFiltro);
            }
            catch (Exception e)
            {
                plog.GravarLog(enuTipoLog.Error, ToString() + ".GerarDocumentoXmlDocumentoEletronicoNovo", null, null, null, null, null, null, null, null, null, null, null, null, null, null, e, EventoWindowsLog, EventoWindowsFonte, null);
            }
        }
        /// <summary>
        /// Runs the CT-e import function and passes its result to both log writers. The error-log
        /// writer only persists something when retorno.erro is true. The result's key fields are
        /// cast to int for the insurance step, which only runs when the function reports no error.
        /// </summary>
        private void ImportaXmlConhecimento(Transacao pTransacao, LogIncluir plog, int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pUsuarioemissor, string pChaveacesso, int pId)
        {
            using (fnc_conhecimento_importarxml_gerarcteFuncao fc = new fnc_conhecimento_importarxml_gerarcteFuncao(pTransacao.getContext()))
            {
                var retorno = fc.Executar(pGrupo, pEmpresa, pFilial, pUnidade, pUsuarioemissor, pChaveacesso, pId);
                // The general log records the returned document key (group, company, branch, unit,
                // discriminator, series, number) and the function's message.
                GravaLogImportacaoDocumento(pTransacao, retorno.erro, (int)Documento.ConhecimentoEletronico, plog, retorno.mensagem, retorno.grupo, retorno.empresa, retorno.filial, retorno.unidade, retorno.diferenciadornumero, retorno.serie, retorno.numero, pChaveacesso);
                GravarLogErroImportacaoEmissaoTerceiro(pTransacao, plog, retorno.erro, (int)Documento.ConhecimentoEletronico, pGrupo, pEmpresa, pFilial, pUnidade, retorno.diferenciadornumero, retorno.serie, retorno.numero, pChaveacesso, retorno.mensagem);
                if (!retorno.erro)
                {
                    AverbacaoDocumento(pTransacao, plog, (int)Documento.ConhecimentoEletronico, (int)retorno.grupo, (int)retorno.empresa, (int)retorno.filial, (int)retorno.unidade, (int)retorno.diferenciadornumero, (int)retorno.serie, (int)retorno.numero, pChaveacesso);
                }
            }
        }
        /// <summary>
        /// Writes a readable error line for a third-party import through a database function. The
        /// document type description is always fetched first, but nothing is written unless pErro
        /// is true. The diferenciador, series and number arguments are not used in the message or
        /// the call.
        /// </summary>
        private void GravarLogErroImportacaoEmissaoTerceiro(Transacao pTransacao, LogIncluir plog, bool pErro, int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int? pUnidade, int? pDiferenciadornumero, int? pSerie, int? pNumero, string pChaveacesso, string pMensagemErro)
        {
            using (tipodocumentoRepositorio repositorioTipoDocumento = new tipodocumentoRepositorio(pTransacao.getContext()))
            {
                string NomeTipoDocumento = repositorioTipoDocumento.Find(pTipoDocumento).descricao;
                using (fnc_integracaoxmlemitidoterceiro_log integracaoxmlemitidoterceiro_log = new fnc_integracaoxmlemitidoterceiro_log(pTransacao.getContext()))
                {
                    if (pErro)
                    {
                        string MensagemLog = string.Format("Ocorreu um erro ao gerar o documento {0}, Chave de Acesso: {1}, Erro: {2}.", NomeTipoDocumento, pChaveacesso, pMensagemErro);
                        // A missing unit is recorded as 1. Example: the catch path in the import
                        // loop passes null and ends up logged under unit 1.
                        integracaoxmlemitidoterceiro_log.Executar(pGrupo, pEmpresa, pFilial, pUnidade == null ? 1 : (int)pUnidade, pChaveacesso, MensagemLog);
                    }
                }
            }
        }
        /// <summary>
        /// Same flow as the CT-e import, using the service invoice function, with no insurance step
        /// afterwards.
        /// </summary>
        private void ImportaXmlNotaFiscalSaida(Transacao pTransacao, LogIncluir plog, int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pUsuarioemissor, string pChaveacesso, int pId)
        {
            using (fnc_integracaoxmlemitidoterceiro fc = new fnc_integracaoxmlemitidoterceiro(pTransacao.getContext()))
            {
                var retorno = fc.Executar(pGrupo, pEmpresa, pFilial, pUnidade, pUsuarioemissor, pChaveacesso, pId);
                GravaLogImportacaoDocumento(pTransacao, retorno.erro, (int)Documento.NotaFiscalServico, plog, retorno.mensagem, retorno.grupo, retorno.empresa, retorno.filial, retorno.unidade, retorno.diferenciadornumero, retorno.serie, retorno.numero, pChaveacesso);
                GravarLogErroImportacaoEmissaoTerceiro(pTransacao, plog, retorno.erro, (int)Documento.NotaFiscalServico, pGrupo, pEmpresa, pFilial, pUnidade, retorno.diferenciadornumero, retorno.serie, retorno.numero, pChaveacesso, retorno.mensagem);
            }
        }
        /// <summary>
        /// Sends the imported CT-e for insurance registration. The repository here is built with
        /// the log callback rather than pTransacao's context.
        /// </summary>
        private void AverbacaoDocumento(Transacao pTransacao, LogIncluir plog, int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pDiferenciadornumero, int pSerie, int pNumero, string pChaveAcesso)
        {
            using (averbacaoseguroRepositorio repositorioAverbacaoSeguro = new averbacaoseguroRepositorio(new Action<string>(plog.GravaLog)))
            {
                // Takes the first record that matches the full document key with the Avaliacao
                // event; other events for the same document are ignored.
                var averbacaoseguro = repositorioAverbacaoSeguro.Get(x => x.tipodocumento == pTipoDocumento && x.grupo == pGrupo && x.empresa == pEmpresa &&
                                                    x.filialdocumento == pFilial && x.unidadedocumento == pUnidade && x.diferenciadornumerodocumento == pDiferenciadornumero &&
                                                    x.seriedocumento == pSerie && x.numerodocumento == pNumero && x.evento == (int)enuTipoEventoAverbacaoSeguro.Avaliacao).FirstOrDefault();
                if (averbacaoseguro != null)
                {
                    using (empresa_configuracaoRepositorio repositorioEmpresaConfiguracao = new empresa_configuracaoRepositorio(pTransacao.getContext()))
                    {
                        // The company settings supply the access key passed to the registration
                        // call.
                        var empresa_configuracao = repositorioEmpresaConfiguracao.Find(averbacaoseguro.grupo, averbacaoseguro.empresa);
                        // The client is built from the system's EDIWS root address. The 10 and 3
                        // arguments are passed to the Averbacao constructor as given.
                        Averbacao.Averbacao averbacao = new Averbacao.Averbacao(ParametroSistema.EDIWS_RaizUrl, 10, 3);
                        Averbacao.Averbacao.retornoaverbardocumento retornav = averbacao.AverbarDocumento(empresa_configuracao.chaveacessowebservicedocumentoeletronico, averbacaoseguro.grupo, averbacaoseguro.empresa, averbacaoseguro.sequencia);
                        // The registration result decides whether anything is logged, and supplies
                        // the log type, routine name and message itself.
                        if (retornav.gravarlog)
                        {
                            plog.GravarLog(retornav.tipolog, retornav.rotina, retornav.mensagem, null, pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadornumero, pSerie, pNumero, null, null);
                        }
                    }
                }
                else
                {
                    // With no matching insurance record, a warning carrying the full document key
                    // and the access key is logged, and no registration call is made.
                    string MensagemLog = string.Format("Averbação de seguro não encontrada para o documento, Grupo: {0}, Empresa: {1}, Filial: {2}, Unidade: {3}, DiferenciadorNumero: {4}, Serie: {5}, Numero: {6}.", pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadornumero, pSerie, pNumero);
                    plog.GravarLog(enuTipoLog.Warning, ToString() + ".GerarDocumentoXmlDocumentoEletronicoNovo", MensagemLog, null, null, pGrupo, pEmpresa, pFilial, pUnidade, null, null, null, null, null, pChaveAcesso);
                }
            }
        }
        /// <summary>
        /// Runs the cancellation routine once per listed document type with the shared cutoff. The
        /// list includes Pedagio (toll), which the import loop above never imports.
        /// </summary>
        private void CancelaDocumentosImportados(Transacao pTransacao, LogIncluir plog, DateTime pDtInclusaoFiltro)
        {
            var ListaDocumentoIntegrarCancelamento = new int[]
            {
              (int)Documento.ConhecimentoEletronico,
              (int)Documento.NotaFiscalServico,
              (int)Documento.Pedagio
            };
            foreach (int tipoDoc in ListaDocumentoIntegrarCancelamento)
            {
                CancelarDocumentoImportado(pTransacao, plog, tipoDoc, pDtInclusaoFiltro);
            }
        }
    }
}
