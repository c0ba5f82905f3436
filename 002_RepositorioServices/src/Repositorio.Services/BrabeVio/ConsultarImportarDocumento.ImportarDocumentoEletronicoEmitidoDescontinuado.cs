/*
 * Turns stored CT-e XML records into issued documents and cancels the matching documents when a
 * record is flagged for cancellation, then requests insurance endorsement through a web service
 * where one applies. For each inclusion type, a generation pass runs first and a cancellation pass
 * second, both over records from the last configured number of days. Every database step uses a
 * repository or function built on the context of the one transaction passed in, so all the work
 * shares that context. Outcomes go to the log object passed in, and each record is handled inside
 * its own try so one failure does not stop the rest.
 */
namespace Repositorio.Services.BrabeVio
{
    using Repositorio.DAL.Contexto;
    using Repositorio.DAL.Repositorios;
    using Repositorio.Entidades;
    using Repositorio.Entidades.Repositorios;
    using Repositorio.Services.Maintenance;
    using System;
    using System.Diagnostics;
    using System.Linq;

    public partial class ConsultarImportarDocumento
    {
        /// <summary>
        /// Needs an open transaction whose context backs every repository created here, and a log
        /// object that receives every success, warning and error; nothing is returned, and the
        /// caller learns what happened only from that log.
        /// </summary>
        public void ProcessarImportarDocumentoEletronicoEmitido_Descontinuado(Transacao pTransacao, LogIncluir plog)
        {
            try
            {
                // Cutoff for both passes: with DiaAnteriorGerarDocumento set to 3 the cutoff is
                // the current time minus three days, so a record included four days ago is
                // ignored. The current time is read once, so both passes and every inclusion type
                // share the same cutoff.
                DateTime dtInclusaoFiltro = DateTime.Now.AddDays(ParametroSistema.DiaAnteriorGerarDocumento * -1);

                // These three inclusion types are processed in this order, and for each one
                // generation finishes before cancellation starts.
                int[] TipoInclusao = new int[]
                {
                    (int)Repositorio.Entidades.enuTipoIncluiConhecimento.IDEE,
                    (int)enuTipoIncluiConhecimento.IDEE_Manual,
                    (int)Repositorio.Entidades.enuTipoIncluiConhecimento.IDEE_Viagem_Manual,
                };

                //Gerar documento
                for (int i = 0; i < TipoInclusao.Length; i++)
                {
                    // Kept in a local variable so the query predicates below capture this
                    // iteration's value.
                    int TipoInclusaoDoc = TipoInclusao[i];

                    using (xmldocumentoeletronicoRepositorio XmlDocumentoIdeeRep = new xmldocumentoeletronicoRepositorio(pTransacao.getContext()))
                    {
                        // Picks CT-e records of this inclusion type not yet marked as generated
                        // and included on or after the cutoff; ToList loads them all before the
                        // loop, so the first query is complete before any document is generated.
                        var xmlDocs = XmlDocumentoIdeeRep.Get(x => x.tipoinclusao == (int)TipoInclusaoDoc && x.tipodocumento == (int)Repositorio.Entidades.enuTipoDocumento.CTE && x.geradodocumentoidee == (int)Repositorio.Entidades.enuSimNao.Nao && x.dtinc >= dtInclusaoFiltro).ToList();

                        foreach (var xmlDoc in xmlDocs)
                        {
                            try
                            {
                                // The issuer is matched to an active branch by comparing its CNPJ
                                // with the record's issuer code; if there are several matches, the
                                // first one returned is used.
                                filial FilialDocumento = null;
                                using (filialRepositorio FilialRep = new filialRepositorio(pTransacao.getContext()))
                                {
                                    FilialDocumento = FilialRep.Get(x => x.cnpj == xmlDoc.cnpjcpfcodigoemissor && x.ativoinativo == (int)enuAtivoInativo.Ativo).FirstOrDefault();

                                    // A record whose issuer has no active branch is skipped
                                    // without a log entry; the continue leaves the using block, so
                                    // the repository is disposed first.
                                    if (FilialDocumento == null)
                                        continue;
                                }

                                // Looks up the import configuration for CT-e using the branch's
                                // group, company and code; when none is found the record is
                                // skipped without a log entry here.
                                integracaoxmlemitidoterceiro_documento ConfigImportar = BuscarConfigImportacao((int)Repositorio.Entidades.enuTipoDocumento.CTE, FilialDocumento.grupo, FilialDocumento.empresa, FilialDocumento.codigo, xmlDoc, pTransacao, plog);

                                if (ConfigImportar == null)
                                    continue;

                                using (Repositorio.DAL.Funcoes.fnc_conhecimento_importarxml_gerarcteFuncao FuncCte = new DAL.Funcoes.fnc_conhecimento_importarxml_gerarcteFuncao(pTransacao.getContext()))
                                {
                                    // The database function generates the document from the access
                                    // key, using the configured group, company, branch, unit,
                                    // issuing user and configuration id, and returns an error
                                    // flag, a message and the new document's key fields.
                                    var retorno = FuncCte.Executar(ConfigImportar.grupo, ConfigImportar.empresa, ConfigImportar.filial, ConfigImportar.unidade, ConfigImportar.usuarioemissor, xmlDoc.chaveacesso, ConfigImportar.id);

                                    // On success a Debug entry records the full document key, then
                                    // an insurance endorsement is looked up for that same key.
                                    if (!retorno.erro)
                                    {
                                        string mensagem = "Gerado documento com sucesso, Grupo: " + retorno.grupo + ", Empresa: " + retorno.empresa + ", Filial: " + retorno.filial + ", Unidade: " + retorno.unidade + ", DiferenciadorNumero: " + retorno.diferenciadornumero + ", Serie: " + retorno.serie + ", Numero: " + retorno.numero + ".";
                                        plog.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Debug, this.ToString() + ".GerarDocumentoXmlDocumentoEletronicoNovo", mensagem, null, (int)Repositorio.Entidades.enuTipoDocumento.CTE,
                                            retorno.grupo, retorno.empresa, retorno.filial, retorno.unidade, retorno.diferenciadornumero, retorno.serie, retorno.numero, null, null, xmlDoc.chaveacesso);

                                        using (averbacaoseguroRepositorio AverbacaoSeguroRep = new averbacaoseguroRepositorio(pTransacao.getContext()))
                                        {
                                            // Matches the endorsement on document type, group,
                                            // company, branch, unit, number differentiator, series
                                            // and number, and requires the event to be an
                                            // endorsement rather than another insurance event.
                                            var averbacao = AverbacaoSeguroRep.Get(x => x.tipodocumento == (int)Repositorio.Entidades.enuTipoDocumento.CTE && x.grupo == retorno.grupo &&
                                                                                                        x.empresa == retorno.empresa && x.filialdocumento == retorno.filial && x.unidadedocumento == retorno.unidade && x.diferenciadornumerodocumento == retorno.diferenciadornumero &&
                                                                                                        x.seriedocumento == retorno.serie && x.numerodocumento == retorno.numero && x.evento == (int)enuAverbacaoSeguro.Averbacao).FirstOrDefault();

                                            if (averbacao != null)
                                            {
                                                using (empresa_configuracaoRepositorio EmpresaConfigRep = new empresa_configuracaoRepositorio(pTransacao.getContext()))
                                                {
                                                    // The company configuration provides the access key
                                                    // sent to the endorsement web service.
                                                    empresa_configuracao EmpresaConfig = EmpresaConfigRep.Find(averbacao.grupo, averbacao.empresa);

                                                    Averbacao.Averbacao averbar = new Averbacao.Averbacao(ParametroSistema.EDIWS_RaizUrl, 10, 3);

                                                    // The endorsement is identified by its group,
                                                    // company and sequence as stored on the endorsement
                                                    // row, not by the document key.
                                                    var retornoAverbar = averbar.AverbarDocumento(EmpresaConfig.chaveacessowebservicedocumentoeletronico, averbacao.grupo, averbacao.empresa, averbacao.sequencia);

                                                    // The endorsement call reports whether it needs
                                                    // logging and gives its own log type, routine and
                                                    // message, which are logged with the generated
                                                    // document's key.
                                                    if (retornoAverbar.gravarlog)
                                                        plog.GravarLog(retornoAverbar.tipolog, retornoAverbar.rotina, retornoAverbar.mensagem, null, (int)Repositorio.Entidades.enuTipoDocumento.CTE, retorno.grupo, retorno.empresa,
                                                        retorno.filial, retorno.unidade, retorno.diferenciadornumero, retorno.serie, retorno.numero, null, null);
                                                }
                                            }
                                            else
                                            {
                                                // A missing endorsement is logged as a Warning with
                                                // the configuration's location fields, since the
                                                // document itself was still generated.
                                                string mensagemAverbacao = "Averbação de seguro não encontrada para o documento, Grupo: " + retorno.grupo + ", Empresa: " + retorno.empresa + ", Filial: " + retorno.filial + ", Unidade: " + retorno.unidade + ", DiferenciadorNumero: " + retorno.diferenciadornumero + ", Serie: " + retorno.serie + ", Numero: " + retorno.numero + ".";
                                                plog.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Warning, this.ToString() + ".GerarDocumentoXmlDocumentoEletronicoNovo", mensagemAverbacao, null, null,
                                                ConfigImportar.grupo, ConfigImportar.empresa, ConfigImportar.filial, ConfigImportar.unidade, null, null, null, null, null, xmlDoc.chaveacesso);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // A generation error reported by the function is logged
                                        // only as a Warning with the function's message; the
                                        // record keeps its not-generated flag.
                                        string mensagemErro = "Ocorreu um erro ao gerar o documento, ChaveAcesso: " + xmlDoc.chaveacesso + ", Erro: " + retorno.mensagem + ".";
                                        plog.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Warning, this.ToString() + ".GerarDocumentoXmlDocumentoEletronicoNovo", mensagemErro, null, null,
                                            ConfigImportar.grupo, ConfigImportar.empresa, ConfigImportar.filial, ConfigImportar.unidade, null, null, null, null, null, xmlDoc.chaveacesso);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // Any exception while handling one record is logged as an Error
                                // with the access key and exception, also sent to the Windows
                                // event log source, and the loop goes on to the next record.
                                plog.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error, this.ToString() + ".GerarDocumentoXmlDocumentoEletronicoNovo", null, null, null, null, null, null, null,
                                    null, null, null, null, null, xmlDoc.chaveacesso, null, ex, EventoWindowsLog, EventoWindowsFonte, null);
                            }
                        }
                    }

                    // Cancelar Documentos                                                                        
                    using (xmldocumentoeletronicoRepositorio XmlDocumentoIdeeRep = new xmldocumentoeletronicoRepositorio(pTransacao.getContext()))
                    {
                        // The cancellation pass picks CT-e records of this inclusion type flagged
                        // for cancellation and filters on the change date instead of the inclusion
                        // date, using the same cutoff.
                        var xmlDocs = XmlDocumentoIdeeRep.Get(x => x.tipoinclusao == (int)TipoInclusaoDoc && x.tipodocumento == (int)Repositorio.Entidades.enuTipoDocumento.CTE && x.cancelardocumentoidee == (int)Repositorio.Entidades.enuSimNao.Sim && x.dtalt >= dtInclusaoFiltro).ToList();

                        foreach (var xmlDoc in xmlDocs)
                        {
                            try
                            {
                                filial filial = null;
                                using (filialRepositorio FilialRep = new filialRepositorio(pTransacao.getContext()))
                                {
                                    filial = FilialRep.Get(x => x.cnpj == xmlDoc.cnpjcpfcodigoemissor && x.ativoinativo == (int)enuAtivoInativo.Ativo).FirstOrDefault();

                                    if (filial == null)
                                        continue;
                                }

                                using (conhecimentoRepositorio ConhecimentoRep = new conhecimentoRepositorio(pTransacao.getContext()))
                                {
                                    // The document to cancel must belong to the record's branch,
                                    // carry the same CT-e access key and have the Serie inclusion
                                    // type; if none is found the record is skipped without a log
                                    // entry.
                                    var conhecimento = ConhecimentoRep.Get(x => x.grupo == filial.grupo && x.empresa == filial.empresa && x.filial == filial.codigo && x.chaveacessocte == xmlDoc.chaveacesso && x.tipoinclusao == (int)Repositorio.Entidades.enuTipoIncluiConhecimento.Serie).FirstOrDefault();

                                    if (conhecimento != null)
                                    {
                                        using (Repositorio.DAL.Funcoes.fnc_cancelar_documento_importadoxmlFuncao FuncCancelar = new DAL.Funcoes.fnc_cancelar_documento_importadoxmlFuncao(pTransacao.getContext()))
                                        {
                                            // Arguments are passed as SQL literal text in a fixed
                                            // order: the literal NULL strings fill two unused
                                            // positions, single quotes are stripped from the
                                            // reason before it is wrapped in quotes so the
                                            // wrapping stays intact, and the cancellation date is
                                            // formatted as yyyy-MM-dd HH:mm:ss. Only the first
                                            // result row is used.
                                            var retorno = FuncCancelar.ExecuteProc("fnc_cancelar_documento_importadoxml", new string[] { ((int)Repositorio.Entidades.enuTipoDocumento.CTE).ToString(), conhecimento.grupo.ToString(), conhecimento.empresa.ToString(), conhecimento.filial.ToString(), conhecimento.unidade.ToString(), "NULL", conhecimento.diferenciadornumero.ToString(), conhecimento.serie.ToString(), conhecimento.numero.ToString(), "NULL", conhecimento.usuarioemissor.ToString(), "'" + xmlDoc.motivocancelamento.ToString().Replace("'", "") + "'", "'" + Convert.ToDateTime(xmlDoc.dtcancelamento).ToString("yyyy-MM-dd HH:mm:ss") + "'", xmlDoc.numeroprotocolocancelamento.ToString() }).FirstOrDefault();

                                            // Unlike generation, a cancellation failure is logged
                                            // as an Error, with the existing document's full key.
                                            if (retorno.erro)
                                            {
                                                string mensagemErro = "Ocorreu um erro ao cancelar o documento, ChaveAcesso: " + xmlDoc.chaveacesso + ", Erro: " + retorno.mensagem + ".";
                                                plog.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error, this.ToString() + ".GerarDocumentoXmlDocumentoEletronicoNovo", mensagemErro, null, (int)Repositorio.Entidades.enuTipoDocumento.CTE, conhecimento.grupo,
                                                conhecimento.empresa, conhecimento.filial, conhecimento.unidade, conhecimento.diferenciadornumero, conhecimento.serie, conhecimento.numero, null, null, xmlDoc.chaveacesso);
                                            }
                                            else
                                            {
                                                string mensagem = "Cancelado documento com sucesso, Grupo: " + conhecimento.grupo + ", Empresa: " + conhecimento.empresa + ", Filial: " + conhecimento.filial + ", Unidade: " + conhecimento.unidade + ", DiferenciadorNumero: " + conhecimento.diferenciadornumero + ", Serie: " + conhecimento.serie + ", Numero: " + conhecimento.numero + ".";
                                                plog.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Debug, this.ToString() + ".GerarDocumentoXmlDocumentoEletronicoNovo", mensagem, null, (int)Repositorio.Entidades.enuTipoDocumento.CTE, conhecimento.grupo,
                                                conhecimento.empresa, conhecimento.filial, conhecimento.unidade, conhecimento.diferenciadornumero, conhecimento.serie, conhecimento.numero, null, null, xmlDoc.chaveacesso);

                                                // After a successful cancellation the function can
                                                // ask for an endorsement; it then returns that
                                                // endorsement's group, company and sequence, which
                                                // are read with Value and so must be present
                                                // whenever averbar is true.
                                                if (retorno.averbar)
                                                {
                                                    using (empresa_configuracaoRepositorio EmpresaConfigRep = new empresa_configuracaoRepositorio(pTransacao.getContext()))
                                                    {
                                                        empresa_configuracao EmpresaConfig = EmpresaConfigRep.Find(conhecimento.grupo, conhecimento.empresa);

                                                        Averbacao.Averbacao averbar = new Averbacao.Averbacao(ParametroSistema.EDIWS_RaizUrl, 10, 3);

                                                        // The access key comes from the company
                                                        // configuration of the cancelled document, while the
                                                        // endorsement is identified by the fields the
                                                        // cancellation function returned.
                                                        var retornoAverbar = averbar.AverbarDocumento(EmpresaConfig.chaveacessowebservicedocumentoeletronico, retorno.grupoaverbacao.Value, retorno.empresaaverbacao.Value, retorno.sequenciaaverbacao.Value);

                                                        if (retornoAverbar.gravarlog)
                                                            plog.GravarLog(retornoAverbar.tipolog, retornoAverbar.rotina, retornoAverbar.mensagem, null, null, conhecimento.grupo,
                                                                conhecimento.empresa, conhecimento.filial, conhecimento.unidade, null, null, null, null, null, xmlDoc.chaveacesso);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // Same per-record handling as in generation: an exception is
                                // logged with the access key and the next flagged record is
                                // processed.
                                plog.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error, this.ToString() + ".GerarDocumentoXmlDocumentoEletronicoNovo", null, null, null, null, null, null, null,
                                    null, null, null, null, null, xmlDoc.chaveacesso, null, ex, EventoWindowsLog, EventoWindowsFonte, null);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Reached only when something outside the per-record handlers throws, such as a
                // query or a parameter read; the remaining inclusion types are then not processed
                // in this run.
                plog.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error, this.ToString() + ".GerarDocumentoXmlDocumentoEletronicoNovo", null, null, null, null, null, null, null,
                    null, null, null, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte, null);
            }
        }

    }
}
