/*
 * Periodically revalidates product-distribution licenses whose validity ends between 15 days ago
 * and 5 days from now, by asking a remote licensing web service about each one. Licenses are
 * grouped by product. Products marked inactive are skipped. For each remaining license the method
 * builds a request carrying the client id, the CNPJ chosen by license type and the CNPJs of every
 * active head office, then writes the returned situation, token and validity back to the license
 * row. Each failure is logged at the level where it happened, so one bad license or product does
 * not stop the others. The class also holds the thread-control lists and event-log names used by
 * its logging calls.
 */
using Repositorio.DAL;
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Repositorios;
using Repositorio.DAL.Repositorios.Base;
using Repositorio.Entidades;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
using Repositorio.Util;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using Repositorio.Entidades.TaltaRix;
using System.Web.Script.Serialization;
using System.Net.Http;
using System.Net.Http.Headers;
using Repositorio.Services.TaltaRix.APIME;
using Repositorio.Services.TaltaRix.APIME.Request;
using Google.Apis.Auth.OAuth2;
using Google.Apis.Auth.OAuth2.Flows;
using Google.Apis.Auth.OAuth2.Responses;
using Repositorio.Entidades.TaltaRix.APIME;
using Repositorio.Entidades.TaltaRix.APIME.Response;



namespace Repositorio.Services.TaltaRix
{
    public partial class TaltaRix
    {
        /// <summary>
        /// Uses one transaction context for every repository, so all reads and saves in a run go
        /// through pTransacao. pAbout supplies the service URL, token and client id. A client-id
        /// mismatch reported by the service clears that id in storage and ends the whole run at
        /// once.
        /// </summary>
        public void ProcessarVerificarLicenca(Transacao pTransacao, LogIncluir plog,aboutjetclass pAbout)
        {
            try
            {
                using (produtodistribuicao_licencaRepositorio repLic = new produtodistribuicao_licencaRepositorio(pTransacao.getContext()))
                {
                    // Window bounds are truncated to midnight: run on day 20 at any hour, the
                    // start is day 5 00:00 and the end is day 25 00:00.
                    var vfiltro1 = new
                    {
                        dtValidadeInicial = DateTime.Now.AddDays(-15).Date,
                        dtValidadeFinal = DateTime.Now.AddDays(5).Date,
                    };

                    // Lower bound is exclusive and upper bound inclusive. repLic stays open for
                    // the whole loop because each license row is later re-read and saved through
                    // it.
                    var vLicenca = repLic.Get(x => x.validade > vfiltro1.dtValidadeInicial && x.validade <= vfiltro1.dtValidadeFinal).ToList();

                    if (vLicenca.Count > 0)
                    {
                        var _WSTelnetoIntegra = new Repositorio.Services.TaltaRix.TelnetoIntegra.TelnetoIntegra();
                        var urlws = pAbout.urlwspraxiointegra;
                        // Guarantees a trailing slash so the later concatenation yields
                        // ".../licenca/validarlicenca" whether or not the configured URL already
                        // ends with one.
                        if (urlws.Substring(urlws.Length-1,1)!="/")
                        {
                            urlws += "/";
                        }

                        // Grouping by idproddist lets the product row and its inactive check run
                        // once per product instead of once per license.
                        foreach (var produto in vLicenca.GroupBy(x => new { x.idproddist }).Select(y => new { IDProdDist = y.Key.idproddist, lstLicenca = y }).ToList())
                        {
                            // A failure here, such as the product lookup, is logged and the loop
                            // moves on to the next product.
                            try
                            {
                                using (produtodistribuicaoRepositorio repProdDist = new produtodistribuicaoRepositorio(pTransacao.getContext()))
                                {
                                    var vProdDist = repProdDist.Get(x => x.id == produto.IDProdDist).FirstOrDefault();

                                    // ativo == 2 skips every license of this product without
                                    // calling the service.
                                    if (vProdDist.ativo == 2)
                                    {
                                        continue;
                                    }

                                    foreach (var item in produto.lstLicenca)
                                    {
                                        // Per-license guard: any exception below, including the
                                        // thrown "not found" and service errors, is logged and the
                                        // next license is tried.
                                        try
                                        {
                                            var _envValidarLicenca = new envValidarLicenca();
                                            // Value on a null idclientepraxiointegra throws
                                            // InvalidOperationException, which lands in the
                                            // per-license catch.
                                            _envValidarLicenca.idcliente = pAbout.idclientepraxiointegra.Value;
                                            _envValidarLicenca.idproduto = item.idproddist;
                                            _envValidarLicenca.tipolicenca = vProdDist.tipolicenca;

                                            using (filialRepositorio repFilial = new filialRepositorio(pTransacao.getContext()))
                                            {
                                                // License type selects the CNPJ: 1 sends none, 2
                                                // uses the head office (matriz 1) of the license's
                                                // group and company, 3 uses the exact branch code.
                                                // Any other type leaves cnpj unset.
                                                if (vProdDist.tipolicenca == 1)
                                                {
                                                    _envValidarLicenca.cnpj = null;
                                                }
                                                else if (vProdDist.tipolicenca == 2)
                                                {
                                                    var vFilial = repFilial.Get(x => x.grupo == item.grupo && x.empresa == item.empresa && x.matriz == 1).FirstOrDefault();
                                                    if (vFilial == null)
                                                    {
                                                        throw new Exception("Erro Não Encontrou CNPJ.");
                                                    }
                                                    _envValidarLicenca.cnpj = vFilial.cnpj;
                                                }
                                                else if (vProdDist.tipolicenca == 3)
                                                {
                                                    var vFilial = repFilial.Get(x => x.grupo == item.grupo && x.empresa == item.empresa && x.codigo == item.filial).FirstOrDefault();
                                                    if (vFilial == null)
                                                    {
                                                        throw new Exception("Erro Não Encontrou CNPJ.");
                                                    }
                                                    _envValidarLicenca.cnpj = vFilial.cnpj;
                                                }

                                                // Collects the CNPJ of every active head office with
                                                // a non-empty CNPJ, across all groups and not only
                                                // the license's own. If none qualify,
                                                // cnpjvalidarcadastro stays null.
                                                var _filiais = repFilial.Get(x => x.matriz == 1 && !string.IsNullOrEmpty(x.cnpj) && x.ativoinativo == 1).ToList();
                                                foreach (var v in _filiais)
                                                {
                                                    if (_envValidarLicenca.cnpjvalidarcadastro == null)
                                                    {
                                                        _envValidarLicenca.cnpjvalidarcadastro = new List<string>();
                                                    }

                                                    _envValidarLicenca.cnpjvalidarcadastro.Add(v.cnpj);
                                                }
                                            }

                                            // retorno.erro reports a transport-level failure; the
                                            // service's own verdict is read from jsonRetorno
                                            // below.
                                            var retorno = _WSTelnetoIntegra.TransmitirTelnetoIntegra($@"{urlws}licenca/validarlicenca", pAbout.tokenpraxiointegra, _envValidarLicenca);
                                            if (retorno.erro)
                                            {
                                                throw new Exception("Erro WSTelnetoIntegra");
                                            }
                                            var vRetValidarLicenca = new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<retValidarLicenca>(retorno.jsonRetorno);

                                            // Mismatched client id is handled before the generic
                                            // error: it nulls the stored id on the first
                                            // aboutjetclass row, saves only that column, and
                                            // returns, so no further licenses or products are
                                            // processed in this run.
                                            if (vRetValidarLicenca.erro && vRetValidarLicenca.idclientenaoconfere == true)
                                            {
                                                using (aboutjetclassRepositorio repAboutJetclass = new aboutjetclassRepositorio(pTransacao.getContext()))
                                                {
                                                    var vAboutJetClass = repAboutJetclass.GetAll().FirstOrDefault();
                                                    vAboutJetClass.idclientepraxiointegra = null;
                                                    repAboutJetclass.Atualizar(vAboutJetClass,"idclientepraxiointegra");
                                                    repAboutJetclass.SaveAll();
                                                }

                                                return;
                                            }
                                            else if (vRetValidarLicenca.erro)
                                            {
                                                throw new Exception("Erro Validar a licença.");
                                            }

                                            // Re-reads the row by primary key and updates only the
                                            // four named columns, leaving the rest of the license
                                            // untouched.
                                            var registro = repLic.Find(item.id);
                                            registro.situacao = vRetValidarLicenca.situacao;
                                            registro.token = vRetValidarLicenca.token;
                                            registro.validade = vRetValidarLicenca.dtvalidade;
                                            registro.dtalt = DateTime.Now;
                                            repLic.Atualizar(registro, "situacao", "token", "validade", "dtalt");
                                            repLic.SaveAll();
                                        }
                                        catch (Exception ex2)
                                        {
                                            // Same source name is used at all three catch levels,
                                            // so the logged exception is what shows which level
                                            // failed.
                                            plog.GravarLog(enuTipoLog.ERRO, this.ToString() + ".ProcessarVerificarLicenca", EventoWindowsLog: EventoWindowsLog, EventoWindowsFonte: EventoWindowsFonte, exception: ex2);
                                        }
                                    }
                                }
                            }
                            catch (Exception ex1)
                            {
                                plog.GravarLog(enuTipoLog.ERRO, this.ToString() + ".ProcessarVerificarLicenca", EventoWindowsLog: EventoWindowsLog, EventoWindowsFonte: EventoWindowsFonte, exception: ex1);
                            }
                        }                        
                    }
                }
            }
            catch (Exception ex)
            {
                // Outermost catch covers failures of the initial license query and the URL
                // handling.
                plog.GravarLog(enuTipoLog.ERRO, this.ToString() + ".ProcessarVerificarLicenca", EventoWindowsLog: EventoWindowsLog, EventoWindowsFonte: EventoWindowsFonte, exception: ex);
            }


        }

