/*
 * Request body for execute: a context string naming the operation plus the key/value fields, each
 * one serialized as an unqualified fields element.
 */
using System.Xml.Serialization;

namespace Repositorio.Services.WS.Pamcard
{
    [XmlType(Namespace = WSTransacional.Namespace)]
    public class requestTO
    {
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string context { get; set; }
        [XmlElement("fields", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public fieldTO[] fields { get; set; }
    }
}
