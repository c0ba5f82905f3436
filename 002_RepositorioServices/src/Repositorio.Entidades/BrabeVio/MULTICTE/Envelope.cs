/*
 * XmlSerializer mapping for the SOAP reply of BuscarCTesPorPeriodo. Envelope and Body live in the
 * SOAP namespace, and everything from the response element down lives in tempuri.org.
 * Deserialization walks Envelope, Body, response and result down to Objeto.Itens, whose entries
 * carry Chave, SituacaoCTeSefaz and XML.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Repositorio.Entidades.BrabeVio.MULTICTE
{
    /// <summary>
    /// Resposta SOAP de BuscarCTesPorPeriodo do MultiCTe.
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
        /// Body's own namespace is the SOAP one, so this override is what lets the serializer match
        /// the tempuri.org response element.
        /// </summary>
        [XmlElement(Namespace = "http://tempuri.org/")]
        public BuscarCTesPorPeriodoResponse BuscarCTesPorPeriodoResponse { get; set; }
    }

    [XmlType(Namespace = "http://tempuri.org/")]
    public class BuscarCTesPorPeriodoResponse
    {
        public BuscarCTesPorPeriodoResult BuscarCTesPorPeriodoResult { get; set; }
    }

    [XmlType(Namespace = "http://tempuri.org/")]
    public class BuscarCTesPorPeriodoResult
    {
        /// <summary>
        /// Parsed as an XML boolean, so only true, false, 1 or 0 are accepted.
        /// </summary>
        public bool Status { get; set; }
        public string Mensagem { get; set; }
        public Objeto Objeto { get; set; }
    }

    [XmlType(Namespace = "http://tempuri.org/")]
    public class Objeto
    {
        /// <summary>
        /// Maps an Itens element that holds repeated CTe children; without this attribute, the
        /// serializer would look for ItemCTe elements instead.
        /// </summary>
        [XmlArrayItem("CTe")]
        public List<ItemCTe> Itens { get; set; }
        public int NumeroTotalDeRegistro { get; set; }
    }

    [XmlType(Namespace = "http://tempuri.org/")]
    public class ItemCTe
    {
        public string Chave { get; set; }
        public string SituacaoCTeSefaz { get; set; }
        public string XML { get; set; }
    }
}
