/*
 * Stores a received cancellation XML once per access key, using the caller's transaction context,
 * and logs whether it was added or was already present. Failures are logged as errors and not
 * rethrown, so the caller carries on after a failed save.
 */
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.Maintenance;
using System;
using System.Xml;

namespace Repositorio.Services
{
    public static class XMLCancelamento
    {
        public static void GravarXMLCancelamento(Transacao pTransacao, XmlDocument pXML, string chaveacesso, LogIncluir plog)
        {
            
            try
            {
                using (xmlcancelamentorecebidoRepositorio _xmlrecebidocancelamento = new xmlcancelamentorecebidoRepositorio(pTransacao.getContext()))
                {
                    // A row that already exists for the key keeps its first content, and a
                    // repeated key only logs a warning that includes the new XML.
                    if (_xmlrecebidocancelamento.Find(chaveacesso) == null)
                    {
                        xmlcancelamentorecebido _novo = new xmlcancelamentorecebido();
                        _novo.chaveacesso = chaveacesso;
                        _novo.conteudoxml = pXML.InnerXml;
                        _novo.dtinc = DateTime.Now;

                        _xmlrecebidocancelamento.Adicionar(_novo);
                        // The debug entry is written only after SaveAll returns; if SaveAll
                        // throws, the catch below logs an error instead.
                        _xmlrecebidocancelamento.SaveAll();

                        string messagem = String.Format("Incluindo XML para a chave de acesso: {0}, conteúdo: {1}.", chaveacesso, pXML.InnerXml.ToString());
                        plog.GravarLog(Enums.enuTipoLog.Debug, "Repositorio.Services.XMLCancelamento.GravarXMLCancelamento", messagem);
                    }
                    else
                    {
                        string messagem = String.Format("XML já cadastrado para a chave de acesso: {0}, conteúdo: {1}.", chaveacesso, pXML.InnerXml.ToString());
                        plog.GravarLog(Enums.enuTipoLog.Warning, "Repositorio.Services.XMLCancelamento.GravarXMLCancelamento", messagem);
                    }
                }
            }
            catch (Exception e)
            {
                // The exception is added through the {2} placeholder, which puts its full ToString
                // text into the message.
                string messagem = String.Format("Erro ao gravar XML de cancelamento, para a chave de acesso: {0}, conteúdo: {1} {2}.", chaveacesso, pXML.InnerXml.ToString()
                    , e);
                plog.GravarLog(Enums.enuTipoLog.Error, "Repositorio.Services.XMLCancelamento.GravarXMLCancelamento", messagem);
            }
        }
    }
}
