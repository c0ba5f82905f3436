using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.Maintenance;
using Repositorio.Util;
using static Repositorio.Services.Maintenance.Enums;

namespace Repositorio.Services.ProcessamentoDocumentoEletronico
{
    /// <summary>
    /// Rotinas das threads de integração do ZaldeTor que as partes chamam e nenhuma tem: gerenciamento de risco, averbação e PEF.
    /// </summary>
    public partial class ProcessamentoDocumentoEletronico
    {
        /// <summary>
        /// Thread do gerenciamento de risco iniciada por ExecutarProcedimentoGerenciamentoRisco: transmite pela SolriRa os GR
        /// pendentes do grupo.empresa.filial que o controle da thread (ControleExecucaoThreadGR) indica.
        /// </summary>
        private void ExecutaGerenciamentoRisco()
        {
            int[] gef = GefuDaThread();
            if (gef == null)
            {
                return;
            }

            List<gerenciamentorisco> lstGR;
            using (Transacao t = new Transacao())
            using (gerenciamentoriscoRepositorio rep = new gerenciamentoriscoRepositorio(t.getContext()))
            {
                DateTime dtInclusaoFiltro = DateTime.Now.AddDays(-ParametroSistema.DiaAnteriorProcessarDocumento);
                lstGR = rep.Get(x => x.grupodocumentoorigem == gef[0] && x.empresadocumentoorigem == gef[1] && x.filialdocumentoorigem == gef[2]
                        && x.tipoemissao == 1 && x.situacao == 1 && x.qtdtentativatransmissaogr < 3 && x.dtinc >= dtInclusaoFiltro
                        && (!ParametroSistema.processarSomenteTipoInclusaoEspecifica || ParametroSistema.TipoInclusaoGR.Contains(x.tipoinclusao)))
                    .OrderBy(x => x.unidadedocumentoorigem).ThenBy(x => x.sequencia).ToList();
            }

            ThreadGerenciamentoRisco(gef[0], gef[1], gef[2], lstGR);
        }

        /// <summary>
        /// Thread do pré-gerenciamento de risco iniciada por ExecutarProcedimentoGerenciamentoRisco: transmite pela SolriRa os
        /// pré-GR pendentes (gerardocumentoautomatico_pregerenciamentorisco) do grupo.empresa.filial da thread.
        /// </summary>
        private void ExecutaGerarDocumentoAutomaticoPreGR()
        {
            int[] gef = GefuDaThread();
            if (gef == null)
            {
                return;
            }

            List<gerardocumentoautomatico_pregerenciamentorisco> lstPreGR;
            using (Transacao t = new Transacao())
            using (gerardocumentoautomatico_pregerenciamentoriscoRepositorio rep = new gerardocumentoautomatico_pregerenciamentoriscoRepositorio(t.getContext()))
            {
                DateTime dtInclusaoFiltro = DateTime.Now.AddDays(-ParametroSistema.DiaAnteriorProcessarDocumento);
                lstPreGR = rep.Get(x => x.grupo == gef[0] && x.empresa == gef[1] && x.filial == gef[2]
                        && x.situacao == 1 && x.dtinc >= dtInclusaoFiltro && x.qtdtentativatransmissaopregr < 3)
                    .OrderBy(x => x.unidade).ThenBy(x => x.id).ToList();
            }

            ThreadPreGerenciamentoRisco(gef[0], gef[1], gef[2], lstPreGR);
        }

        /// <summary>
        /// Grupo, empresa e filial do controle ("grupo.empresa.filial") da thread atual em ControleExecucaoThreadGR, que o
        /// master inclui logo depois de iniciá-la; null se a thread não entrar na lista em 5 segundos.
        /// </summary>
        private int[] GefuDaThread()
        {
            for (int i = 0; i < 50; i++)
            {
                ControleEmissao controle = ControleExecucaoThreadGR.ToArray().FirstOrDefault(x => x != null && x.thrd == Thread.CurrentThread);
                if (controle != null)
                {
                    return controle.controle.Split('.').Select(int.Parse).ToArray();
                }
                Thread.Sleep(100);
            }
            return null;
        }

        /// <summary>
        /// Thread da averbação de um grupo.empresa.filial: averba os documentos da lista, repetindo os que estão com erro
        /// cujo código a averbacaoseguro_listaerro manda reprocessar (servicoreprocessarerro 1).
        /// </summary>
        private void ProcedimentoAverbacao_Repetir(List<averbacaoseguro> pAverbacao)
        {
            List<string> lstReprocessar;
            using (Transacao t = new Transacao())
            using (averbacaoseguro_listaerroRepositorio rep = new averbacaoseguro_listaerroRepositorio(t.getContext()))
            {
                lstReprocessar = rep.Get(x => x.servicoreprocessarerro == 1).Select(x => x.codigoerroadministradora).ToList();
            }

            averbacaoseguro primeiro = pAverbacao.First();
            ThreadAverbacao(primeiro.grupo, primeiro.empresa, primeiro.filialdocumento ?? 0, lstReprocessar, pAverbacao);
        }

