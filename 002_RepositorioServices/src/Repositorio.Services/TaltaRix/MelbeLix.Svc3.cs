/*
 * Turns a finished pre-export request into a final export record, and cleans up the worker-thread
 * list that processes such requests. AtualizarSituacaoPreExportacaoArquivoGerarExportacaoArquivo
 * reads the request's components and stops if any is still in a blocking state. Otherwise, inside
 * one transaction, it creates an exportacaoarquivo with the request's delivery settings and copies
 * the accepted components' files into it, either one by one, merged into a single PDF, or packed
 * into one zip. It then marks the request with the new export id and final state.
 * RemoveThreadListaProcessarPreExportacaoArquivo prunes the shared
 * ControleExecucaoThreadProcessarPreExportacaoArquivo list, and waits for live threads when
 * bNonStop is false.
 */
using Repositorio.DAL;
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Repositorios;
using Repositorio.DAL.Repositorios.Base;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
using Repositorio.Services.Maintenance.Queue;
using Repositorio.Util;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Linq.Expressions;

namespace Repositorio.Services.TaltaRix
{
    public partial class TaltaRix
    {
        /// <summary>
        /// Every exception is caught and logged here and none reaches the caller, so a failed run
        /// leaves the request row as it was and it can be picked up again. If the components are
        /// all accepted, the final state is 2 with a new export id; if any is in state 3, it is 3
        /// with a null export id.
        /// </summary>
        private void AtualizarSituacaoPreExportacaoArquivoGerarExportacaoArquivo(Transacao pTransacao, LogIncluir plog, preexportacaoarquivo pPreExportArq)
        {
            try
            {
                // Stays null only until the query below fills it; an empty list is a valid result.
                List<preexportacaoarquivo_composicao> lPreExportArqComp = null;

                // This read runs before pTransacao.Begin, so the blocking check below happens
                // outside the transaction.
                using (preexportacaoarquivo_composicaoRepositorio prepo = new preexportacaoarquivo_composicaoRepositorio(pTransacao.getContext()))
                {
                    lPreExportArqComp = prepo.Get(x => x.idpreexportacaoarquivo == pPreExportArq.id).ToList();
                }

                // Components in state 1 or 5 block the whole request: a debug entry is logged and
                // the method returns without opening a transaction or changing anything.
                if (lPreExportArqComp.Where(x => (new List<int>() { 1, 5 }).Contains(x.situacao)).FirstOrDefault() != null)
                {
                    string sMsg = $"Processo Abortado! ID {pPreExportArq.id} existem registro pendentes.";
                    plog.GravarLog(enuTipoLog.Debug, ToString() + $".AtualizarSituacaoPreExportacaoArquivoGerarExportacaoArquivo", sMsg, null, pTipoEvento: "ADICIONADO");
                    return;
                }

                // Everything from here to Commit is one unit of work, so the export record, its
                // file rows, the deleted staged files and the request update are saved together or
                // rolled back together.
                pTransacao.Begin();
                try
                {
                    // Defaults to 2 when no component is in state 3; this includes an empty
                    // component list, which still produces an export record with no files.
                    int nSituacao = 2;
                    if (lPreExportArqComp.Where(x => x.situacao == 3).FirstOrDefault() != null)
                    {
                        // Se houver algum rejeitado
                        nSituacao = 3;
                    }

                    // Stays null on the rejected path, and that null is what ends up in the
                    // request's idexportacaoarquivo.
                    long? lIdEmitenteArquivo = null;
                    if (nSituacao == 2)
                    {
                        using (exportacaoarquivoRepositorio exparq = new exportacaoarquivoRepositorio(pTransacao.getContext()))
                        {
                            exportacaoarquivo oExpArq = new exportacaoarquivo();
                            // The id comes from a named database sequence rather than from the
                            // insert, because every file row created below needs it as a foreign
                            // key before anything is committed.
                            lIdEmitenteArquivo = (long)exparq.Sequence("exportacaoarquivo", "arquivo");
                            oExpArq.id = lIdEmitenteArquivo.Value;
                            oExpArq.grupo = pPreExportArq.grupo;
                            oExpArq.empresa = pPreExportArq.empresa;
                            oExpArq.filial = pPreExportArq.filial;
                            oExpArq.unidade = pPreExportArq.unidade;
                            oExpArq.tipodocumento = pPreExportArq.tipodocumento;
                            oExpArq.diferenciadornumero = pPreExportArq.diferenciadornumero;
                            oExpArq.serie = pPreExportArq.serie;
                            // A null sequence number stays null; any other value goes through
                            // Convert.ToInt64, and a failed conversion throws into the catch that
                            // rolls back.
                            oExpArq.numerosequencia = pPreExportArq.numerosequencia == null ? (long?)null : Convert.ToInt64(pPreExportArq.numerosequencia);
                            oExpArq.cnpjcpfcodigo = pPreExportArq.cnpjcpfcodigo;
                            oExpArq.dtemissao = pPreExportArq.dtemissao;
                            oExpArq.usuarioinclusao = pPreExportArq.usuarioinclusao;
                            // The email subject, when it is neither null nor empty, becomes the
                            // description; otherwise the request's own description is used.
                            oExpArq.descricao = string.IsNullOrEmpty(pPreExportArq.emailassunto) ? pPreExportArq.descricao : pPreExportArq.emailassunto;
                            oExpArq.bloqueado = (int)enuZeroUm.Nao;
                            oExpArq.envioarquivook = (int)enuZeroUm.Nao;
                            oExpArq.dtinc = DateTime.Now;
                            oExpArq.wstipoclient = 2; // Tratamento padrão antigo

                            // Only the fields of the chosen delivery type are copied. Email,
                            // Diretorio, FTP and FTPS are handled, and any other tipoenvio throws,
                            // which rolls back the transaction and leaves the request unchanged.
                            if (pPreExportArq.tipoenvio == (int)enuTipoProcessamentoIntegracao.Email)
                            {
                                oExpArq.tipoenvio = (int)enuTipoProcessamentoIntegracao.Email;
                                // Recipient and reply addresses are trimmed, and null-conditional
                                // access keeps a null address null instead of throwing.
                                oExpArq.emaildestinatario = pPreExportArq.emaildestinatario?.Trim();
                                oExpArq.emailretorno = pPreExportArq.emailretorno?.Trim();
                                oExpArq.emailassunto = pPreExportArq.emailassunto;
                                oExpArq.emailconteudo = pPreExportArq.emailconteudo;
                                oExpArq.emailtipo = (int)enuTipoEmail.Html;
                                oExpArq.emailcopiaoculta = pPreExportArq.emailcopiaoculta;
                                oExpArq.emailcopia = pPreExportArq.emailcopia;
                                oExpArq.emailenviaurlanexo = pPreExportArq.enviarurl;
                            }
                            else if (pPreExportArq.tipoenvio == (int)enuTipoProcessamentoIntegracao.Diretorio)
                            {
                                oExpArq.tipoenvio = (int)enuTipoProcessamentoIntegracao.Diretorio;
                                oExpArq.diretorioexportacao = pPreExportArq.diretorioexportacao;
                            }
                            else if (pPreExportArq.tipoenvio == (int)enuTipoProcessamentoIntegracao.FTP)
                            {
                                oExpArq.tipoenvio = (int)enuTipoProcessamentoIntegracao.FTP;
                                oExpArq.ftpservidor = pPreExportArq.ftpservidor;
                                oExpArq.ftpcaminhopasta = pPreExportArq.ftpcaminhopasta;
                                oExpArq.ftpporta = pPreExportArq.ftpporta;
                                // Convert.ToInt32 is applied to the connection type, so a value
                                // that can't be converted throws and rolls back the whole run.
                                oExpArq.ftptipoconexao = Convert.ToInt32(pPreExportArq.ftptipoconexao);
                                oExpArq.ftpusuario = pPreExportArq.ftpusuario;
                                oExpArq.ftpsenha = pPreExportArq.ftpsenha;
                            }
                            else if (pPreExportArq.tipoenvio == (int)enuTipoProcessamentoIntegracao.FTPS)
                            {
                                // FTPS copies exactly the same server, folder, port, connection
                                // type and credential fields as FTP; only the stored tipoenvio
                                // differs.
                                oExpArq.tipoenvio = (int)enuTipoProcessamentoIntegracao.FTPS;
                                oExpArq.ftpservidor = pPreExportArq.ftpservidor;
                                oExpArq.ftpcaminhopasta = pPreExportArq.ftpcaminhopasta;
                                oExpArq.ftpporta = pPreExportArq.ftpporta;
                                oExpArq.ftptipoconexao = Convert.ToInt32(pPreExportArq.ftptipoconexao);
                                oExpArq.ftpusuario = pPreExportArq.ftpusuario;
                                oExpArq.ftpsenha = pPreExportArq.ftpsenha;
                            }
                            else
                            {
                                // Tipo de integração ainda não implementado
                                throw new Exception($"Processo Abortado! Tipo de destino {pPreExportArq.tipoenvio} não homologado.");
                            }

                            // SaveAll writes the export row within the open transaction, so later
                            // file rows that point to this id can be saved in the same
                            // transaction.
                            exparq.Adicionar(oExpArq);
                            exparq.SaveAll();
                        }

                        // Collects PDF contents to be merged into one document after the loop;
                        // filled only when agruparpdf is set.
                        List<envPDF> LstArquivoDocPDF = new List<envPDF>();
                        // Collects named contents for a single zip built after the loop. Entry
                        // names are nomearquivo plus "." plus extensao, or nomearquivo alone when
                        // the extension is empty.
                        List<ArquivoParaCompactar> LstArquivoCompactar = new List<ArquivoParaCompactar>();

                        using (preexportacaoarquivo_composicao_arquivoRepositorio precarq = new preexportacaoarquivo_composicao_arquivoRepositorio(pTransacao.getContext()))
                        {
                            // Only components in the Aceito state contribute files. Components in
                            // other non-blocking states are skipped but do not change the final
                            // state unless they are in state 3.
                            foreach (var preExpArqComp in lPreExportArqComp.Where(x => x.situacao == (int)enuPreExportArqCompSituacao.Aceito))
                            {
                                // With storage type 1, the component points to up to three
                                // arquivobinario rows (PDF, text, XML) by id. With any other type,
                                // its files live in the preexportacaoarquivo_composicao_arquivo
                                // rows, which are read and then deleted.
                                if (preExpArqComp.tipoarmazenamento == 1)
                                {
                                    using (arquivobinarioRepositorio arqbinrepo = new arquivobinarioRepositorio(pTransacao.getContext()))
                                    {
                                        // Each of the three ids is optional and handled on its
                                        // own, so one component can add up to three files.
                                        if (preExpArqComp.idarquivobinariopdf != null)
                                        {
                                            // A referenced binary that can't be found aborts the
                                            // whole run by throwing, which rolls back the export
                                            // record created above.
                                            arquivobinario oArq = arqbinrepo.Find(preExpArqComp.idarquivobinariopdf);
                                            if (oArq == null)
                                            {
                                                throw new Exception($"Processo Abortado! Não foi encontrado o IdArquivoBinarioPDF {preExpArqComp.idarquivobinariopdf}.");
                                            }

                                            // For the PDF slot the order of choice is: merge
                                            // (agruparpdf), then zip (compactar), then a separate
                                            // file row. If both flags are set, the PDF goes to the
                                            // merge and reaches the zip only as part of the merged
                                            // document.
                                            if (pPreExportArq.agruparpdf == (int)enuZeroUm.Sim)
                                            {
                                                // Adiciona a lista que será usada para agrupa
                                                LstArquivoDocPDF.Add(new envPDF(preExpArqComp.id, oArq.conteudoarquivo));
                                            }
                                            else if (pPreExportArq.compactar == (int)enuZeroUm.Sim)
                                            {
                                                // Example: nomearquivo "NF123" with extensao "pdf"
                                                // gives the zip entry "NF123.pdf"; with an empty
                                                // extension the entry is just "NF123".
                                                string sNomenclatuta = string.IsNullOrEmpty(oArq.extensao) ? oArq.nomearquivo : $"{oArq.nomearquivo}.{oArq.extensao}";
                                                LstArquivoCompactar.Add(new ArquivoParaCompactar(sNomenclatuta, oArq.conteudoarquivo));
                                            }
                                            else
                                            {
                                                // Without merging or zipping, the binary's content
                                                // is copied into a new file row of the export, saved
                                                // with storage type 2.
                                                using (exportacaoarquivo_arquivobinarioRepositorio expaqbin = new exportacaoarquivo_arquivobinarioRepositorio(pTransacao.getContext()))
                                                {
                                                    exportacaoarquivo_arquivobinario oEPArqBinario = new exportacaoarquivo_arquivobinario();
                                                    oEPArqBinario.idexportacaoarquivo = lIdEmitenteArquivo.Value;
                                                    oEPArqBinario.nomearquivo = oArq.nomearquivo;
                                                    oEPArqBinario.conteudoarquivo = oArq.conteudoarquivo;
                                                    oEPArqBinario.situacao = (int)enuArquivoBinarioSituacao.Ativo;
                                                    oEPArqBinario.tipoarmazenamento = 2;
                                                    oEPArqBinario.tipoarquivo = (int)enuArquivoBinarioTipoArquivo.PdfDocumento;
                                                    oEPArqBinario.extensao = oArq.extensao;
                                                    oEPArqBinario.tamanho = oArq.tamanho;
                                                    oEPArqBinario.dtinc = DateTime.Now;

                                                    expaqbin.Incluir(oEPArqBinario);
                                                    expaqbin.SaveAll();
                                                }
                                            }
                                        }

                                        // The text slot ignores agruparpdf: it is either zipped or
                                        // copied as its own file row.
                                        if (preExpArqComp.idarquivobinariotext != null)
                                        {
                                            arquivobinario oArq = arqbinrepo.Find(preExpArqComp.idarquivobinariotext);
                                            if (oArq == null)
                                            {
                                                throw new Exception($"Processo Abortado! Não foi encontrado o IdArquivoBinarioPDF {preExpArqComp.idarquivobinariotext}.");
                                            }

                                            // Same zip-or-copy choice as for the PDF slot, without
                                            // the merge option.
                                            if (pPreExportArq.compactar == (int)enuZeroUm.Sim)
                                            {
                                                string sNomenclatuta = string.IsNullOrEmpty(oArq.extensao) ? oArq.nomearquivo : $"{oArq.nomearquivo}.{oArq.extensao}";
                                                LstArquivoCompactar.Add(new ArquivoParaCompactar(sNomenclatuta, oArq.conteudoarquivo));
                                            }
                                            else
                                            {
                                                using (exportacaoarquivo_arquivobinarioRepositorio expaqbin = new exportacaoarquivo_arquivobinarioRepositorio(pTransacao.getContext()))
                                                {
                                                    exportacaoarquivo_arquivobinario oEPArqBinario = new exportacaoarquivo_arquivobinario();
                                                    oEPArqBinario.idexportacaoarquivo = lIdEmitenteArquivo.Value;
                                                    oEPArqBinario.nomearquivo = oArq.nomearquivo;
                                                    oEPArqBinario.conteudoarquivo = oArq.conteudoarquivo;
                                                    oEPArqBinario.situacao = (int)enuArquivoBinarioSituacao.Ativo;
                                                    oEPArqBinario.tipoarmazenamento = 2;
                                                    oEPArqBinario.tipoarquivo = (int)enuArquivoBinarioTipoArquivo.PdfDocumento;
                                                    oEPArqBinario.extensao = oArq.extensao;
                                                    oEPArqBinario.tamanho = oArq.tamanho;
                                                    oEPArqBinario.dtinc = DateTime.Now;

                                                    expaqbin.Incluir(oEPArqBinario);
                                                    expaqbin.SaveAll();
                                                }
                                            }
                                        }

                                        // The XML slot follows the same zip-or-copy rule as the
                                        // text slot.
                                        if (preExpArqComp.idarquivobinarioxml != null)
                                        {
                                            arquivobinario oArq = arqbinrepo.Find(preExpArqComp.idarquivobinarioxml);
                                            if (oArq == null)
                                            {
                                                throw new Exception($"Processo Abortado! Não foi encontrado o IdArquivoBinarioPDF {preExpArqComp.idarquivobinarioxml}.");
                                            }

                                            if (pPreExportArq.compactar == (int)enuZeroUm.Sim)
                                            {
                                                string sNomenclatuta = string.IsNullOrEmpty(oArq.extensao) ? oArq.nomearquivo : $"{oArq.nomearquivo}.{oArq.extensao}";
                                                LstArquivoCompactar.Add(new ArquivoParaCompactar(sNomenclatuta, oArq.conteudoarquivo));
                                            }
                                            else
                                            {
                                                using (exportacaoarquivo_arquivobinarioRepositorio expaqbin = new exportacaoarquivo_arquivobinarioRepositorio(pTransacao.getContext()))
                                                {
                                                    exportacaoarquivo_arquivobinario oEPArqBinario = new exportacaoarquivo_arquivobinario();
                                                    oEPArqBinario.idexportacaoarquivo = lIdEmitenteArquivo.Value;
                                                    oEPArqBinario.nomearquivo = oArq.nomearquivo;
                                                    oEPArqBinario.conteudoarquivo = oArq.conteudoarquivo;
                                                    oEPArqBinario.situacao = (int)enuArquivoBinarioSituacao.Ativo;
                                                    oEPArqBinario.tipoarmazenamento = 2;
                                                    oEPArqBinario.tipoarquivo = (int)enuArquivoBinarioTipoArquivo.PdfDocumento;
                                                    oEPArqBinario.extensao = oArq.extensao;
                                                    oEPArqBinario.tamanho = oArq.tamanho;
                                                    oEPArqBinario.dtinc = DateTime.Now;

                                                    expaqbin.Incluir(oEPArqBinario);
                                                    expaqbin.SaveAll();
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Trata os arquivos aceitos
                                    foreach (var oPreExpArqCompArq in precarq.Get(x => x.idpreexportacaoarquivocomp == preExpArqComp.id).ToList())
                                    {
                                        // In staged files, only those whose extension is "PDF" in
                                        // any letter case go to the merge; other files with
                                        // agruparpdf set fall through to zip or separate copy.
                                        if (pPreExportArq.agruparpdf == (int)enuZeroUm.Sim && oPreExpArqCompArq.extensao?.ToUpper() == "PDF")
                                        {
                                            // Adiciona a lista que será usada para agrupa
                                            LstArquivoDocPDF.Add(new envPDF(preExpArqComp.id, oPreExpArqCompArq.conteudoarquivo));
                                        }
                                        else if (pPreExportArq.compactar == (int)enuZeroUm.Sim)
                                        {
                                            // Entry name is built the same way as for binary
                                            // files: name plus "." plus extension, or just the
                                            // name when there is no extension.
                                            string sNomenclatuta = string.IsNullOrEmpty(oPreExpArqCompArq.extensao) ? oPreExpArqCompArq.nomearquivo : $"{oPreExpArqCompArq.nomearquivo}.{oPreExpArqCompArq.extensao}";
                                            LstArquivoCompactar.Add(new ArquivoParaCompactar(sNomenclatuta, oPreExpArqCompArq.conteudoarquivo));
                                        }
                                        else
                                        {
                                            // Without merge or zip, each staged file becomes its
                                            // own export file row that points to the new export
                                            // id.
                                            using (exportacaoarquivo_arquivobinarioRepositorio expaqbin = new exportacaoarquivo_arquivobinarioRepositorio(pTransacao.getContext()))
                                            {
                                                exportacaoarquivo_arquivobinario oArq = new exportacaoarquivo_arquivobinario();
                                                oArq.idexportacaoarquivo = lIdEmitenteArquivo.Value;
                                                oArq.nomearquivo = oPreExpArqCompArq.nomearquivo;
                                                oArq.conteudoarquivo = oPreExpArqCompArq.conteudoarquivo;
                                                oArq.situacao = (int)enuArquivoBinarioSituacao.Ativo;
                                                oArq.tipoarmazenamento = 2;
                                                oArq.tipoarquivo = (int)enuArquivoBinarioTipoArquivo.PdfDocumento;
                                                oArq.extensao = oPreExpArqCompArq.extensao;
                                                oArq.tamanho = oPreExpArqCompArq.tamanho;
                                                oArq.dtinc = DateTime.Now;

                                                expaqbin.Incluir(oArq);
                                                expaqbin.SaveAll();
                                            }
                                        }

                                        // Removes every staged file row of this component after
                                        // each file is handled. The loop walks a list already
                                        // built by ToList, so deleting rows inside it doesn't
                                        // change which files are visited.
                                        precarq.Excluir(x => x.idpreexportacaoarquivocomp == preExpArqComp.id);
                                        precarq.SaveAll();
                                    }
                                }
                            }
                        }

                        // This block must run before the zip block, because with compactar set the
                        // merged PDF is added to LstArquivoCompactar and has to be in the list
                        // when the zip is built.
                        if (pPreExportArq.agruparpdf == (int)enuZeroUm.Sim && LstArquivoDocPDF.Count() > 0)
                        {
                            // Trata o PDF
                            string sDir = AppDomain.CurrentDomain.BaseDirectory;
                            // The merge works through a real file, so a folder ARQUIVOSZIPADO
                            // under the application base directory is created to hold it.
                            Arquivo.CreateFolder(Path.Combine(sDir, $@"ARQUIVOSZIPADO"));
                            // Example: identificadordownload "abc" gives
                            // <base>/ARQUIVOSZIPADO/abc.pdf. Two requests with the same identifier
                            // would use the same path.
                            string sDestPdf = Path.Combine(sDir, $@"ARQUIVOSZIPADO", pPreExportArq.identificadordownload + ".pdf");
                            PDF pdf = new PDF();
                            // Merge writes the combined document to sDestPdf. Its bytes are read
                            // back below, because the export rows and the zip need the content in
                            // memory.
                            pdf.Merge(sDestPdf, LstArquivoDocPDF);

                            byte[] bPdf = File.ReadAllBytes(sDestPdf);

                            // With compactar set, the merged document enters the zip as
                            // "Documentos.pdf"; otherwise it is stored as its own file row.
                            if (pPreExportArq.compactar == (int)enuZeroUm.Sim)
                            {
                                LstArquivoCompactar.Add(new ArquivoParaCompactar($"Documentos.pdf", bPdf));
                            }
                            else
                            {
                                using (exportacaoarquivo_arquivobinarioRepositorio expaqbin = new exportacaoarquivo_arquivobinarioRepositorio(pTransacao.getContext()))
                                {
                                    exportacaoarquivo_arquivobinario oArq = new exportacaoarquivo_arquivobinario();
                                    oArq.idexportacaoarquivo = lIdEmitenteArquivo.Value;
                                    // The name is stored without an extension; "pdf" goes into the
                                    // separate extensao field, so the full name is Documentos.pdf.
                                    oArq.nomearquivo = $"Documentos";
                                    oArq.conteudoarquivo = bPdf;
                                    oArq.situacao = (int)enuArquivoBinarioSituacao.Ativo;
                                    oArq.tipoarmazenamento = 2;
                                    oArq.tipoarquivo = (int)enuArquivoBinarioTipoArquivo.PdfDocumento;
                                    oArq.extensao = "pdf";
                                    oArq.tamanho = bPdf.Length;
                                    oArq.dtinc = DateTime.Now;

                                    expaqbin.Incluir(oArq);
                                    expaqbin.SaveAll();
                                }
                            }


                            // The temporary merged file is deleted only after its bytes have been
                            // saved to the database or added to the zip list.
                            Arquivo.excluirArquivo(sDestPdf);
                        }

                        // Runs only when zipping is on and at least one entry was collected.
                        // Example names: tipodocumento Fatura with numerosequencia 123 gives
                        // "FATURA_123"; tipodocumento 4 gives "DOC4_123"; a null numerosequencia
                        // leaves the name ending in "_".
                        if (pPreExportArq.compactar == (int)enuZeroUm.Sim && LstArquivoCompactar.Count() > 0)
                        {
                            // Trata o arquivo Compactado
                            string sNomeArqZip = $"{(pPreExportArq.tipodocumento == (int)enuTipoDocumento.Fatura ? "FATURA" : $"DOC{pPreExportArq.tipodocumento.ToString()}")}_{pPreExportArq.numerosequencia}";
                            // The whole archive is built in memory from the collected name and
                            // content pairs and stored as one file row.
                            byte[] bArqZip = ArquivoCompactado.CompressZip(LstArquivoCompactar);

                            using (exportacaoarquivo_arquivobinarioRepositorio expaqbin = new exportacaoarquivo_arquivobinarioRepositorio(pTransacao.getContext()))
                            {
                                exportacaoarquivo_arquivobinario oArq = new exportacaoarquivo_arquivobinario();
                                oArq.idexportacaoarquivo = lIdEmitenteArquivo.Value;
                                oArq.nomearquivo = sNomeArqZip;
                                oArq.conteudoarquivo = bArqZip;
                                oArq.situacao = (int)enuArquivoBinarioSituacao.Ativo;
                                oArq.tipoarmazenamento = 2;
                                oArq.tipoarquivo = (int)enuArquivoBinarioTipoArquivo.PdfDocumento;
                                oArq.extensao = "zip";
                                oArq.tamanho = bArqZip.Length;
                                oArq.dtinc = DateTime.Now;

                                expaqbin.Incluir(oArq);
                                expaqbin.SaveAll();
                            }
                        }
                    }

                    // Runs on both paths: on the rejected path no export or file rows were
                    // created, and only the request is updated.
                    using (preexportacaoarquivoRepositorio prearqrepo = new preexportacaoarquivoRepositorio(pTransacao.getContext()))
                    {
                        // The request is loaded again through this repository's context instead of
                        // using the passed-in object, so the update is tracked by the context that
                        // saves it.
                        preexportacaoarquivo oPreExpArq = prearqrepo.Find(pPreExportArq.id);
                        oPreExpArq.idexportacaoarquivo = lIdEmitenteArquivo;
                        oPreExpArq.situacao = nSituacao;
                        oPreExpArq.dtalt = DateTime.Now;

                        // Only the three listed columns are written, so the request's other fields
                        // are not touched by this update.
                        prearqrepo.Atualizar(oPreExpArq, new string[] { "idexportacaoarquivo", "situacao", "dtalt" });
                        prearqrepo.SaveAll();
                    }

                    // Commit is reached only if every step above succeeded; any exception skips it
                    // and lands in the rollback below.
                    pTransacao.Commit();

                }
                catch (Exception ex)
                {
                    // Rolling back discards the sequence-based export row, the file rows and the
                    // deletion of staged files, so the request keeps its components and can be
                    // processed again.
                    pTransacao.Rollback();
                    plog.GravarLog(enuTipoLog.Error, ToString() + $".AtualizarSituacaoPreExportacaoArquivoGerarExportacaoArquivo", null, null, pException: ex, pEventLog: EventoWindowsLog, pSource: EventoWindowsFonte);
                }
            }
            catch (Exception ex)
            {
                // Catches failures outside the transaction, such as in the component read, the
                // blocking check or Begin; nothing was written, so no rollback is needed.
                plog.GravarLog(enuTipoLog.Error, ToString() + $".AtualizarSituacaoPreExportacaoArquivoGerarExportacaoArquivo", null, null, pException: ex, pEventLog: EventoWindowsLog, pSource: EventoWindowsFonte);
            }
        }

        /// <summary>
        /// Prunes the shared list of processing threads. When bNonStop is false, this call blocks
        /// until every live thread in the list has finished.
        /// </summary>
        private void RemoveThreadListaProcessarPreExportacaoArquivo(LogIncluir plog)
        {
            try
            {
                // Iterates a ToList copy, so entries can be removed from the shared list during
                // the loop without invalidating the enumeration.
                foreach (ControleEmissao control in ControleExecucaoThreadProcessarPreExportacaoArquivo.ToList())
                {
                    // Threads that have already ended are removed right away; a debug entry is
                    // written only when a logger was passed.
                    if (!control.thrd.IsAlive)
                    {
                        if (plog != null)
                        {
                            plog.GravarLog(enuTipoLog.Debug, "RemoveThreadListaProcessarPreExportacaoArquivo", control.processo, control.controle, pTipoEvento: "REMOVIDO");
                        }

                        ControleExecucaoThreadProcessarPreExportacaoArquivo.Remove(control);
                    }
                    else
                    {
                        // With bNonStop true, live threads are left in the list for a later call;
                        // otherwise each one is waited for in turn and then removed.
                        if (!bNonStop)
                        {
                            // Join has no timeout, so one thread that never ends stops this loop
                            // indefinitely.
                            control.thrd.Join();
                            ControleExecucaoThreadProcessarPreExportacaoArquivo.Remove(control);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A null plog is accepted throughout, and in that case exceptions here are
                // swallowed without a record.
                if (plog != null)
                {
                    plog.GravarLog(enuTipoLog.Error, "RemoveThreadListaProcessarPreExportacaoArquivo", null, null, pException: ex, pEventLog: EventoWindowsLog, pSource: EventoWindowsFonte);
                }
            }
        }


    }
}
