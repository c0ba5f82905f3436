using System.Xml;
using System.Xml.Serialization;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// Informações do modal (infModal): o XML do modal.
    /// </summary>
    public class TCTeInfCteInfCTeNormInfModal
    {
        [XmlAttribute]
        public string versaoModal { get; set; }
        [XmlAnyElement]
        public XmlElement Any { get; set; }
    }
}
