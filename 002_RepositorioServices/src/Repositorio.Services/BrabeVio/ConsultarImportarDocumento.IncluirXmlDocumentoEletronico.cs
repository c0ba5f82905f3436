/*
 * Imports electronic fiscal documents (CT-e, NF-e, MDF-e and their events) into the
 * xmldocumentoeletronico table. ImportarArquivo_MDFe decodes a base64 zip from a download response
 * into a per-call temporary folder, extracts it, and passes each XML to
 * IncluirXmlDocumentoEletronico; it always removes the folder afterwards.
 * IncluirXmlDocumentoEletronico finds the document kind from its main tag. For a cancellation
 * event it marks the matching stored rows as cancelled; for a plain document it inserts a new row
 * unless the access key is already stored. Failures are written through LogIncluir and not thrown,
 * with null as the failure result. ThreadImportarDocumentoEletronicoEmitido gives
 * ProcessarImportarDocumentoEletronicoEmitido its own transaction and log.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Funcoes;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
using Repositorio.Util;

namespace Repositorio.Services.BrabeVio
{
    public partial class ConsultarImportarDocumento
    {

        private void ImportarArquivo_MDFe(Entidades.Repositorios.integracaoxmlemitidoterceiro_xml pIntegxmlemitxml, Repositorio.Services.WS.Unidocs.ConsultaDownloadMDFe.respostaDownload arquivo, Transacao pTransacao, LogIncluir plog)
        {
            // The pt-BR culture is only the format provider for the timestamp in the temporary
            // folder name.
            var dataAtual = new System.Globalization.CultureInfo("pt-BR");

            // Only these two compression statuses carry downloadable content; any other status
            // skips to the warning branch and nothing is written to disk.
            if (arquivo.statusArquivoCompactado == 3 || arquivo.statusArquivoCompactado == 4)
            {
                var nomearquivo = "Arquivo.zip";
                // The folder name joins the integration record id and a 14-digit timestamp under
                // TEMP, such as "57_" followed by the digits. Two calls for the same record within
                // one second would share a folder.
                var diretorio = AppDomain.CurrentDomain.BaseDirectory.ToString() + "TEMP/" + pIntegxmlemitxml.id + "_" + DateTime.Now.ToString("yyyyMMddHHmmss", dataAtual);

                try
                {
                    var conteudoByte = Convert.FromBase64String(arquivo.conteudoArquivo);
                    Arquivo.CreateFolder(diretorio);
                    // Removes a leftover zip of the same name first, so WriteAllBytes starts from
                    // a fresh file.
                    Arquivo.ExcluirArquivo(Path.Combine(diretorio, nomearquivo));
                    File.WriteAllBytes(Path.Combine(diretorio, nomearquivo), conteudoByte);

                    // Extracts into the same folder as the zip, so the XML search below runs
                    // against that folder.
                    Arquivo.DescompactarZip(Path.Combine(diretorio, nomearquivo), diretorio);
                    // Directory.GetFiles searches only the top directory, so XML files extracted
                    // into subfolders are not imported.
                    string[] arquivos = Directory.GetFiles(diretorio, "*.xml");
                    foreach (string arquivoxml in arquivos)
                    {
                        var xmlDoc = new XmlDocument();
                        xmlDoc.Load(arquivoxml);

                        // Each XML is stored independently and the returned key is ignored, since
                        // failures are logged inside. An exception from Load ends the loop, and
                        // the remaining files are skipped.
                        IncluirXmlDocumentoEletronico(pTransacao, plog, pIntegxmlemitxml.grupo, pIntegxmlemitxml.empresa, pIntegxmlemitxml.filial, xmlDoc, arquivoxml, 10); //10-Consulta XML MDF-e;
                    }
                }
                catch (Exception ex)
                {
                    // Any failure in decoding, writing, extracting or loading is logged as an
                    // error with the integration record id and is not rethrown, so the caller
                    // carries on.
                    plog.GravarLog(enuTipoLog.Error, ToString() + ".ImportarArquivo_MDFe", null, null, null, pIntegxmlemitxml.grupo, pIntegxmlemitxml.empresa, pIntegxmlemitxml.filial, null, null, null, null, null, null, null, pIntegxmlemitxml.id, ex, EventoWindowsLog, EventoWindowsFonte);
                }
                finally
                {
                    //Excluindo a pasta temporária.
                    try
                    {
                        // The finally block runs after success or failure. Files are deleted first
                        // because Directory.Delete without the recursive flag needs an empty
                        // folder; a subfolder makes it throw, and the catch below logs that.
                        if (Directory.Exists(diretorio))
                        {
                            foreach (string arq in Directory.GetFiles(diretorio, "*.*"))
                                Arquivo.ExcluirArquivo(arq);

                            Directory.Delete(diretorio);
                        }
                    }
                    catch (Exception ex)
                    {
                        plog.GravarLog(enuTipoLog.Error, ToString() + ".ImportarArquivo", null, null, null, pIntegxmlemitxml.grupo, pIntegxmlemitxml.empresa, pIntegxmlemitxml.filial, null, null, null, null, null, null, null, pIntegxmlemitxml.id, ex, EventoWindowsLog, EventoWindowsFonte);
                    }
                }
            }
            else
            {
                // Logged only as a warning with the status value, so the record can be tried again
                // on a later run.
                var msg = string.Format("Arquivo não está disponível para download, StatusArquivoCompactado: {0}.", arquivo.statusArquivoCompactado);
                plog.GravarLog(enuTipoLog.Warning, ToString() + ".ImportarArquivo", msg, msg, null, null, pIntegxmlemitxml.grupo, pIntegxmlemitxml.empresa, pIntegxmlemitxml.filial, null, null, null, null, null, null, pIntegxmlemitxml.id);
            }
        }

        /// <summary>
        /// Returns the access key on success, including when the document was already imported, and
        /// null on any failure. The insurer parameters are written only on newly inserted rows, and
        /// pNSU is used only in the exception log.
        /// </summary>
        private string IncluirXmlDocumentoEletronico(Transacao pTransacao, LogIncluir plog, int pGrupo, int pEmpresa, int pFilial, XmlDocument pXML, string pNomeArquivo, int pTipoInclusaoXmlDocumentoEletronico, string pNomeSeguradora = null, string pCNPJSeguradora = null, string pNumeroApoliceSeguradora = null, string pProtocoloAverbacaoSeguradora = null, string pNSU = null)
        {
            // Declared outside the try so the catch block can include the key in its log entry.
            string chaveacesso = "";

            try
            {
                string msg;
                var cnpjemit = "";
                var Versao = "";
                var Id = "";
                var tipoxml = 0;
                var flagEvento = false;


                // Tags are tried in a fixed order: infCte, procEventoCTe, infNFe, procEventoNFe,
                // infMDFe, procEventoMDFe. The first match wins. Indexing an empty XmlNodeList
                // with [0] yields null, which drives the chain.
                XmlNode Documento = pXML.GetElementsByTagName("infCte")[0];
                if (Documento != null)
                {
                    tipoxml = 6;
                    flagEvento = false;
                }

                // Each later lookup runs only while nothing has been found. tipoxml is overwritten
                // even when its lookup fails, but the null check below stops the method in that
                // case.
                if (Documento == null)
                {
                    Documento = pXML.GetElementsByTagName("procEventoCTe")[0];
                    tipoxml = 6;
                    flagEvento = true;
                }


                if (Documento == null)
                {
                    Documento = pXML.GetElementsByTagName("infNFe")[0];
                    tipoxml = 12;
                    flagEvento = false;
                }

                if (Documento == null)
                {
                    Documento = pXML.GetElementsByTagName("procEventoNFe")[0];
                    tipoxml = 12;
                    flagEvento = true;
                }

                if (Documento == null)
                {
                    Documento = pXML.GetElementsByTagName("infMDFe")[0];
                    tipoxml = 142;
                    flagEvento = false;
                }

                if (Documento == null)
                {
                    Documento = pXML.GetElementsByTagName("procEventoMDFe")[0];
                    tipoxml = 142;
                    flagEvento = true;
                }


                // No recognised main tag means the file is not a supported document; the full XML
                // is logged and null returned.
                if (Documento == null)
                {
                    msg = string.Format("Não foi possível obter a tag principal do xml contido no arquivo: {0}, conteúdo: {1}.", pNomeArquivo, pXML.InnerXml.ToString());
                    plog.GravarLog(enuTipoLog.Error, ToString() + ".IncluirXmlDocumentoEletronico", msg, null, null, pGrupo, pEmpresa, pFilial);
                    return null;
                }

                if (flagEvento)
                {
                    // For events the working node becomes the first infEvento in the document,
                    // which holds the event type, key and details.
                    Documento = pXML.GetElementsByTagName("infEvento")[0];

                    if (Documento == null)
                    {
                        msg = string.Format("Não foi possível obter a tag principal do xml contido no arquivo: {0}, conteúdo: {1}.", pNomeArquivo, pXML.InnerXml.ToString());
                        plog.GravarLog(enuTipoLog.Error, ToString() + ".IncluirXmlDocumentoEletronico", msg, null, null, pGrupo, pEmpresa, pFilial);
                        return null;
                    }

                    //Realizando o cancelamento na tabela xmldocumentoeletronico;
                    var xmlTpEvento = Documento.SelectSingleNode("//*[local-name()='tpEvento']");
                    // An empty tpEvento, from a missing tag, simply fails the cancellation test
                    // below.
                    var tpEvento = "";

                    if (xmlTpEvento != null)
                        tpEvento = xmlTpEvento.InnerXml.ToString();

                    // Only this event type updates stored rows; any other event skips straight to
                    // the logging and GravarXMLCancelamento call below.
                    if (tpEvento == "110111")    //Cancelamento
                    {
                        XmlNode xmlChaveAcesso;
                        // The key tag name depends on the family found above; the final branch
                        // covers the MDF-e value 142.
                        if (tipoxml == 6)
                        {
                            xmlChaveAcesso = Documento.SelectSingleNode("//*[local-name()='chCTe']");
                        }
                        else if (tipoxml == 12)
                        {
                            xmlChaveAcesso = Documento.SelectSingleNode("//*[local-name()='chNFe']");
                        }
                        else
                        {
                            xmlChaveAcesso = Documento.SelectSingleNode("//*[local-name()='chMDFe']");
                        }

                        // A path starting with // searches the whole document, not just Documento.
                        // If the key tag is missing, this dereference throws, and the outer catch
                        // logs it and returns null.
                        chaveacesso = xmlChaveAcesso.InnerXml.ToString();

                        if (string.IsNullOrEmpty(chaveacesso))
                        {
                            msg = string.Format("Não foi possível obter a chave de acesso do xml contido no arquivo: {0}, conteúdo: {1}.", pNomeArquivo, pXML.InnerXml.ToString());
                            plog.GravarLog(enuTipoLog.Error, ToString() + ".IncluirXmlDocumentoEletronico", msg, null, null, pGrupo, pEmpresa, pFilial);
                            return null;
                        }

                        var xmlDataEvento = Documento.SelectSingleNode("//*[local-name()='dhEvento']");
                        DateTime? dataEvento = null;
                        if (xmlDataEvento != null)
                        {
                            // Captures only the yyyy-MM-ddTHH:mm:ss part, so any offset after the
                            // seconds is dropped and not converted.
                            var regexDatEvento = new Regex(@"(\d{4}-\d{2}-\d{2}T\d{2}:\d{2}:\d{2})", RegexOptions.Compiled);
                            var m = regexDatEvento.Match(xmlDataEvento.InnerText.ToString());
                            if (m.Success)
                            {
                                try
                                {
                                    var VTZ = new System.Globalization.CultureInfo("pt-BR");
                                    // A parse failure is swallowed and leaves dataEvento null,
                                    // which the check below turns into a logged error.
                                    dataEvento = DateTime.ParseExact(m.Groups[1].Value, "yyyy-MM-dd'T'HH:mm:ss", VTZ);
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }

                        if (!dataEvento.HasValue)
                        {
                            msg = string.Format("Não foi possível obter a data do evento de cancelamento contido no arquivo: {0}, conteúdo: {1}.", pNomeArquivo, pXML.InnerXml.ToString());
                            plog.GravarLog(enuTipoLog.Error, ToString() + ".IncluirXmlDocumentoEletronico", msg, null, null, pGrupo, pEmpresa, pFilial);
                            return null;
                        }

                        XmlNode xmlMotivo;

                        if (tipoxml == 6)
                        {
                            // The NF-e layout keeps xJust directly under detEvento, while CT-e and
                            // MDF-e nest it in evCancCTe or evCancMDFe. The same split applies to
                            // nProt below.
                            xmlMotivo = Documento.SelectSingleNode("//*[local-name()='detEvento']/*[local-name()='evCancCTe']/*[local-name()='xJust']");
                        }
                        else if (tipoxml == 12)
                        {
                            xmlMotivo = Documento.SelectSingleNode("//*[local-name()='detEvento']/*[local-name()='xJust']");
                        }
                        else
                        {
                            xmlMotivo = Documento.SelectSingleNode("//*[local-name()='detEvento']/*[local-name()='evCancMDFe']/*[local-name()='xJust']");
                        }

                        var motivo = "";

                        if (xmlMotivo != null)
                            motivo = xmlMotivo.InnerXml.ToString();

                        if (string.IsNullOrEmpty(motivo))
                        {
                            msg = string.Format("Não foi possível obter a justificafiva do cancelamento contido no arquivo: {0}, conteúdo: {1}.", pNomeArquivo, pXML.InnerXml.ToString());
                            plog.GravarLog(enuTipoLog.Error, ToString() + ".IncluirXmlDocumentoEletronico", msg, null, null, pGrupo, pEmpresa, pFilial);
                            return null;
                        }

                        XmlNode xmlNumeroProtocolo;

                        if (tipoxml == 6)
                        {
                            xmlNumeroProtocolo = Documento.SelectSingleNode("//*[local-name()='detEvento']/*[local-name()='evCancCTe']/*[local-name()='nProt']");
                        }
                        else if (tipoxml == 12)
                        {
                            xmlNumeroProtocolo = Documento.SelectSingleNode("//*[local-name()='detEvento']/*[local-name()='nProt']");
                        }
                        else
                        {
                            xmlNumeroProtocolo = Documento.SelectSingleNode("//*[local-name()='detEvento']/*[local-name()='evCancMDFe']/*[local-name()='nProt']");
                        }
                        // TryParse sets zero when the text is not a valid long, so zero stands for
                        // missing or unreadable. A protocol of literally 0 is also rejected.
                        var numeroprotocolo = 0L;
                        if (xmlNumeroProtocolo != null)
                        {
                            long numero;
                            long.TryParse(xmlNumeroProtocolo.InnerXml.ToString(), out numero);
                            numeroprotocolo = numero;
                        }

                        if (numeroprotocolo == 0)
                        {
                            msg = string.Format("Não foi possível obter o número do protocolo do cancelamento contido no arquivo: {0}, conteúdo: {1}.", pNomeArquivo, pXML.InnerXml.ToString());
                            plog.GravarLog(enuTipoLog.Error, ToString() + ".IncluirXmlDocumentoEletronico", msg, null, null, pGrupo, pEmpresa, pFilial);
                            return null;
                        }

                        // Id holds the key that is returned for a cancellation.
                        Id = chaveacesso;

                        using (var repositorio = new Repositorio.DAL.Repositorios.xmldocumentoeletronicoRepositorio(pTransacao.getContext()))
                        {
                            // Picks only rows with this key that are not yet cancelled (null
                            // protocol), so importing the same cancellation again updates nothing.
                            // ToList materialises the query before rows are reloaded and changed.
                            foreach (var xmldocidee in repositorio.Get(x => x.chaveacesso == chaveacesso && x.numeroprotocolocancelamento == null).ToList())
                            {
                                // Reloads the row by its composite key grupo, empresa, filial,
                                // sequencia before changing it.
                                var xmldocideeAtual = repositorio.Find(xmldocidee.grupo, xmldocidee.empresa, xmldocidee.filial, xmldocidee.sequencia);

                                xmldocideeAtual.dtalt = DateTime.Now;
                                xmldocideeAtual.dtcancelamento = dataEvento;
                                xmldocideeAtual.numeroprotocolocancelamento = numeroprotocolo;
                                xmldocideeAtual.motivocancelamento = motivo;
                                xmldocideeAtual.cancelardocumentoidee = 1;

                                // Only the listed columns are updated; the rest of the row keeps
                                // its stored values.
                                repositorio.Atualizar(xmldocideeAtual, "dtalt", "dtcancelamento", "numeroprotocolocancelamento", "motivocancelamento", "cancelardocumentoidee");
                            }
                            // One SaveAll after the loop persists every updated row together.
                            repositorio.SaveAll();
                        }
                    }


                    // Runs for every event, so for non-cancellation events chaveacesso is still
                    // the empty string when logged and passed to GravarXMLCancelamento.
                    msg = string.Format("Inclusão de xml de cancelamento: {0}, conteúdo: {1}.", chaveacesso, pXML.InnerXml.ToString());
                    plog.GravarLog(enuTipoLog.Debug, ToString() + ".IncluirXmlDocumentoEletronico", msg, null, null, pGrupo, pEmpresa, pFilial);
                    XMLCancelamento.GravarXMLCancelamento(pTransacao, pXML, chaveacesso, plog);
                }


                // Exclusive with the event branch above; this path handles full documents.
                if (!flagEvento)
                {
                    if (tipoxml == 12)
                    {
                        // The Id attribute carries a type prefix that Replace strips, such as
                        // "NFe" plus 44 digits becoming the 44 digits. A missing versao or Id
                        // attribute throws, and the outer catch handles it.
                        Versao = Documento.Attributes["versao"].Value;
                        chaveacesso = Documento.Attributes["Id"].Value;
                        chaveacesso = chaveacesso.Replace("NFe", "");
                        // NF-e and MDF-e fall back from the issuer CNPJ to a CPF. The CT-e branch
                        // reads CNPJ only and throws when it is absent.
                        cnpjemit = (Documento.SelectSingleNode("//*[local-name()='emit']/*[local-name()='CNPJ']") ?? Documento.SelectSingleNode("//*[local-name()='emit']/*[local-name()='CPF']"))?.InnerXml.ToString();
                    }
                    else if (tipoxml == 6)
                    {
                        Versao = Documento.Attributes["versao"].Value;
                        chaveacesso = Documento.Attributes["Id"].Value;
                        chaveacesso = chaveacesso.Replace("CTe", "");
                        cnpjemit = Documento.SelectSingleNode("//*[local-name()='emit']/*[local-name()='CNPJ']").InnerXml.ToString();
                    }
                    else
                    {
                        Versao = Documento.Attributes["versao"].Value;
                        chaveacesso = Documento.Attributes["Id"].Value;
                        chaveacesso = chaveacesso.Replace("MDFe", "");
                        cnpjemit = (Documento.SelectSingleNode("//*[local-name()='emit']/*[local-name()='CNPJ']") ?? Documento.SelectSingleNode("//*[local-name()='emit']/*[local-name()='CPF']"))?.InnerXml.ToString();
                    }

                    // The three checks run in order: key, layout version, then issuer, with each
                    // message naming the file and, after the first, the key.
                    if (string.IsNullOrEmpty(chaveacesso))
                    {
                        msg = string.Format("Não foi possível obter a chave de acesso do xml contido no arquivo: {0}, conteúdo: {1}.", pNomeArquivo, pXML.InnerXml.ToString());
                        plog.GravarLog(enuTipoLog.Error, ToString() + ".IncluirXmlDocumentoEletronico", msg, null, null, pGrupo, pEmpresa, pFilial);
                        return null;
                    }

                    if (string.IsNullOrEmpty(Versao))
                    {
                        msg = string.Format("Não foi possível obter a versão do layout do xml contido no arquivo: {0}, conteúdo: {1}, chaveacesso: {2}.", pNomeArquivo, pXML.InnerXml.ToString(), chaveacesso);
                        plog.GravarLog(enuTipoLog.Error, ToString() + ".IncluirXmlDocumentoEletronico", msg, null, null, pGrupo, pEmpresa, pFilial);
                        return null;
                    }
                    if (string.IsNullOrEmpty(cnpjemit))
                    {
                        msg = string.Format("Não foi possível obter o cnpj do emissor do xml contido no arquivo: {0}, conteúdo: {1}, chaveacesso: {2}.", pNomeArquivo, pXML.InnerXml.ToString(), chaveacesso);
                        plog.GravarLog(enuTipoLog.Error, ToString() + ".IncluirXmlDocumentoEletronico", msg, null, null, pGrupo, pEmpresa, pFilial);
                        return null;
                    }

                    // Id holds the key that is returned for a plain document.
                    Id = chaveacesso;

                    //Verificando se já existe cadastrado com o mesmo Chave Acesso.
                    using (var repositorio = new Repositorio.DAL.Repositorios.xmldocumentoeletronicoRepositorio(pTransacao.getContext()))
                    {
                        // The duplicate check compares only the access key, across every grupo,
                        // empresa and filial. A duplicate is logged at debug level and its key is
                        // still returned.
                        if (repositorio.Get(x => x.chaveacesso == chaveacesso).FirstOrDefault() == null)
                        {
                            var xmldocidee = new Entidades.Repositorios.xmldocumentoeletronico();
                            xmldocidee.grupo = pGrupo;
                            xmldocidee.empresa = pEmpresa;
                            xmldocidee.filial = pFilial;
                            // The sequence is drawn from fnc_sequenceFuncao for this table and the
                            // grupo, empresa and filial, completing the row's composite key.
                            xmldocidee.sequencia = new fnc_sequenceFuncao(pTransacao.getContext()).Executar("xmldocumentoeletronico", pGrupo, pEmpresa, pFilial, null, null);
                            xmldocidee.dtinc = DateTime.Now;
                            xmldocidee.tipodocumento = tipoxml;
                            xmldocidee.cnpjcpfcodigoemissor = cnpjemit;
                            xmldocidee.versaolayout = Versao;
                            xmldocidee.chaveacesso = chaveacesso;
                            // The whole XML text is stored so the document can be rebuilt later
                            // without the source file.
                            xmldocidee.conteudoxml = pXML.InnerXml.ToString();
                            xmldocidee.tipoinclusao = pTipoInclusaoXmlDocumentoEletronico;
                            xmldocidee.operacao = 1;
                            xmldocidee.geradodocumentoidee = 2;  /*2-Outro*/
                            xmldocidee.cnpjcpfcodigoseguradora = pCNPJSeguradora;
                            xmldocidee.nomeseguradora = pNomeSeguradora;
                            xmldocidee.numeroapoliceseguradora = pNumeroApoliceSeguradora;
                            xmldocidee.protocoloaverbacaoseguradora = pProtocoloAverbacaoSeguradora;

                            repositorio.IncluirXmlDocumentoEletronico(xmldocidee);
                        }
                        else
                        {
                            msg = string.Format("Xml já importado, chaveacesso: {0}, arquivo: {1}.", chaveacesso, pNomeArquivo);
                            plog.GravarLog(enuTipoLog.Debug, ToString() + ".IncluirXmlDocumentoEletronico", msg, null, null, pGrupo, pEmpresa, pFilial);
                        }
                    }
                }
                // For a non-cancellation event this returns the empty string, not null.
                return Id;
            }
            catch (Exception ex)
            {
                // Unexpected exceptions, such as a missing node or attribute, are logged at debug
                // level with the NSU and any key read so far, then null is returned.
                plog.GravarLog(enuTipoLog.Debug, ToString() + ".IncluirXmlDocumentoEletronico", null, null, null, pGrupo, pEmpresa, pFilial, null, null, null, null, pNSU, null, chaveacesso, null, ex, EventoWindowsLog, EventoWindowsFonte);
                return null;
            }
        }

        /// <summary>
        /// Thread entry point: opens a dedicated transaction and log so the import does not share a
        /// context with other threads.
        /// </summary>
        private void ThreadImportarDocumentoEletronicoEmitido(int pGrupo, int pEmpresa, int pFilial, int pUnidade)
        {
            try
            {
                using (Transacao pTransacao = new Transacao())
                {
                    var plog = new LogIncluir(enuCodigoServico.IDEEService, EventoWindowsLog, EventoWindowsFonte, pTransacao.getContext(), false, false, false, false, false);
                    // Registers the log's writer on the transaction so the transaction can record
                    // through the same LogIncluir.
                    pTransacao.SetProcedureLog(plog.GravaLog);

                    ProcessarImportarDocumentoEletronicoEmitido(pTransacao, plog);
                }
            }

            catch (Exception ex)
            {
                // Failures here, including ones from building the transaction or log, go to the
                // Windows event log, because plog may not exist.
                Repositorio.Util.EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, ex);
            }
        }
    }
}
