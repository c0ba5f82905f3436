/*
 * Maps a pre-invoice XML onto classes for XmlSerializer and extracts it from a larger reply.
 * Deserialize loads the text into an XmlDocument and takes the DT_RecebePreFaturaDados element,
 * either as the root or as a direct child of it. It then deserializes that element's outer XML,
 * yielding the items with their transport freight and referenced fiscal documents.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Repositorio.Entidades.SolreZo.AvaImportacao.ImportacaoPreFatura.Belnenor
{
    /// <summary>
    /// Pré-fatura recebida da Belnenor: o primeiro DT_RecebePreFaturaDados do retorno serializado.
    /// </summary>
    [XmlRoot("DT_RecebePreFaturaDados")]
    public class PreFatura
    {
        [XmlArray("itens"), XmlArrayItem("DT_RecebePreFaturaDadosItens")]
        public List<PreFaturaItem> Itens { get; set; }
        [XmlElement("dataPreFatura")]
        public DateTime? DataPreFatura { get; set; }

        public static PreFatura Deserialize(string pOuterXml)
        {
            XmlDocument doc = new XmlDocument();
            // A null resolver stops the load from fetching external DTDs or entities.
            doc.XmlResolver = null;
            doc.LoadXml(pOuterXml);
            // The root is matched by local name, but the child path is an unprefixed XPath that
            // matches only a child with no namespace. If neither matches, dados is null and the
            // next line throws.
            XmlNode dados = doc.DocumentElement.LocalName == "DT_RecebePreFaturaDados" ? doc.DocumentElement : doc.DocumentElement.SelectSingleNode("DT_RecebePreFaturaDados");
            return (PreFatura)new XmlSerializer(typeof(PreFatura)).Deserialize(new StringReader(dados.OuterXml));
        }
    }

    public class PreFaturaItem
    {
        [XmlElement("serieDocFiscal")]
        public string SerieDocFiscal { get; set; }
        [XmlElement("numeroDocFiscal")]
        public string NumeroDocFiscal { get; set; }
        [XmlElement("dataDocFiscal")]
        public DateTime? DataDocFiscal { get; set; }
        [XmlElement("chaveCTe")]
        public string ChaveCTe { get; set; }
        [XmlElement("transporte")]
        public PreFaturaTransporte Transporte { get; set; }
        [XmlArray("docFiscalRef"), XmlArrayItem("DT_RecebePreFaturaDadosItensDocFiscalRef")]
        public List<PreFaturaDocFiscalRef> DocFiscalRef { get; set; }
    }

    public class PreFaturaTransporte
    {
        /// <summary>
        /// This decimal is not nullable, so a missing valorFrete reads as 0.
        /// </summary>
        [XmlElement("valorFrete")]
        public decimal ValorFrete { get; set; }
    }

    public class PreFaturaDocFiscalRef
    {
        [XmlElement("serie")]
        public string Serie { get; set; }
        [XmlElement("numero")]
        public string Numero { get; set; }
        [XmlElement("dataEmissao")]
        public DateTime? DataEmissao { get; set; }
        [XmlElement("chaveNFeCTe")]
        public string ChaveNFeCTe { get; set; }
    }
}
