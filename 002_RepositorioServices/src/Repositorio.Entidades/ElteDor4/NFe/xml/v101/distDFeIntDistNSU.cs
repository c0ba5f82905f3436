/*
 * Written as the distNSU element of distDFeInt in the NF-e namespace, carrying ultNSU, the last
 * NSU received, as text.
 */
using System.Xml.Serialization;

namespace Repositorio.Entidades.ElteDor4.NFe.xml.v101
{
    [XmlType(AnonymousType = true, Namespace = "http://www.portalfiscal.inf.br/nfe")]
    public class distDFeIntDistNSU
    {
        public string ultNSU { get; set; }
    }
}
