using System.Xml.Serialization;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// ICMS da prestação: um dos grupos de situação tributária (tipo TImp).
    /// </summary>
    public class TImp
    {
        [XmlElement("ICMS00", typeof(TImpICMS00))]
        [XmlElement("ICMS20", typeof(TImpICMS20))]
        [XmlElement("ICMS45", typeof(TImpICMS45))]
        [XmlElement("ICMS60", typeof(TImpICMS60))]
        [XmlElement("ICMS90", typeof(TImpICMS90))]
        [XmlElement("ICMSOutraUF", typeof(TImpICMSOutraUF))]
        [XmlElement("ICMSSN", typeof(TImpICMSSN))]
        public object Item { get; set; }
    }
}
