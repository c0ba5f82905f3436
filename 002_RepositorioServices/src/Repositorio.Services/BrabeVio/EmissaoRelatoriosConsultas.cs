/*
 * Cancels, inside the ERP, documents that were imported from third-party issuers and are now
 * flagged for cancellation, and logs import outcomes. CancelarDocumentoImportado takes each
 * flagged XML record of one document type and finds the issuing branch by CNPJ. It then finds the
 * matching conhecimento, nota fiscal or manifesto by access key and calls the database function
 * fnc_cancelar_documento_importadoxml with that document's identifiers. It logs the outcome and,
 * when the function asks for it, sends an averbação request. Both methods share the caller's
 * Transacao context and LogIncluir instance.
 */
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.Maintenance;
using System;
using System.Linq;
using System.Web;

namespace Repositorio.Services.BrabeVio
{
    public partial class ConsultarImportarDocumento
    {


        /// <summary>
        /// Processes one document type per call, covering only XML records changed at or after
        /// pDtInclusaoFiltro. Each record is handled in its own try block, so a failure on one
        /// record is logged and the loop moves on to the next.
        /// </summary>
        private void CancelarDocumentoImportado(Transacao pTransacao, LogIncluir plog, int pTipoDocumento, DateTime pDtInclusaoFiltro)
        {
            using (var xmldocumentoeletronicoRepositorio = new xmldocumentoeletronicoRepositorio(pTransacao.getContext()))
            {
                // These identifiers are declared outside the loop and reused for each record.
                // vNumero doubles as the "document found" flag checked before the cancellation
                // call.
                Int32 vEmpresa = 0;
                Int32 vFilial = 0;
                Int32 vGrupo = 0;
                Int32 vUnidade = 0;
                Int32 vDiferenciadorNumero = 0;
                Int32 vSerie = 0;
                Int32 vNumero = 0;
                Int32 vUsuarioEmissor = 0;
                Int32 vTipoDocumento = 0;
                string vcnpjcpfcodigoemissor = null;
                // Selects records of the requested type whose cancel flag is 1 and whose
                // third-party emission flag is 1. ToList materialises them before the loop opens
                // further repositories on the same context.
                foreach (var xmlDoc in xmldocumentoeletronicoRepositorio.Get(x => x.tipodocumento == pTipoDocumento && x.cancelardocumentoidee == 1 && x.emissaoterceiro == 1 && x.dtalt >= pDtInclusaoFiltro).ToList())
                {
                    try
                    {
                        filial oFilial = null;
                        using (var filialRepositorio = new filialRepositorio(pTransacao.getContext()))
                        {
                            // The branch is matched by comparing its cnpj with the XML issuer's
                            // cnpjcpfcodigoemissor, and only active branches (ativoinativo == 1)
                            // count. With no match the record is skipped silently, without any log
                            // entry.
                            oFilial = filialRepositorio.Get(x => x.cnpj == xmlDoc.cnpjcpfcodigoemissor && x.ativoinativo == 1).FirstOrDefault();
                            if (oFilial == null)
                            {
                                continue;
                            }
                        }
                        // Only type codes 6, 12 and 142 have a branch. Any other pTipoDocumento
                        // leaves vNumero at 0, so no cancellation is attempted for it.
                        switch (pTipoDocumento)
                        {
                            //Conhecimento
                            case 6:
                                using (var conhecimentoRepositorio = new conhecimentoRepositorio(pTransacao.getContext()))
                                {
                                    // The conhecimento must belong to the branch's grupo, empresa
                                    // and codigo and carry the same access key, with tipoinclusao
                                    // 3. If none matches, continue skips this record.
                                    var oCTe = conhecimentoRepositorio.Get(x => x.grupo == oFilial.grupo && x.empresa == oFilial.empresa && x.filial == oFilial.codigo && x.chaveacessocte == xmlDoc.chaveacesso && x.tipoinclusao == 3).FirstOrDefault();
                                    if (oCTe == null)
                                        continue;

                                    vGrupo = oCTe.grupo;
                                    vEmpresa = oCTe.empresa;
                                    vFilial = oCTe.filial;
                                    vUnidade = oCTe.unidade;
                                    vDiferenciadorNumero = oCTe.diferenciadornumero;
                                    vSerie = oCTe.serie;
                                    vNumero = oCTe.numero;
                                    // Calling .Value on a null usuarioemissor or tipodocumento
                                    // throws InvalidOperationException. The catch below logs that
                                    // exception for this record.
                                    vUsuarioEmissor = oCTe.usuarioemissor.Value;
                                    vTipoDocumento = oCTe.tipodocumento.Value;
                                }
                                break;
                            //Nota Fiscal
                            case 12:
                                using (var notafiscalsaidaRepositorio = new notafiscalsaidaRepositorio(pTransacao.getContext()))
                                {
                                    // The nota fiscal lookup filters on tipoinclusao 10, whereas
                                    // the other two branches filter on 3.
                                    var oNotaFiscalSaida = notafiscalsaidaRepositorio.Get(x => x.grupo == oFilial.grupo && x.empresa == oFilial.empresa && x.filial == oFilial.codigo && x.chaveacessonfe == xmlDoc.chaveacesso && x.tipoinclusao == 10).FirstOrDefault();
                                    if (oNotaFiscalSaida == null)
                                        continue;

                                    vGrupo = oNotaFiscalSaida.grupo;
                                    vEmpresa = oNotaFiscalSaida.empresa;
                                    vFilial = oNotaFiscalSaida.filial;
                                    vUnidade = oNotaFiscalSaida.unidade;
                                    // Only this branch assigns the issuer CNPJ. The other branches
                                    // leave vcnpjcpfcodigoemissor as it already is.
                                    vcnpjcpfcodigoemissor = oNotaFiscalSaida.cnpjcpfcodigoemissor;
                                    vDiferenciadorNumero = oNotaFiscalSaida.diferenciadornumero;
                                    vSerie = oNotaFiscalSaida.serie;
                                    vNumero = oNotaFiscalSaida.numero;
                                    vUsuarioEmissor = oNotaFiscalSaida.usuarioemissor.Value;
                                    vTipoDocumento = oNotaFiscalSaida.tipodocumento.Value;
                                }
                                break;
                            //Manifesto
                            case 142:
                                using (var manifestoeletronicoRepositorio = new manifestoeletronicoRepositorio(pTransacao.getContext()))
                                {
                                    var oManifesto = manifestoeletronicoRepositorio.Get(x => x.grupo == oFilial.grupo && x.empresa == oFilial.empresa && x.filial == oFilial.codigo && x.chaveacessomdfe == xmlDoc.chaveacesso && x.tipoinclusao == 3).FirstOrDefault();
                                    if (oManifesto == null)
                                        continue;

                                    vGrupo = oManifesto.grupo;
                                    vEmpresa = oManifesto.empresa;
                                    vFilial = oManifesto.filial;
                                    vUnidade = oManifesto.unidade;
                                    vDiferenciadorNumero = oManifesto.diferenciadornumero;
                                    vSerie = oManifesto.serie;
                                    vNumero = oManifesto.numero;
                                    vUsuarioEmissor = oManifesto.usuarioemissor.Value;
                                    vTipoDocumento = oManifesto.tipodocumento.Value;
                                }
                                break;
                        }

                        // A zero vNumero means no document was matched this iteration, or the
                        // matched document's own numero is 0. In either case no cancellation
                        // function is called.
                        if (vNumero != 0)
                        {
                            using (var fncCancelarDocumentoImportado = new DAL.Funcoes.fnc_cancelar_documento_importadoxmlFuncao(pTransacao.getContext()))
                            {
                                // The arguments are passed as SQL literal text. Strings are
                                // wrapped in single quotes with embedded quotes stripped, so a
                                // CNPJ of 12'34 becomes '1234', and a null or empty CNPJ becomes
                                // the bare word NULL. The cancellation date is formatted as
                                // yyyy-MM-dd HH:mm:ss inside quotes. Only the first result row is
                                // used.
                                var result = fncCancelarDocumentoImportado.ExecuteProc("fnc_cancelar_documento_importadoxml", vTipoDocumento.ToString(), vGrupo.ToString(), vEmpresa.ToString(), vFilial.ToString(), vUnidade.ToString(), String.IsNullOrEmpty(vcnpjcpfcodigoemissor) ? "NULL" : "'" + vcnpjcpfcodigoemissor.Replace("'", "") + "'",
                                    vDiferenciadorNumero.ToString(), vSerie.ToString(), vNumero.ToString(), "NULL", vUsuarioEmissor.ToString(),
                                    "'" + xmlDoc.motivocancelamento.ToString().Replace("'", "") + "'", "'" + Convert.ToDateTime(xmlDoc.dtcancelamento).ToString("yyyy-MM-dd HH:mm:ss") + "'", xmlDoc.numeroprotocolocancelamento.ToString()).FirstOrDefault();

                                string tipoDocumento;
                                using (var tipodocumentoRepositorio = new tipodocumentoRepositorio(pTransacao.getContext()))
                                {
                                    // The document type's descricao is only used to build readable
                                    // log messages.
                                    tipoDocumento = tipodocumentoRepositorio.Find(vTipoDocumento).descricao;
                                    // Caso retornar erro no cancelamento, gravar no log e erro de importação
                                    if (result.erro)
                                    {
                                        string Mensagem = String.Format("Ocorreu um erro ao cancelar {0}, ChaveAcesso: {1}, Erro: {2}.", tipoDocumento, xmlDoc.chaveacesso, result.mensagem);
                                        // The error log repeats every key of the document, so the
                                        // entry can be traced back to the exact conhecimento, nota
                                        // or manifesto.
                                        plog.GravarLog(Maintenance.Enums.enuTipoLog.Error, ToString() + ".GerarDocumentoXmlDocumentoEletronicoNovo", Mensagem, null, vTipoDocumento, vGrupo, vEmpresa, vFilial, vUnidade, vDiferenciadorNumero, vSerie, vNumero, null, null, xmlDoc.chaveacesso);
                                        // Besides the general log, the failure is also recorded
                                        // through GravarLogErroImportacaoEmissaoTerceiro with the
                                        // error flag set, keyed by pTipoDocumento and the access
                                        // key.
                                        GravarLogErroImportacaoEmissaoTerceiro(pTransacao, plog, true, pTipoDocumento, vGrupo, vEmpresa, vFilial, vUnidade, vDiferenciadorNumero, vSerie, vNumero, xmlDoc.chaveacesso, Mensagem);
                                    }
                                    else
                                    {
                                        // Caso sucesso no cancelamento, gravar log debug e averbações se foi gerado
                                        string Mensagem = String.Format("Cancelado {0} com sucesso, Grupo: {1}, Empresa: {2}, Filial: {3}, Unidade: {4}, DiferenciadorNumero: {5}, Serie: {6}, Numero: {7}.", tipoDocumento, vGrupo, vEmpresa, vFilial, vUnidade, vDiferenciadorNumero, vSerie, vNumero);
                                        plog.GravarLog(Maintenance.Enums.enuTipoLog.Debug, ToString() + ".GerarDocumentoXmlDocumentoEletronicoNovo", Mensagem, null, vTipoDocumento, vGrupo, vEmpresa, vFilial, vUnidade, vDiferenciadorNumero, vSerie, vNumero, null, null, xmlDoc.chaveacesso);
                                        // Se indicado averbação, averbar documento
                                        if (result.averbar)
                                        {
                                            // The averbação request needs the company's
                                            // web-service key, taken from the empresa_configuracao
                                            // row of the document's grupo and empresa.
                                            using (var empresa_configuracaoRepositorio = new empresa_configuracaoRepositorio(pTransacao.getContext()))
                                            {
                                                var empresaConfiguracao = empresa_configuracaoRepositorio.Find(vGrupo, vEmpresa);
                                                Averbacao.Averbacao averbacao = new Averbacao.Averbacao(ParametroSistema.EDIWS_RaizUrl, 10, 3);
                                                string chaveacesso = empresaConfiguracao.chaveacessowebservicedocumentoeletronico;
                                                // The grupo, empresa and sequence sent for averbação
                                                // come from the function result, not from the
                                                // cancelled document. Calling .Value here throws if
                                                // the function set averbar without filling them, and
                                                // the catch below handles that.
                                                int grupo = result.grupoaverbacao.Value;
                                                int empresa = result.empresaaverbacao.Value;
                                                int sequencia = result.sequenciaaverbacao.Value;
                                                var oEnvio = averbacao.AverbarDocumento(chaveacesso, grupo, empresa, sequencia);
                                                // The averbação result decides both whether to log
                                                // and at which level. Only when its tipolog is Error
                                                // is the import error log also written.
                                                if (oEnvio.gravarlog)
                                                {
                                                    plog.GravarLog(oEnvio.tipolog, oEnvio.rotina, oEnvio.mensagem, null, null, vGrupo, vEmpresa, vFilial, vUnidade, null, null, null, null, null, xmlDoc.chaveacesso);
                                                    if (oEnvio.tipolog == Maintenance.Enums.enuTipoLog.Error)
                                                    {
                                                        GravarLogErroImportacaoEmissaoTerceiro(pTransacao, plog, true, pTipoDocumento, vGrupo, vEmpresa, vFilial, vUnidade, vDiferenciadorNumero, vSerie, vNumero, xmlDoc.chaveacesso, oEnvio.mensagem);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                    }
                    catch (Exception ex)
                    {
                        // Exceptions from any step for this record end up here, including lookups,
                        // .Value on nulls, the function call and averbação. They are logged
                        // together with the access key, and the loop continues with the next
                        // record.
                        plog.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error, ToString() + ".GerarDocumentoXmlDocumentoEletronicoNovo", null, null, null, null, null, null, null, null, null, null, null, null, xmlDoc.chaveacesso, null, ex, EventoWindowsLog, EventoWindowsFonte, null);
                        // The identifier variables passed here hold whatever was last assigned to
                        // them, which may not belong to the current record if the exception came
                        // before the switch filled them.
                        GravarLogErroImportacaoEmissaoTerceiro(pTransacao, plog, true, pTipoDocumento, vGrupo, vEmpresa, vFilial, vUnidade, vDiferenciadorNumero, vSerie, vNumero, xmlDoc.chaveacesso, ex.Message);
                    }

                    // Resetting vNumero here keeps the found check accurate for the next record.
                    // The continue paths skip this line, but they exit before vNumero is ever
                    // assigned.
                    vNumero = 0;
                }
            }
        }

        /// <summary>
        /// Writes a Debug or Error log entry for a document generated from imported XML. The
        /// message text includes the document type's description, looked up by pTipoDocumento.
        /// </summary>
        private void GravaLogImportacaoDocumento(Transacao pTransacao, Boolean pErro, Int32 pTipoDocumento, LogIncluir plog, string pMensagem, Int32? pGrupo, Int32? pEmpresa, Int32? pFilial, Int32? pUnidade, Int32? pDiferenciadornumero, Int32? pSerie, Int32? pNumero, String pChaveacesso)
        {
            using (var tipodocumentoRepositorio = new tipodocumentoRepositorio(pTransacao.getContext()))
            {
                // Find is called directly followed by .descricao, so an unknown pTipoDocumento
                // makes this line throw before anything is logged.
                var tipoDocumento = tipodocumentoRepositorio.Find(pTipoDocumento).descricao;
                if (!pErro)
                {
                    String vMensagem = String.Format("Gerado documento {0} com sucesso, Grupo: {1}, Empresa: {2}, Filial: {3}, Unidade: {4}, DiferenciadorNumero: {5}, Serie: {6}, Numero: {7}.", tipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadornumero, pSerie, pNumero);
                    plog.GravarLog(Maintenance.Enums.enuTipoLog.Debug, ToString() + ".GerarDocumentoXmlDocumentoEletronicoNovo", vMensagem, null, pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadornumero, pSerie, pNumero, null, null, pChaveacesso);
                }
                else
                {
                    String vMensagem = String.Format("Ocorreu um erro ao gerar o documento {0}, ChaveAcesso: {1}, Erro: {2}.", tipoDocumento, pChaveacesso, pMensagem);
                    // On error the document type and the numbering fields (diferenciador, série,
                    // número) are passed as null to GravarLog, while grupo through unidade and the
                    // access key are kept.
                    plog.GravarLog(Maintenance.Enums.enuTipoLog.Error, ToString() + ".GerarDocumentoXmlDocumentoEletronicoNovo", vMensagem, null, null, pGrupo, pEmpresa, pFilial, pUnidade, null, null, null, null, null, pChaveacesso);
                }
            }
        }
    }
}
