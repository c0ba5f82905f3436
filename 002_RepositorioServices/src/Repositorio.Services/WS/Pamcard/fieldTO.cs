/*
 * One key/value pair exchanged with WSTransacional, both written as unqualified child elements
 * named key and value.
 */
using System.Xml.Serialization;

namespace Repositorio.Services.WS.Pamcard
{
    [XmlType(Namespace = WSTransacional.Namespace)]
    public class fieldTO
    {
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string key { get; set; }
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string value { get; set; }
    }
}