        public bool bNonStop = true;
        /// <summary>
        /// One list of ControleEmissao entries per kind of background process; this method reads
        /// none of them.
        /// </summary>
        private List<ControleEmissao> ControleExecucaoThread = new List<ControleEmissao>();
        private List<ControleEmissao> ControleExecucaoThreadProcessarExportacao = new List<ControleEmissao>();
        private List<ControleEmissao> ControleExecucaoThreadProcessarExportacaoDocumento = new List<ControleEmissao>();
        private List<ControleEmissao> ControleExecucaoThreadProcessarPreExportacaoArquivo = new List<ControleEmissao>();
        private List<ControleEmissao> ControleExecucaoThreadProcessarImportacao = new List<ControleEmissao>();
        private List<ControleEmissao> ControleExecucaoThreadProcessarControleUsuario = new List<ControleEmissao>();
        private List<ControleEmissao> ControleExecucaoThreadProcessarImportacaoCadastroGlobus = new List<ControleEmissao>();

        /// <summary>
        /// Event-log name and source passed to every GravarLog call in this file.
        /// </summary>
        private static string EventoWindowsLog = "TaltaRix";
        private static string EventoWindowsFonte = "ServicoProcessarEDIImportacaoExportacao";

        /// <summary>
        /// Records one tracked execution: a process name, a control key, when it ran and the thread
        /// running it.
        /// </summary>
        private class ControleEmissao
        {
            public string processo { get; set; }

            public string controle { get; set; }

            public DateTime dtexecucao { get; set; }

            public Thread thrd { get; set; }

        }


    }
}
