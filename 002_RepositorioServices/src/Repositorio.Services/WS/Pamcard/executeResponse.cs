/*
 * Reply of execute, where each "return" element becomes one fieldTO in the array.
 */
using System.Xml.Serialization;

namespace Repositorio.Services.WS.Pamcard
{
    [XmlType(Namespace = WSTransacional.Namespace)]
    public class executeResponse
    {
        [XmlElement("return", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public fieldTO[] @return { get; set; }
    }
}
