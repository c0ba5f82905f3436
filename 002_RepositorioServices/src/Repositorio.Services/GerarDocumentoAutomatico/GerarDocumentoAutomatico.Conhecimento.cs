#region Diretivas de compilação e Using's
#if !NETCOREAPP1_0 || !NET461
using System;
using System.IO.Ports;
using System.Management;
#endif
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Web;
using Google.Apis.Auth;
using Google.Apis.Auth.OAuth2;
using Google.Apis.Auth.OAuth2.Flows;
using Google.Apis.Auth.OAuth2.Requests;
using Google.Apis.Auth.OAuth2.Responses;
using Google.Apis.Auth.OAuth2.Web;
using DrateVio.Helpers;
using System.Linq;
using System.Collections.Generic;
using Object = System.Object;
using Repositorio.Entidades;
using Repositorio.Entidades.Funcoes;
using Repositorio.Entidades.Procedures;
using Repositorio.Entidades.Repositorios;
using Repositorio.DAL;
using Repositorio.DAL.Contexto;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
using Repositorio.Util;
using Repositorio.DAL.Repositorios;
using Repositorio.DAL.Repositorios.Base;
using Repositorio.Services;
using System.Diagnostics;
using Repositorio.DAL.Funcoes;
#endregion

namespace Repositorio.Services.GerarDocumentoAutomatico
{
    public partial class GerarDocumentoAutomatico
    {
        private void ThreadConhecimento(Int32 pGrupo, Int32 pEmpresa, Int32? pFilial, Int32? pUnidade, List<Repositorio.Entidades.Repositorios.gerardocumentoautomatico> pGerarDocumentoAutomatico)
        {
            try
            {
                using (Repositorio.DAL.Contexto.Transacao tr = new Repositorio.DAL.Contexto.Transacao())
                {
                    Repositorio.Services.Maintenance.LogIncluir log = new Repositorio.Services.Maintenance.LogIncluir(Repositorio.Services.Maintenance.Enums.enuCodigoServico.FensaBex, EventoWindowsLog, EventoWindowsFonte, tr.getContext(), false, false, false, false, false);
                    tr.SetProcedureLog(log.GravaLog);

                    ProcessarConhecimento(pGrupo, pEmpresa, pFilial, pUnidade, pGerarDocumentoAutomatico, tr, log);
                }
            }
            catch (Exception ex)
            {
                Repositorio.Util.EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, ex);
            }
        }