        /// <summary>
        /// Compõe as contas a pagar do contrato de frete (PEF) transmitido: uma por parcela do contrato que ainda não tem a sua,
        /// na filial e unidade do contrato, com o valor e o vencimento da parcela.
        /// </summary>
        private void Contaapagar_PEF_Compor(int pGrupo, int pEmpresa, long pSequencia, Transacao pTransacao, LogIncluir plog)
        {
            try
            {
                using (pagamentoeletronicofreteRepositorio repPEF = new pagamentoeletronicofreteRepositorio(pTransacao.getContext()))
                using (pagamentoeletronicofrete_parcelaRepositorio repParcela = new pagamentoeletronicofrete_parcelaRepositorio(pTransacao.getContext()))
                using (contaapagarRepositorio repConta = new contaapagarRepositorio(pTransacao.getContext()))
                {
                    pagamentoeletronicofrete pef = repPEF.Find(pGrupo, pEmpresa, pSequencia);
                    int nParcela = 0;
                    foreach (pagamentoeletronicofrete_parcela parcela in repParcela.Get(x => x.grupo == pGrupo && x.empresa == pEmpresa && x.sequencia == pSequencia)
                        .OrderBy(x => x.numerodocumentoorigem).ToList())
                    {
                        nParcela++;
                        if (repConta.Find(pGrupo, pEmpresa, pef.filial, pef.unidade ?? 0, parcela.numerodocumentoorigem) != null)
                        {
                            continue;
                        }

                        repConta.Adicionar(new contaapagar
                        {
                            grupo = pGrupo,
                            empresa = pEmpresa,
                            filial = pef.filial,
                            unidade = pef.unidade ?? 0,
                            sequencia = parcela.numerodocumentoorigem,
                            sequenciapef = pSequencia,
                            idparcelapef = nParcela,
                            tipodocumentoorigem = 133,
                            valor = parcela.valor,
                            dtvencimento = parcela.dtvencimento
                        });
                    }
                    repConta.SaveAll();
                }
            }
            catch (Exception ex)
            {
                plog.GravarLog(enuTipoLog.Error, this.ToString() + ".Contaapagar_PEF_Compor", null, null, 133, pGrupo, pEmpresa, null, null, null, null, pSequencia, null, null, null, null, ex,
                    EventoWindowsLog, EventoWindowsFonte, null);
            }
        }

        /// <summary>
        /// Encerra na administradora, pelo EDIWS, os contratos de frete (PEF) da lista: o encerrado fica com
        /// encerrarautomaticamente 2 e a data do encerramento; a recusa vai para o log e conta uma tentativa.
        /// </summary>
        private void ProcessarEncerrarPEF(int pGrupo, int pEmpresa, int pFilial, List<pagamentoeletronicofrete> pPEF, Transacao pTransacao, LogIncluir plog)
        {
            using (global::Services.WS.PEF.PEF pef = new global::Services.WS.PEF.PEF())
            using (pagamentoeletronicofreteRepositorio repPEF = new pagamentoeletronicofreteRepositorio(pTransacao.getContext()))
            {
                pef.Url = cUrlWebService + "DrateVio/EDIWS/PEF.asmx";
                pef.Timeout = 600000;

                foreach (pagamentoeletronicofrete item in pPEF)
                {
                    try
                    {
                        global::Services.WS.PEF.RetornoWSDrateVio retorno = pef.EncerrarContratoFrete(item.grupo, item.empresa, item.sequencia);
                        if (retorno.SituacaoEnvio == global::Services.WS.PEF.SituacaoEnvio.Item2)
                        {
                            plog.GravarLog(enuTipoLog.Warning, this.ToString() + ".ProcessarEncerrarPEF", retorno.MensagemCompleta, null, 133, item.grupo, item.empresa, null, null, null, null, item.sequencia);
                            RegistraQtdDeTentativas(true, pTransacao, plog, item);
                            continue;
                        }

                        pagamentoeletronicofrete encerrado = repPEF.Find(item.grupo, item.empresa, item.sequencia);
                        encerrado.encerrarautomaticamente = 2;
                        encerrado.dtencerramento = DateTime.Now;
                        repPEF.Atualizar(encerrado, "encerrarautomaticamente", "dtencerramento");
                        repPEF.SaveAll();
                        plog.GravarLog(enuTipoLog.Debug, this.ToString() + ".ProcessarEncerrarPEF", retorno.MensagemCompleta, null, 133, item.grupo, item.empresa, null, null, null, null, item.sequencia);
                    }
                    catch (Exception ex)
                    {
                        plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarEncerrarPEF", null, null, 133, item.grupo, item.empresa, null, null, null, null, item.sequencia, null, null, null, null, ex,
                            EventoWindowsLog, EventoWindowsFonte, null);
                        RegistraQtdDeTentativas(true, pTransacao, plog, item);
                    }
                }
            }
        }
    }
}
