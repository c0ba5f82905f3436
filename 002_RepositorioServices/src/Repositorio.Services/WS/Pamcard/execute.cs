/*
 * Wrapper element for the execute call, holding the request as an unqualified arg0 element.
 */
using System.Xml.Serialization;

namespace Repositorio.Services.WS.Pamcard
{
    [XmlType(Namespace = WSTransacional.Namespace)]
    public class execute
    {
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public requestTO arg0 { get; set; }
    }
}