        /// <summary>
        /// Inicia o processamento de conhecimento
        /// </summary>
        /// <param name="pGrupo"></param>
        /// <param name="pEmpresa"></param>
        /// <param name="pFilial"></param>
        /// <param name="pUnidade"></param>
        /// <param name="pGerarDocumentoAutomatico"></param>
        /// <param name="pTransacao"></param>
        public void ProcessarConhecimento(Int32 pGrupo, Int32 pEmpresa, Int32? pFilial, Int32? pUnidade, List<Repositorio.Entidades.Repositorios.gerardocumentoautomatico> pGerarDocumentoAutomatico,
                                          Repositorio.DAL.Contexto.Transacao pTransacao, Repositorio.Services.Maintenance.LogIncluir plog)
        {
            Boolean LoopProcessarGerarDocumentoAutomatico = true;
            Boolean bBuscarRegistrosNovamente = false;

            try
            {
                while (LoopProcessarGerarDocumentoAutomatico)
                {
                    LoopProcessarGerarDocumentoAutomatico = false;

                    if (bBuscarRegistrosNovamente)
                    {
                        DateTime dtInclusaoFiltro = DateTime.Now;
                        dtInclusaoFiltro = dtInclusaoFiltro.AddDays((ParametroSistema.DiaAnteriorGerarDocumento * -1));

                        using (Repositorio.DAL.Repositorios.gerardocumentoautomaticoRepositorio gerdocautRep = new DAL.Repositorios.gerardocumentoautomaticoRepositorio(pTransacao.getContext()))
                        {
                            pGerarDocumentoAutomatico = gerdocautRep.Get(x => x.grupo == pGrupo && x.empresa == pEmpresa && x.filial == pFilial && x.unidade == pUnidade &&
                                                                              (x.gerarconhecimento == 1 || x.gerarnotafiscalservico == 1 || x.gerarredespachorecebido == 1 || x.gerarcrt == 1 || x.gerarrecibo == 1) &&
                                                                              new List<Int32>() { 3, 4, 5 }.Contains(x.gerarprogramacaoembarquevazio) &&
                                                                              x.dtinc >= dtInclusaoFiltro
                            ).OrderBy(x => x.sequencia).ToList();

                        }
                    }


                    foreach (Repositorio.Entidades.Repositorios.gerardocumentoautomatico gerarDocAut in pGerarDocumentoAutomatico)
                    {
                        switch (gerarDocAut.origem)
                        {
                            case 1:

                                switch (gerarDocAut.tipodocumento ?? 0)
                                {
                                    case 27://CTe - Conhecimento
                                        if (GerarCTeApartirColeta(gerarDocAut, pTransacao, plog))
                                        {
                                            LoopProcessarGerarDocumentoAutomatico = true;
                                            bBuscarRegistrosNovamente = true;
                                        };
                                        break;
                                    case 138:
                                        GerarCTeApartirNotaFiscalClienteXML(gerarDocAut, pTransacao, plog);
                                        break;
                                    default:
                                        String msgLog = String.Format("Tipo de documento: {0}, não implementado.", gerarDocAut.tipodocumento);
                                        plog.GravarLog(enuTipoLog.Warning, this.ToString() + ".ProcessarConhecimento", null, msgLog, null, gerarDocAut.grupo, gerarDocAut.empresa, gerarDocAut.filial, gerarDocAut.unidade, null, null, null, null, null);
                                        break;
                                }
                                break;

                            case 2://XML
                                GerarCTeApartirXML(gerarDocAut, pTransacao, plog);
                                break;
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                plog.GravarLog(enuTipoLog.Erro, this.ToString() + ".ProcessarConhecimento", null, null, null, pGrupo, pEmpresa, pFilial, pUnidade, null, null, null, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte, null);
            }
        }

        private Boolean GerarCTeApartirColeta(Repositorio.Entidades.Repositorios.gerardocumentoautomatico pGerardocaut, Repositorio.DAL.Contexto.Transacao pTransacao, Repositorio.Services.Maintenance.LogIncluir plog)
        {
            Boolean retxmlpendente = false;
            String msgLog = null;

            try
            {
                AtualizarDocumentoAutomaticoDtBloqueadoServico(pGerardocaut, DateTime.Now, pTransacao, plog);


                List<fnc_gerar_cte_apartir_coleta> gerdocautRetorno = null;
                using (Repositorio.DAL.Funcoes.fnc_gerar_cte_apartir_coletaFuncao fncfunc = new Repositorio.DAL.Funcoes.fnc_gerar_cte_apartir_coletaFuncao(pTransacao.getContext()))
                {
                    gerdocautRetorno = fncfunc.Executar(pGerardocaut.grupo.Value, pGerardocaut.empresa.Value, pGerardocaut.filial.Value, pGerardocaut.unidade.Value,
                                                        pGerardocaut.diferenciadornumero, pGerardocaut.serie, pGerardocaut.numero, pGerardocaut.filial.Value, pGerardocaut.unidade.Value,
                                                        pGerardocaut.usuariocodigoemissor, pGerardocaut.sequencia, ParametroSistema.DiaCorteVinculoXMLColeta, ParametroSistema.QtdXmlProcessarInteracao);
                }

                foreach (Repositorio.Entidades.Funcoes.fnc_gerar_cte_apartir_coleta gerdocaut in gerdocautRetorno)
                {
                    if (gerdocaut.erro && !gerdocaut.geradoconhecimento)
                    {
                        msgLog = String.Format("Retorno método \"fnc_gerar_cte_apartir_coleta\" paramêtros({0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10}): ", pGerardocaut.grupo, pGerardocaut.empresa, pGerardocaut.filial, pGerardocaut.unidade, pGerardocaut.diferenciadornumero, pGerardocaut.serie, pGerardocaut.numero, pGerardocaut.filial, pGerardocaut.unidade, pGerardocaut.usuariocodigoemissor, pGerardocaut.sequencia) + Environment.NewLine + gerdocaut.mensagem;

                        plog.GravarLog(enuTipoLog.Informacao, this.ToString() + ".GerarCTeApartirColeta", msgLog, gerdocaut.exceptioncontext, 27, pGerardocaut.grupo, pGerardocaut.empresa, pGerardocaut.filial, pGerardocaut.unidade, pGerardocaut.diferenciadornumero, pGerardocaut.serie, (pGerardocaut.numero.HasValue ? (Int64?)pGerardocaut.numero.GetValueOrDefault() : (Int64?)null), null, null, null, pGerardocaut.sequencia);
                        plog.GravarLogDocumentoAutomatico(gerdocaut.tipolog, ParametroSistema.CodigoServico, pGerardocaut.sequencia, enuRotinaEmissaoAutomatica.GerarCTe, this.ToString() + ".GerarCTeApartirColeta", msgLog, pGerardocaut.usuariocodigoemissor, 27, pGerardocaut.grupo.Value, pGerardocaut.empresa.Value, pGerardocaut.filial, pGerardocaut.unidade, pGerardocaut.diferenciadornumero, pGerardocaut.serie, (pGerardocaut.numero.HasValue ? (Int64?)pGerardocaut.numero.GetValueOrDefault() : (Int64?)null));
                    }
                    else if (gerdocaut.erro && gerdocaut.geradoconhecimento)
                    {
                        msgLog = String.Format("Retorno método \"fnc_gerar_cte_apartir_coleta\" paramêtros({0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10}): ", pGerardocaut.grupo, pGerardocaut.empresa, pGerardocaut.filial, pGerardocaut.unidade, pGerardocaut.diferenciadornumero, pGerardocaut.serie, pGerardocaut.numero, pGerardocaut.filial, pGerardocaut.unidade, pGerardocaut.usuariocodigoemissor, pGerardocaut.sequencia) + Environment.NewLine + gerdocaut.mensagem;


                        plog.GravarLog(enuTipoLog.Informacao, this.ToString() + ".GerarCTeApartirColeta", msgLog, gerdocaut.exceptioncontext, gerdocaut.tipodocumento, gerdocaut.grupo, gerdocaut.empresa, gerdocaut.filial, gerdocaut.unidade, gerdocaut.diferenciadornumero, gerdocaut.serie, (gerdocaut.numero.HasValue ? (Int64?)gerdocaut.numero.GetValueOrDefault() : (Int64?)null), gerdocaut.cnpjcpfcodigoemissor, gerdocaut.dtemissao, null, pGerardocaut.sequencia);
                        plog.GravarLogDocumentoAutomatico(gerdocaut.tipolog, ParametroSistema.CodigoServico, pGerardocaut.sequencia, enuRotinaEmissaoAutomatica.GerarCTe, this.ToString() + ".GerarCTeApartirColeta", msgLog, pGerardocaut.usuariocodigoemissor, gerdocaut.tipodocumento, gerdocaut.grupo, gerdocaut.empresa, gerdocaut.filial, gerdocaut.unidade, gerdocaut.diferenciadornumero, gerdocaut.serie, (gerdocaut.numero.HasValue ? (Int64?)gerdocaut.numero.GetValueOrDefault() : (Int64?)null), gerdocaut.cnpjcpfcodigoemissor, gerdocaut.dtemissao);
                    }

                    if (!String.IsNullOrEmpty(gerdocaut.mensagemaviso))
                    {
                        msgLog = String.Format("Retorno método \"fnc_gerar_cte_apartir_coleta\" paramêtros({0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10}): ", pGerardocaut.grupo, pGerardocaut.empresa, pGerardocaut.filial, pGerardocaut.unidade, pGerardocaut.diferenciadornumero, pGerardocaut.serie, pGerardocaut.numero, pGerardocaut.filial, pGerardocaut.unidade, pGerardocaut.usuariocodigoemissor, pGerardocaut.sequencia) + Environment.NewLine + gerdocaut.mensagemaviso;
                        plog.GravarLogDocumentoAutomatico((Int32)enuTipoLog.Aviso, ParametroSistema.CodigoServico, pGerardocaut.sequencia, enuRotinaEmissaoAutomatica.GerarCTe, this.ToString() + ".GerarCTeApartirColeta", msgLog, pGerardocaut.usuariocodigoemissor, gerdocaut.tipodocumento, gerdocaut.grupo, gerdocaut.empresa, gerdocaut.filial, gerdocaut.unidade, gerdocaut.diferenciadornumero, gerdocaut.serie, (gerdocaut.numero.HasValue ? (Int64?)gerdocaut.numero.GetValueOrDefault() : (Int64?)null), gerdocaut.cnpjcpfcodigoemissor, gerdocaut.dtemissao);
                    }

                    if (gerdocaut.xmlpendente)
                    {
                        retxmlpendente = true;
                    }
                }

                AtualizarDocumentoAutomaticoDtBloqueadoServico(pGerardocaut, (DateTime?)null, pTransacao, plog);

                msgLog = String.Format("ParametroSistema.UsarSomenteFuncaoDratevioIGerarCTe: {0}", ParametroSistema.UsarSomenteFuncaoDratevioIGerarCTe.ToString());
                plog.GravarLog(enuTipoLog.Informacao, this.ToString() + "GerarCTeApartirColeta", msgLog, null, pGerardocaut.tipodocumento, pGerardocaut.grupo, pGerardocaut.empresa, pGerardocaut.filial, pGerardocaut.unidade, pGerardocaut.diferenciadornumero, pGerardocaut.serie, (pGerardocaut.numero.HasValue ? (Int64?)pGerardocaut.numero.GetValueOrDefault() : (Int64?)null), null, null, null, pGerardocaut.sequencia);

                if (ParametroSistema.UsarSomenteFuncaoDratevioIGerarCTe)
                {
                    using (Repositorio.DAL.Repositorios.gerardocumentoautomaticoRepositorio gerDocAutrep = new Repositorio.DAL.Repositorios.gerardocumentoautomaticoRepositorio(plog.GravaLog))
                    {
                        Repositorio.Entidades.Repositorios.gerardocumentoautomatico gerDocAut = gerDocAutrep.Get(x => x.sequencia == pGerardocaut.sequencia).FirstOrDefault();
                        msgLog = String.Format("gerDocAut.gerarconhecimento: {0}", gerDocAut.gerarconhecimento.ToString());
                        plog.GravarLog(enuTipoLog.Informacao, this.ToString() + "GerarCTeApartirColeta", msgLog, null, pGerardocaut.tipodocumento, pGerardocaut.grupo, pGerardocaut.empresa, pGerardocaut.filial, pGerardocaut.unidade, pGerardocaut.diferenciadornumero, pGerardocaut.serie, (pGerardocaut.numero.HasValue ? (Int64?)pGerardocaut.numero.GetValueOrDefault() : (Int64?)null), null, null, null, pGerardocaut.sequencia);
                        if (gerDocAut != null && gerDocAut.gerarconhecimento == 2)
                        {
                            retxmlpendente = true;
                            while (retxmlpendente)
                            {
                                retxmlpendente = ProcessarCalculoDocumentosPendentes(pGerardocaut, pTransacao, plog);
                            }
                        }
                    }
                }



            }
            catch (Exception ex)
            {
                plog.GravarLog(enuTipoLog.Erro, this.ToString() + ".GerarCTeApartirColeta", null, null, null, pGerardocaut.grupo, pGerardocaut.empresa, pGerardocaut.filial, pGerardocaut.unidade, null, null, null, null, null, null, pGerardocaut.sequencia, ex, EventoWindowsLog, EventoWindowsFonte, null);
            }

            return retxmlpendente;
        }

        private void GerarCTeApartirNotaFiscalClienteXML(Repositorio.Entidades.Repositorios.gerardocumentoautomatico pGerardocaut, Repositorio.DAL.Contexto.Transacao pTransacao, Repositorio.Services.Maintenance.LogIncluir plog)
        {
            try
            {
                List<fnc_gerar_cte_apartir_notafiscalclientexml> gerdocautRetorno = null;
                using (Repositorio.DAL.Funcoes.fnc_gerar_cte_apartir_notafiscalclientexmlFuncao fncfunc = new Repositorio.DAL.Funcoes.fnc_gerar_cte_apartir_notafiscalclientexmlFuncao(pTransacao.getContext()))
                {
                    gerdocautRetorno = fncfunc.Executar(pGerardocaut.grupo.Value, pGerardocaut.empresa.Value, pGerardocaut.filial.Value, pGerardocaut.unidade.Value, pGerardocaut.numero.Value,
                                                        pGerardocaut.filial.Value, pGerardocaut.unidade.Value, pGerardocaut.usuariocodigoemissor, pGerardocaut.sequencia).ToList();
                }

                foreach (Repositorio.Entidades.Funcoes.fnc_gerar_cte_apartir_notafiscalclientexml gerdocaut in gerdocautRetorno)
                {
                    if (gerdocaut.erro && !gerdocaut.geradoconhecimento)
                    {
                        String msgLog = String.Format("Retorno método \"fnc_gerar_cte_apartir_notafiscalclientexml\" paramêtros({0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10}): ", pGerardocaut.grupo, pGerardocaut.empresa, pGerardocaut.filial, pGerardocaut.unidade, pGerardocaut.diferenciadornumero, pGerardocaut.serie, pGerardocaut.numero, pGerardocaut.filial, pGerardocaut.unidade, pGerardocaut.usuariocodigoemissor, pGerardocaut.sequencia) + gerdocaut.mensagem;

                        plog.GravarLog(enuTipoLog.Erro, this.ToString() + ".GerarCTeApartirNotaFiscalClienteXML", msgLog, gerdocaut.exceptioncontext, 138, pGerardocaut.grupo, pGerardocaut.empresa, pGerardocaut.filial, pGerardocaut.unidade, null, null, (pGerardocaut.numero.HasValue ? (Int64?)pGerardocaut.numero.GetValueOrDefault() : (Int64?)null), null, null, null, pGerardocaut.sequencia);
                    }
                    else if (gerdocaut.erro && gerdocaut.geradoconhecimento)
                    {
                        String msgLog = String.Format("Retorno método \"fnc_gerar_cte_apartir_notafiscalclientexml\" paramêtros({0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10}): ", pGerardocaut.grupo, pGerardocaut.empresa, pGerardocaut.filial, pGerardocaut.unidade, pGerardocaut.diferenciadornumero, pGerardocaut.serie, pGerardocaut.numero, pGerardocaut.filial, pGerardocaut.unidade, pGerardocaut.usuariocodigoemissor, pGerardocaut.sequencia) + gerdocaut.mensagem;

                        plog.GravarLog(enuTipoLog.Erro, this.ToString() + ".GerarCTeApartirNotaFiscalClienteXML", msgLog, gerdocaut.exceptioncontext, (pGerardocaut.gerarnotafiscalservico == 1 ? 10 : 6), gerdocaut.grupo, gerdocaut.empresa, gerdocaut.filial, gerdocaut.unidade, gerdocaut.diferenciadornumero, gerdocaut.serie, (gerdocaut.numero.HasValue ? (Int64?)gerdocaut.numero.GetValueOrDefault() : (Int64?)null), null, null, null, pGerardocaut.sequencia);
                    }
                }
            }
            catch (Exception ex)
            {
                plog.GravarLog(enuTipoLog.Erro, this.ToString() + ".GerarCTeApartirNotaFiscalClienteXML", null, null, null, pGerardocaut.grupo, pGerardocaut.empresa, pGerardocaut.filial, pGerardocaut.unidade, null, null, null, null, null, null, pGerardocaut.sequencia, ex, EventoWindowsLog, EventoWindowsFonte, null);
            }
        }
    }
}
