/*
 * XmlSerializer mapping for the SOAP reply of BuscarMDFesPorPeriodo, laid out like the CT-e
 * envelope. The SOAP namespace covers Envelope and Body, and tempuri.org covers the rest. Each
 * item under Objeto.Itens carries Chave, XMLAutorizacao and XML.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Repositorio.Entidades.BrabeVio.MULTICTE.MDFe
{
    /// <summary>
    /// Resposta SOAP de BuscarMDFesPorPeriodo do MultiCTe.
    /// </summary>
    [XmlRoot("Envelope", Namespace = "http://schemas.xmlsoap.org/soap/envelope/")]
    public class Envelope
    {
        public Body Body { get; set; }
    }

    [XmlType(Namespace = "http://schemas.xmlsoap.org/soap/envelope/")]
    public class Body
    {
        /// <summary>
        /// Without this namespace override, the element would be sought in Body's SOAP namespace
        /// and the response would deserialize as null.
        /// </summary>
        [XmlElement(Namespace = "http://tempuri.org/")]
        public BuscarMDFesPorPeriodoResponse BuscarMDFesPorPeriodoResponse { get; set; }
    }

    [XmlType(Namespace = "http://tempuri.org/")]
    public class BuscarMDFesPorPeriodoResponse
    {
        public BuscarMDFesPorPeriodoResult BuscarMDFesPorPeriodoResult { get; set; }
    }

    [XmlType(Namespace = "http://tempuri.org/")]
    public class BuscarMDFesPorPeriodoResult
    {
        /// <summary>
        /// Read as an XML boolean, so the reply must send true, false, 1 or 0.
        /// </summary>
        public bool Status { get; set; }
        public string Mensagem { get; set; }
        public Objeto Objeto { get; set; }
    }

    [XmlType(Namespace = "http://tempuri.org/")]
    public class Objeto
    {
        /// <summary>
        /// Each child of Itens must be named MDFe; the attribute replaces the default element name
        /// ItemMDFe.
        /// </summary>
        [XmlArrayItem("MDFe")]
        public List<ItemMDFe> Itens { get; set; }
        public int NumeroTotalDeRegistro { get; set; }
    }

    [XmlType(Namespace = "http://tempuri.org/")]
    public class ItemMDFe
    {
        public string Chave { get; set; }
        public string XMLAutorizacao { get; set; }
        public string XML { get; set; }
    }
}
