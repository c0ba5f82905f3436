/*
 * Builds the eventoCTe XML for a registered CT-e event and accepts only cancellation. It looks up
 * the newest authorization protocol of the CT-e, wraps it with the justification text in an
 * evCancCTe detail, nests that detail in a TEvento whose Id comes from event code, access key and
 * sequence, and returns the serialized event as an XmlDocument. The envelope template's {0} slot
 * inside cteDadosMsg takes that XML.
 */
using System;
using System.Linq;
using System.Xml;
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.Funcoes;
using Repositorio.Entidades.Repositorios;
using Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400;
using Repositorio.Entidades.SolreZo.DratevioVirtual2.Enums;
using Repositorio.Services.Maintenance;

namespace Repositorio.Services.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// Evento do CT-e 4.00 (eventoCTe) a partir do evento registrado e o envelope SOAP do web service CTeRecepcaoEventoV4.
    /// </summary>
    public class XmlEnviarLoteEvento
    {
        public string ContentType { get; set; }
        public string EnvelopeSoapWS { get; set; }

        public XmlEnviarLoteEvento(string pUF)
        {
            ContentType = "application/soap+xml";
            EnvelopeSoapWS = "<?xml version=\"1.0\" encoding=\"utf-8\"?>"
                + "<soap12:Envelope xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns:soap12=\"http://www.w3.org/2003/05/soap-envelope\">"
                + "<soap12:Body><cteDadosMsg xmlns=\"http://www.portalfiscal.inf.br/cte/wsdl/CTeRecepcaoEventoV4\">{0}</cteDadosMsg></soap12:Body></soap12:Envelope>";
        }

        /// <summary>
        /// Gera o evento; homologado o cancelamento do CT-e (evCancCTe, com o protocolo de autorização do CT-e).
        /// </summary>
        public XmlDocument GerarEnviarLoteEvento(Transacao pTransacao, LogIncluir plog, conhecimento pConhecimento, fnc_documentoeletronicoversaolayout_retornar pDocumentoEletronico, documentoeletronicoeventoregistrado pDocEventoReg)
        {
            // Every other event type stops here with InvalidOperationException, before any
            // database read.
            if (pDocEventoReg.documentoeletronicoevento != (int)TipoEventoDocumentoEletronico.CancelarEvento)
            {
                throw new InvalidOperationException(string.Format("Evento {0} não homologado para o CT-e 4.00.", pDocEventoReg.documentoeletronicoevento));
            }

            documentoeletronicolote_documento autorizacao;
            using (var repositorio = new documentoeletronicolote_documentoRepositorio(pTransacao.getContext()))
            {
                // Among rows of document type 6 with this key, only those with a protocol number
                // count, and the latest dtautorizacao wins when there are several.
                autorizacao = repositorio.Get(x => x.tipodocumento == 6 && x.chaveacesso == pConhecimento.chaveacessocte)
                    .Where(x => x.numeroprotocolo != null).OrderByDescending(x => x.dtautorizacao).FirstOrDefault();
            }
            if (autorizacao == null)
            {
                throw new InvalidOperationException(string.Format("CT-e {0} sem protocolo de autorização.", pConhecimento.chaveacessocte));
            }

            var detalhe = new XmlDocument();
            // The detail is serialized, passed through RemoveDefaultNamespaces and reloaded, so
            // its root element can become the Any content of detEvento.
            detalhe.LoadXml(Util.Helpers.Xml.RemoveDefaultNamespaces(new evCancCTe
            {
                descEvento = "Cancelamento",
                nProt = autorizacao.numeroprotocolo.ToString(),
                xJust = pDocEventoReg.descricaoevento
            }.Serialize()));

            var evento = new TEvento
            {
                versao = pDocumentoEletronico.versaolayout,
                infEvento = new TEventoInfEvento
                {
                    Id = string.Format("ID{0}{1}{2:000}", pDocEventoReg.documentoeletronicoevento, pConhecimento.chaveacessocte, pDocEventoReg.sequenciaevento),
                    cOrgao = pDocumentoEletronico.codigoibgeufemissor,
                    tpAmb = pDocumentoEletronico.ambienteemissao == 1 ? TAmb.Item1 : TAmb.Item2,
                    CNPJ = pConhecimento.chaveacessocte.Substring(6, 14),
                    chCTe = pConhecimento.chaveacessocte,
                    dhEvento = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:sszzz"),
                    tpEvento = pDocEventoReg.documentoeletronicoevento.ToString(),
                    nSeqEvento = pDocEventoReg.sequenciaevento.ToString(),
                    detEvento = new TEventoInfEventoDetEvento { versaoEvento = pDocumentoEletronico.versaolayout, Any = detalhe.DocumentElement }
                }
            };

            var documento = new XmlDocument();
            documento.LoadXml(Util.Helpers.Xml.RemoveDefaultNamespaces(evento.Serialize()));
            return documento;
        }
    }
}
