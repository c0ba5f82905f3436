/*
 * Stores electronic fiscal documents from their XML content and records their later cancellation.
 * IncluirXMLDocumentoEletronico first checks the portal fiscal namespace with ValidaXmlSefaz, then
 * takes layout version, issuer CNPJ, access key and document type from BuscaDadosConteudoXml, and
 * inserts a row only when no row with that access key exists.
 * IncluirCancelamentoXmlDocumentoEletronico finds a stored row by access key, writes its
 * cancellation fields and, when given, keeps the cancellation XML once per key. Both inclusion
 * methods and the extraction method catch exceptions, log them through the shared LogIncluir with
 * the event log name and source given to the constructor, and report failure through erro and
 * mensagem instead of throwing.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;


using Repositorio.DAL.Contexto;
using Repositorio.DAL.Funcoes;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.Helpers.XmlDocumentoEletronico;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.Maintenance;


namespace Repositorio.Services.Helpers.XmlDocumentoEletronico
{
    /// <summary>
    /// Destina-se a interagir com um ou mais documentos eletronicos.
    /// </summary>
    public class XmlDocumentoEletronico
    {
        /// <summary>
        /// Event log name and source, passed unchanged to every GravarLog call in the catch blocks
        /// below.
        /// </summary>
        private string EventoWindowsLog;
        private string EventoWindowsFonte;
        private LogIncluir log;


        public XmlDocumentoEletronico(LogIncluir plog, string pEventoWindowsLog, string pEventoWindowsFonte)
        {
            log = plog;
            EventoWindowsLog = pEventoWindowsLog;
            EventoWindowsFonte = pEventoWindowsFonte;          
        }


        /// <summary>
        /// Inclui um documento eletronico de acordo com o seu conteudo xml.
        /// </summary>
        public retIncluirXMLDocumentoEletronico IncluirXMLDocumentoEletronico(Transacao pTransacao, int pGrupo, int pEmpresa, int pFilial, string pConteudoXML, int pTipoInclusao)
        {
            retIncluirXMLDocumentoEletronico ret = new retIncluirXMLDocumentoEletronico();

            try
            {

                // Rejects the content before any parsing or database access; null or empty content
                // also fails here.
                if (!ValidaXmlSefaz(pConteudoXML))
                {
                    ret.erro = true;
                    ret.mensagem = "Processo Abortado! Conteudo do xml inválido.";
                    return ret;
                }

                // An extraction failure already carries its own message, which is copied into the
                // result unchanged.
                retBuscaDadosConteudoXml retBusDadosContXml = BuscaDadosConteudoXml(pConteudoXML);


                if (retBusDadosContXml.erro)
                {
                    ret.erro = true;
                    ret.mensagem = retBusDadosContXml.mensagem;
                    return ret;
                }

                // The repository is built on the context of the caller's Transacao, so the lookup
                // and the insert run on that shared context.
                using (var rxmldocumentoeletronicoRepositorio = new xmldocumentoeletronicoRepositorio(pTransacao.getContext()))
                {


                    // Deduplicates by access key: when a row with this key already exists nothing
                    // is written, and the method still goes on to report success with that key.
                    xmldocumentoeletronico xmldocumentoeletronico = rxmldocumentoeletronicoRepositorio.Get(x => x.chaveacesso == retBusDadosContXml.chaveacesso).FirstOrDefault();
                    if (xmldocumentoeletronico == null)
                    {

                        xmldocumentoeletronico = new xmldocumentoeletronico();

                        xmldocumentoeletronico.grupo = pGrupo;
                        xmldocumentoeletronico.empresa = pEmpresa;
                        xmldocumentoeletronico.filial = pFilial;
                        // The sequence number comes from fnc_sequenceFuncao, keyed by the table
                        // name plus grupo, empresa and filial of the new row.
                        xmldocumentoeletronico.sequencia = new fnc_sequenceFuncao(pTransacao.getContext()).Executar("xmldocumentoeletronico", pGrupo, pEmpresa, pFilial, null, null, null);
                        xmldocumentoeletronico.chaveacesso = retBusDadosContXml.chaveacesso;
                        xmldocumentoeletronico.tipodocumento = (int)retBusDadosContXml.tipodocumento;
                        xmldocumentoeletronico.cnpjcpfcodigoemissor = retBusDadosContXml.cnpjcpfcodigoemissor;
                        xmldocumentoeletronico.versaolayout = retBusDadosContXml.versaolayout;
                        xmldocumentoeletronico.conteudoxml = pConteudoXML;
                        xmldocumentoeletronico.tipoinclusao = pTipoInclusao;
                        // A new row starts as an insert operation, with both IDEE generation and
                        // IDEE cancellation marked as not processed.
                        xmldocumentoeletronico.operacao = (short)Repositorio.Entidades.Helpers.Enums.eOperacao.Incluir;
                        xmldocumentoeletronico.geradodocumentoidee = (int)Repositorio.Entidades.Helpers.Enums.XmlDocumentoEletronico.eGeradoDocumentoIDEE.NAO_PROCESSAMENTO;
                        xmldocumentoeletronico.cancelardocumentoidee = (int)Repositorio.Entidades.Helpers.Enums.XmlDocumentoEletronico.eCancelarDocumentoIDEE.NAO_PROCESSAMENTO;
                        xmldocumentoeletronico.dtinc = DateTime.Now;

                        rxmldocumentoeletronicoRepositorio.Adicionar(xmldocumentoeletronico);

                        rxmldocumentoeletronicoRepositorio.SaveAll();
                    }

                }

                ret.erro = false;
                ret.mensagem = "Sucesso";
                ret.chaveacesso = retBusDadosContXml.chaveacesso;
            }
            catch (Exception erro)
            {

                // The logged origin is the class name plus the method name, so errors from each
                // method can be told apart in the log.
                log.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error, this.ToString() + ".IncluirXMLDocumentoEletronico", erro, true, EventoWindowsLog, EventoWindowsFonte);

                ret.erro = true;
                ret.mensagem = erro.Message;
            }

            return ret;

        }




        /// <summary>
        /// Verifica se o conteúdo xml declara o namespace do portal fiscal.
        /// </summary>
        /// <param name="pConteudoXML">Conteúdo xml do documento.</param>
        /// <returns>True: se o namespace do xml é o do portal fiscal. False: se o conteúdo for vazio ou o namespace for outro.</returns>
        public bool ValidaXmlSefaz(string pConteudoXML)
        {
            // Null or empty content is reported as invalid without running the regular expression.
            if (string.IsNullOrEmpty(pConteudoXML))
            {
                return false;
            }

            Regex rge = new Regex(@"xmlns=""http://(?<url>.*?)/", RegexOptions.IgnoreCase);

            // Only the first match is compared; when nothing matches the group value is empty and
            // the result is false. Lower-casing makes the host comparison case-insensitive.
            return (rge.Match(pConteudoXML).Groups["url"].Value.ToLower() == "www.portalfiscal.inf.br" );
            
        }



        /// <summary>
        /// Extrai os dados de um documento eletronico de acordo com o seu conteudo xml.
        /// </summary>
        public retBuscaDadosConteudoXml BuscaDadosConteudoXml(string pConteudoXML)
        {
            retBuscaDadosConteudoXml ret = new retBuscaDadosConteudoXml();

            try
            {
                // Takes the first versao attribute anywhere in the document, made only of digits
                // and dots, so versao="4.00" gives 4.00; when absent the value stays empty and no
                // error is raised for it.
                Regex rexVersaolayout = new Regex(@"versao=""(?<value>[0-9.]{1,})""", RegexOptions.IgnoreCase);
                ret.versaolayout = rexVersaolayout.Match(pConteudoXML).Groups["value"].Value;

                // Singleline lets .*? cross line breaks, so this finds the first CNPJ element that
                // follows the first emit tag; when no such element exists the value is empty and
                // extraction aborts.
                Regex rexCnpjcpfcodigoemissor = new Regex(@"\<emit\>.*?\<CNPJ\>(?<value>[0-9]{1,})\</CNPJ\>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                ret.cnpjcpfcodigoemissor = rexCnpjcpfcodigoemissor.Match(pConteudoXML).Groups["value"].Value;
                if (string.IsNullOrEmpty(ret.cnpjcpfcodigoemissor))
                {
                    ret.erro = true;
                    ret.mensagem = "Processo Abortado! Não foi possível identificar o cnpj do emissor do xml.";
                    return ret;
                }

                // Takes 44 digits that follow either an Id attribute with a one to four letter
                // prefix, such as Id="NFe" followed by the key, or an opening chNFe, chCte or
                // chMDFe tag; the match ignores case, so chCTe also matches.
                Regex rexChaveacesso = new Regex(@"\b(Id=""[A-Z]{1,4}|<ch(NFe|Cte|MDFe)>)(?<value>[0-9]{44})", RegexOptions.IgnoreCase);
                ret.chaveacesso = rexChaveacesso.Match(pConteudoXML).Groups["value"].Value;
                if (string.IsNullOrEmpty(ret.chaveacesso))
                {
                    ret.erro = true;
                    ret.mensagem = "Processo Abortado! Não foi possível identificar a chave de acesso.";
                    return ret;
                }

                // The key always has 44 digits here, so taking two characters at zero-based index
                // 20 cannot fail; 55 maps to NFE, 57 to CTE and 58 to MDFE.
                switch (ret.chaveacesso.Substring(20, 2))
                {
                    case "55":
                        ret.tipodocumento = Repositorio.Entidades.Helpers.Enums.TipoDocumento.NFE;
                        break;
                    case "57":
                        ret.tipodocumento = Repositorio.Entidades.Helpers.Enums.TipoDocumento.CTE;
                        break;
                    case "58":
                        ret.tipodocumento = Repositorio.Entidades.Helpers.Enums.TipoDocumento.MDFE;
                        break;
                    default:
                        ret.tipodocumento = 0;
                    break;
                }

                // Any other pair left tipodocumento at 0, which aborts instead of storing a
                // document of unknown type.
                if (ret.tipodocumento == 0)
                {
                    ret.erro = true;
                    ret.mensagem = "Processo Abortado! Não foi possível identificar o tipo de documento do xml.";
                    return ret;
                }
                


                // Success is set only after issuer, access key and document type were all found.
                ret.erro = false;
                ret.mensagem = "Sucesso";
            }
            catch (Exception erro)
            {

                log.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error, this.ToString() + ".BuscaDadosConteudoXml", erro, true, EventoWindowsLog, EventoWindowsFonte);

                ret.erro = true;
                ret.mensagem = erro.Message;
            }

            return ret;


        }

        /// <summary>
        /// Inclui os dados da marcação do cancelamento em um documento eletronico.
        /// </summary>
        public retIncluirCancelamentoXmlDocumentoEletronico IncluirCancelamentoXmlDocumentoEletronico(Transacao pTransacao, string pChaveAcesso, DateTime pDtCancelamento, long? pProtocoloCancelamento, string pJustificativaCancelamento, string pConteudoXMLCancelamento = null)
        {

            retIncluirCancelamentoXmlDocumentoEletronico ret = new retIncluirCancelamentoXmlDocumentoEletronico();
            try
            {
                using (var rxmldocumentoeletronicoRepositorio = new xmldocumentoeletronicoRepositorio(pTransacao.getContext()))
                {

                    // When no document with this access key is stored, nothing is written and the
                    // method still reports success.
                    xmldocumentoeletronico prm_xmldocumentoeletronico = rxmldocumentoeletronicoRepositorio.Get(x => x.chaveacesso == pChaveAcesso).FirstOrDefault();
                    if (prm_xmldocumentoeletronico != null)
                    {
                        prm_xmldocumentoeletronico.dtalt = DateTime.Now;
                        prm_xmldocumentoeletronico.dtcancelamento = pDtCancelamento;
                        prm_xmldocumentoeletronico.numeroprotocolocancelamento = pProtocoloCancelamento;
                        prm_xmldocumentoeletronico.motivocancelamento = pJustificativaCancelamento;

                        // The four cancellation columns are named in the Atualizar call together
                        // with the entity, and the change is saved before any cancellation XML is
                        // handled.
                        rxmldocumentoeletronicoRepositorio.Atualizar(prm_xmldocumentoeletronico, "dtalt", "dtcancelamento", "numeroprotocolocancelamento", "motivocancelamento");
                        rxmldocumentoeletronicoRepositorio.SaveAll();

                        // The cancellation XML is stored only when it was given and only for a
                        // document that was found above.
                        if (!string.IsNullOrEmpty(pConteudoXMLCancelamento))
                        {
                            using (var rxmlcancelamentorecebidoRepositorio = new xmlcancelamentorecebidoRepositorio(pTransacao.getContext()))
                            {

                                //Somente adiciona o arquivo se o mesmo não existir no repositorio..
                                xmlcancelamentorecebido prm_xmlcancelamentorecebido = rxmlcancelamentorecebidoRepositorio.Find(pChaveAcesso);
                                if (prm_xmlcancelamentorecebido == null)
                                {
                                    prm_xmlcancelamentorecebido = new xmlcancelamentorecebido();
                                    prm_xmlcancelamentorecebido.chaveacesso = pChaveAcesso;
                                    prm_xmlcancelamentorecebido.conteudoxml = pConteudoXMLCancelamento;
                                    prm_xmlcancelamentorecebido.dtinc = DateTime.Now;

                                    rxmlcancelamentorecebidoRepositorio.Adicionar(prm_xmlcancelamentorecebido);
                                    rxmlcancelamentorecebidoRepositorio.SaveAll();
                                }

                            }
                        }
                    }

                }

                // Reached whether or not a document or a cancellation XML was written, so success
                // only means no exception occurred.
                ret.erro = false;
                ret.mensagem = "Sucesso";
            }
            catch (Exception erro)
            {

                log.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error, this.ToString() + ".IncluirCancelamentoXmlDocumentoEletronico", erro, true, EventoWindowsLog, EventoWindowsFonte);

                ret.erro = true;
                ret.mensagem = erro.Message;
            }

            return ret;
        }
    }
}
