/*
 * Sends pending file-export records by email and stores the outcome of each attempt. Records are
 * grouped by group, company, branch and unit. For each group the code loads the unit, the
 * company's stored image and the SSL protocols once, then passes every record to
 * ProcessarEnviarEmail. After each send it updates the export row, logs failures and handles child
 * records. An hourly email quota, kept in instance fields, is checked before any work and again
 * after every record.
 */
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.Funcoes;
using Repositorio.Entidades.Repositorios;
using Repositorio.Util;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Authentication;

namespace Repositorio.Services.TaltaRix
{
    public partial class TaltaRix
    {
        #region Edi

        #region Exportação Email

        /// <summary>
        /// Takes the caller's transaction, log writer and pending records. Nothing is returned: all
        /// results are written to the export rows and to the log.
        /// </summary>
        private void ProcessarExportacaoEmail(Transacao pTransacao, Repositorio.Services.Maintenance.LogIncluir plog, List<fnc_exportacaoarquivo_buscaregistro_tipoenvio> pLstRegistro)
        {
            try
            {
                // A quota of zero disables the hourly limit, so both quota checks are skipped.
                if (ParametroSistema.QuantidadeEmailHora != 0)
                {
                    // Resets the counter when a new hour begins. Example: the stored hour is 14
                    // and the clock reads 15:02, so the stored hour becomes 15 and the counter
                    // returns to 0.
                    if (horaLimiteEmails == 0 || horaLimiteEmails != DateTime.Now.Hour)
                    {
                        horaLimiteEmails = DateTime.Now.Hour;
                        qtdEmailsEnviadosHora = 0;
                    }
                    // Stops before any grouping or sending, leaving every record pending for a
                    // later run.
                    if (qtdEmailsEnviadosHora >= ParametroSistema.QuantidadeEmailHora)// ja atingiu o limite de email da hora
                    {
                        string msgLimite = string.Format("Processo Abortado! Limite de e-mail por hora {0}, enviados {1} hora validação {2}.", ParametroSistema.QuantidadeEmailHora, qtdEmailsEnviadosHora, horaLimiteEmails);
                        plog.GravarLog(Maintenance.Enums.enuTipoLog.Info, this.ToString() + ".ProcessarExportacaoEmail.LimiteHoraEmail", msgLimite);
                        return;
                    }
                }
                // Grouping on the four keys means records sharing a unit cause one unit lookup,
                // one image load and one SSL lookup. Example: five records for one unit lead to
                // one of each.
                var documento = from x in pLstRegistro
                                group x by new { x.grupo, x.empresa, x.filial, x.unidade } into y
                                select new { Grupo = y.Key.grupo, Empresa = y.Key.empresa, Filial = y.Key.filial, Unidade = y.Key.unidade, listDoc = y };
                foreach (var GEFU in documento)
                {
                    try
                    {
                        #region buscar parâmetro email do cliente

                        unidade unidadeCli = null;
                        // The repository uses the transaction's context, so reads and later saves
                        // share it.
                        using (unidadeRepositorio uRep = new unidadeRepositorio(pTransacao.getContext()))
                        { unidadeCli = uRep.Find(GEFU.Grupo, GEFU.Empresa, GEFU.Filial, GEFU.Unidade); }

                        Stream imgByteStream = null;

                        using (blob_empresaRepositorio rep = new blob_empresaRepositorio(pTransacao.getContext()))
                        {
                            // The image row is matched on grupo and codigo only, so every unit of
                            // a company uses the same image.
                            var empresa = rep.Get(x => x.grupo == GEFU.Grupo && x.codigo == GEFU.Empresa).FirstOrDefault();
                            // With no image row or no file bytes, the stream stays null and every
                            // send in the group receives null.
                            if (empresa != null && empresa.arquivo != null)
                                imgByteStream = Arquivo.generateStreamFromByte(empresa.arquivo);
                        }

                        // If this or any step above throws, the group's catch logs the error and
                        // the loop moves to the next group.
                        SslProtocols ssl = GetSslProtocols(pTransacao, plog, unidadeCli.grupo, unidadeCli.empresa, unidadeCli.filial, unidadeCli.codigo);

                        #endregion

                        // RESPONSAVEL PARA ENVIO DA TENTATIVA
                        foreach (var item in GEFU.listDoc)
                        {
                            retProcessarRegistro retProc = ProcessarEnviarEmail(pTransacao, plog, item, unidadeCli, ssl, imgByteStream);

                            #region atualiza exportação de arquivo

                            using (var expArq = new exportacaoarquivoRepositorio(pTransacao.getContext()))
                            {
                                // Reloads the export row by id so the status is written to the
                                // current database row, not to the function result.
                                var exportacao = expArq.Find(item.id);
                                if (exportacao != null)
                                {
                                    if (retProc.erro)
                                    {
                                        // On error the message id and send date are cleared, so
                                        // the row shows no delivery.
                                        exportacao.situacao = (int)Maintenance.Exportacao.ExportacaoArquivoSituacao.Errado;
                                        exportacao.emailidmensagem = null;
                                        exportacao.dtenvio = null;
                                    }
                                    else
                                    {
                                        exportacao.situacao = (int)Maintenance.Exportacao.ExportacaoArquivoSituacao.Enviado;
                                        exportacao.emailidmensagem = retProc.idmensagem;
                                        exportacao.dtenvio = DateTime.Now;
                                    }
                                    // The attempt count grows by one on success and on error
                                    // alike.
                                    exportacao.numerotentativaenvio = exportacao.numerotentativaenvio + 1;
                                    expArq.Atualizar(exportacao, "situacao", "emailidmensagem", "dtenvio", "numerotentativaenvio");
                                    // Saving after every record keeps the results of records
                                    // already processed when a later record in the group throws.
                                    expArq.SaveAll();
                                }
                                else
                                {
                                    // A missing row is only logged, and the loop goes on with the
                                    // error-log and child-record steps for that id.
                                    string msgExportacaoNaoEncontrada = string.Format("Processo Abortado! Registro exportação arquivo de código {0} não encontrado.", item.id);
                                    plog.GravarLog(Maintenance.Enums.enuTipoLog.Erro, this.ToString() + ".ProcessarExportacaoEmail.Registro", msgExportacaoNaoEncontrada);
                                }
                            }

                            if (retProc.erro) // caso der erro vai ser gravado uma coisa para não tentar novamente sem saber o problema.
                            {
                                ExportacaoArquivoIncluirLog(pTransacao, plog, item.id, retProc.mensagem);
                            }

                            if (item.registropai == 1) // para englobar registros filhos / ex: item e serial item que estão em um mesma registro pai
                            {
                                ProcessarExportacaoRegistrosFilhos(item.id, pTransacao, plog);
                            }

                            #endregion
                            #region Limite de email envio por hora.

                            // Checked after every record, so the run can stop partway through a
                            // group once the counter reaches the quota. The return ends the whole
                            // method, and the remaining groups wait for a later run.
                            if (ParametroSistema.QuantidadeEmailHora != 0 &&
                                qtdEmailsEnviadosHora >= ParametroSistema.QuantidadeEmailHora)// ja atingiu o limite de email da hora
                            {
                                string msgLimite = string.Format("Processo Abortado! Limite de e-mail por hora {0}, enviados {1} hora validação {2}.", ParametroSistema.QuantidadeEmailHora, qtdEmailsEnviadosHora, horaLimiteEmails);
                                plog.GravarLog(Maintenance.Enums.enuTipoLog.Info, this.ToString() + ".ProcessarExportacaoEmail.LimiteHoraEmail", msgLimite);
                                return;
                            }

                            #endregion
                        }
                    }
                    catch (Exception ex2)
                    {
                        // A failure is logged and skipped per group. Rows already saved in this
                        // group keep their new state.
                        plog.GravarLog(Maintenance.Enums.enuTipoLog.Erro, this.ToString() + ".ProcessarExportacaoEmail.Registro", null, null, null, null, null, null, null, null, null, null, null, null, null, null, ex2, pArquivoExecao: EventoWindowsLog, pArquivoFonte: EventoWindowsFonte);
                        continue;
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches anything thrown outside the group loop, such as during the quota check
                // or grouping, so the caller never sees an exception.
                plog.GravarLog(Maintenance.Enums.enuTipoLog.Erro, this.ToString() + ".ProcessarExportacaoEmail", null, null, null, null, null, null, null, null, null, null, null, null, null, null, ex, pArquivoExecao: EventoWindowsLog, pArquivoFonte: EventoWindowsFonte);
            }
        }

        #endregion Exportação Email

        #endregion Edi
    }
}
