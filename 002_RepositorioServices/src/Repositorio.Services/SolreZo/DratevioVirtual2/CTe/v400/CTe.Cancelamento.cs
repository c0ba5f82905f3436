/*
 * Cancels a CT-e 4.00 at SEFAZ in a fixed order. It finds the conhecimento, fetches the layout and
 * environment data, and registers the cancel event. It then loads the event and its lote, locates
 * the UF event URL, and builds, signs and POSTs the event XML. Finally it saves the XMLs and
 * passes the response to ProcessarRetornoCancelamentoDocumentoEletronico. Each failing step
 * returns CodigoRetorno false with a message instead of throwing, and all database work uses the
 * caller's Transacao.
 */
using System;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Funcoes;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.Funcoes;
using Repositorio.Entidades.Repositorios;
using Repositorio.Entidades.SolreZo.DratevioVirtual2.Enums;
using Repositorio.Services.Maintenance;
using Repositorio.Services.WS.Drateviovirtual2;

namespace Repositorio.Services.SolreZo.DratevioVirtual2.CTe.v400
{
    public partial class CTe
    {
        #region CANCELAMENTO
        /// <summary>
        /// Cancela o CT-e 4.00 na SEFAZ: registra o evento de cancelamento (com o seu lote), envia o evento assinado
        /// ao web service de eventos da UF, grava os XML do cancelamento e processa o retorno.
        /// </summary>
        public RetornoDrateVioVirtual2Simples CancelamentoDocumentoEletronico(Transacao pTransacao, LogIncluir plog, int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, string pCnpjCpfCodigo, int pDiferenciadorNumero, int pSerie, int pNumeroSequencia, int pCodigoUsuario, string pJustificativa)
        {
            // Every early exit sets CodigoRetorno false and a DescricaoRetorno on this object. On
            // success it is replaced by the object the response processing returns.
            RetornoDrateVioVirtual2Simples retorno = new RetornoDrateVioVirtual2Simples();

            try
            {
                conhecimento conhecimento = null;
                using (conhecimentoRepositorio conhecimentoRepositorio = new conhecimentoRepositorio(pTransacao.getContext()))
                {
                    // The full document key selects the CT-e; FirstOrDefault yields null when
                    // nothing matches.
                    conhecimento = conhecimentoRepositorio.Get(x => x.grupo == pGrupo && x.empresa == pEmpresa && x.filial == pFilial && x.unidade == pUnidade
                        && x.diferenciadornumero == pDiferenciadorNumero && x.serie == pSerie && x.numero == pNumeroSequencia).FirstOrDefault();
                }
                if (conhecimento == null)
                {
                    retorno.CodigoRetorno = false;
                    retorno.DescricaoRetorno = "Processo Abortado! CT-e não encontrado.";
                    return retorno;
                }

                fnc_documentoeletronicoversaolayout_retornar documentoEletronico = null;
                using (fnc_documentoeletronicoversaolayout_retornarFuncao fnc_documentoeletronicoversaolayout_retornarFuncao = new fnc_documentoeletronicoversaolayout_retornarFuncao(pTransacao.getContext()))
                {
                    // The result supplies the emission environment, layout version, country, UF
                    // and certificate serial used by every later step.
                    documentoEletronico = fnc_documentoeletronicoversaolayout_retornarFuncao.Executar(1, pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, 1, null, 2, null);
                }
                if (documentoEletronico.erro)
                {
                    retorno.CodigoRetorno = false;
                    retorno.DescricaoRetorno = documentoEletronico.mensagem;
                    return retorno;
                }

                long? sequenciaEvento = null;
                using (fnc_documentoeletronicoeventoregistrado_processarFuncao fnc_documentoeletronicoeventoregistrado_processarFuncao = new fnc_documentoeletronicoeventoregistrado_processarFuncao(pTransacao.getContext()))
                {
                    // Registers the cancel event with the justification, emission environment and
                    // DateTime.Now. Its sequencia keys the event row, the lote and the saved XML
                    // below.
                    fnc_documentoeletronicoeventoregistrado_processar registro = fnc_documentoeletronicoeventoregistrado_processarFuncao.Executar(
                        "I", pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorNumero, pSerie, pNumeroSequencia, null,
                        1, 1,
                        (int)TipoEventoDocumentoEletronico.CancelarEvento, pJustificativa, 0,
                        documentoEletronico.ambienteemissao, DateTime.Now, 1, null, null);
                    // A registration error returns before anything is sent to SEFAZ.
                    if (registro.erro)
                    {
                        retorno.CodigoRetorno = false;
                        retorno.DescricaoRetorno = registro.mensagem;
                        return retorno;
                    }
                    sequenciaEvento = registro.sequencia;
                }

                documentoeletronicoeventoregistrado eventoRegistrado = null;
                using (documentoeletronicoeventoregistradoRepositorio documentoeletronicoeventoregistradoRepositorio = new documentoeletronicoeventoregistradoRepositorio(pTransacao.getContext()))
                {
                    eventoRegistrado = documentoeletronicoeventoregistradoRepositorio.Get(x => x.sequencia == sequenciaEvento).FirstOrDefault();
                }
                documentoeletronicolote documentoeletronicolote = null;
                using (documentoeletronicoloteRepositorio documentoeletronicoloteRepositorio = new documentoeletronicoloteRepositorio(pTransacao.getContext()))
                {
                    // A null sequencia makes this cast throw, which the outer catch turns into an
                    // error return. The lote found here supplies the grupo, empresa, uf,
                    // tipodocumento and numerolote that label the saved XML.
                    documentoeletronicolote = documentoeletronicoloteRepositorio.BuscarLoteEvento((long)sequenciaEvento);
                }

                // Chooses the CT-e event service URL from the environment, layout version, country
                // and UF of emission.
                Repositorio.Entidades.SolreZo.DratevioVirtual2.localizarUrlWSSefaz pLocalizarUrlWS = this.LocalizarUrlWSSefaz(pTransacao, false, null, null,
                    documentoEletronico.ambienteemissao, pTipoDocumento, documentoEletronico.versaolayout, documentoEletronico.paisemissor, documentoEletronico.ufemissor, ServicoDocumentoEletronico.CTeEvento);
                if (pLocalizarUrlWS.erro)
                {
                    retorno.CodigoRetorno = false;
                    retorno.DescricaoRetorno = pLocalizarUrlWS.mensagem;
                    return retorno;
                }

                XmlEnviarLoteEvento iRec = new XmlEnviarLoteEvento(documentoEletronico.ufemissor);
                XmlDocument documentoenvio = iRec.GerarEnviarLoteEvento(pTransacao, plog, conhecimento, documentoEletronico, eventoRegistrado);

                XmlDocument signedEdoc = null;
                Repositorio.Util.RestRetorno rr = null;
                try
                {
                    // The certificate is found by the serial number from the layout data. It both
                    // signs the XML and authenticates the HTTPS request.
                    X509Certificate2 certificado = Repositorio.Util.CertificadoDigital.GetCertificado(documentoEletronico.numeroserialcertificadodigital);
                    using (Repositorio.Util.AssinaturaDigital assinaturaDigital = new Repositorio.Util.AssinaturaDigital())
                    {
                        // Enveloped signature over the eventoCTe element, referenced through its
                        // Id attribute.
                        signedEdoc = assinaturaDigital.AssinaDocumento(certificado, "eventoCTe", documentoenvio, Repositorio.Util.TipoAssinatura.EnvelopedSignature, true, "Id");
                    }

                    // The XML declaration is stripped because the signed XML is embedded inside
                    // the UF's SOAP envelope, where a declaration is not allowed. The request is
                    // sent as a POST over TLS 1.2.
                    rr = new Repositorio.Util.RestCliente(pLocalizarUrlWS.urlwebservice, Repositorio.Util.HttpVerb.POST, iRec.ContentType, certificado, false)
                    {
                        postDados = string.Format(iRec.EnvelopeSoapWS, signedEdoc.OuterXml.Replace("<?xml version=\"1.0\" encoding=\"utf-8\"?>", ""))
                    }.MakeRequest(Repositorio.Util.TipoClient.HttpClient, true, SecurityProtocolType.Tls12);
                }
                catch (Exception ex)
                {
                    // Signing or transport failures are logged with the full document key and
                    // returned as "Erro SolreZo" without saving any XML.
                    plog.GravarLog(Enums.enuTipoLog.Error, this.ToString() + ".CancelamentoDocumentoEletronico.Transmitir", null, null, pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorNumero, pSerie, pNumeroSequencia, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);
                    retorno.CodigoRetorno = false;
                    retorno.DescricaoRetorno = string.Format("Erro SolreZo, Message: {0}", ex.Message);
                    return retorno;
                }

                // The XMLs are saved only once a response exists, and before that response is
                // interpreted.
                this.GravarXMLCancelar(pTransacao, plog, documentoeletronicolote.grupo, documentoeletronicolote.empresa, documentoeletronicolote.uf, documentoeletronicolote.tipodocumento, documentoeletronicolote.numerolote, (long)sequenciaEvento, signedEdoc.OuterXml, rr);

                // The outcome is whatever the response processing decides; it replaces the result
                // built so far.
                retorno = this.ProcessarRetornoCancelamentoDocumentoEletronico(pTransacao, plog, pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, pCnpjCpfCodigo,
                    pDiferenciadorNumero, pSerie, pNumeroSequencia, pCodigoUsuario, pJustificativa, documentoeletronicolote, rr);
            }
            catch (Exception ex)
            {
                // Any other exception, such as from a null lookup result, is logged and returned
                // with CodigoRetorno false.
                plog.GravarLog(Enums.enuTipoLog.Error, this.ToString() + ".CancelamentoDocumentoEletronico", ex, true, EventoWindowsLog, EventoWindowsFonte);
                retorno.CodigoRetorno = false;
                retorno.DescricaoRetorno = string.Format("Erro SolreZo, Message: {0}", ex.Message);
            }
            return retorno;
        }
        #endregion
    }
}
