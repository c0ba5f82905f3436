/*
 * Carries ultNSU, the last NSU received, as text in the CT-e portalfiscal namespace, for a
 * distribution request.
 */
using System.Xml.Serialization;

namespace Repositorio.Entidades.ElteDor4.CTe.xml.v100
{
    [XmlType(AnonymousType = true, Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class distDFeIntDistNSU
    {
        public string ultNSU { get; set; }
    }
}
