/*
 * Lot of distributed CT-e documents. Each docZip child element becomes one entry in the array,
 * keeping the order in which the elements appear.
 */
using System.Xml.Serialization;

namespace Repositorio.Entidades.ElteDor4.CTe.xml.v100
{
    [XmlType(AnonymousType = true, Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class retDistDFeIntLoteDistDFeInt
    {
        [XmlElement("docZip")]
        public retDistDFeIntLoteDistDFeIntDocZip[] docZip { get; set; }
    }
}
