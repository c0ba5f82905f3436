/*
 * Reply to a CT-e status query, read from a retConsSitCTe root. It holds the status fields, one
 * protocol or cancellation item, and the related events.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// Retorno da consulta da situação do CT-e (retConsSitCTe).
    /// </summary>
    [XmlRoot("retConsSitCTe")]
    public class TRetConsSitCTe : LeiauteCTe<TRetConsSitCTe>
    {
        [XmlAttribute]
        public string versao { get; set; }
        public TAmb tpAmb { get; set; }
        public string verAplic { get; set; }
        public string cStat { get; set; }
        public string xMotivo { get; set; }
        public TCodUfIBGE cUF { get; set; }
        /// <summary>
        /// Item holds whichever of protCTe or retCancCTe the XML carries. Test whether it is
        /// TProtCTe or TRetCancCTe before casting; it is null when neither appears.
        /// </summary>
        [XmlElement("protCTe", typeof(TProtCTe))]
        [XmlElement("retCancCTe", typeof(TRetCancCTe))]
        public object Item { get; set; }
        /// <summary>
        /// Repeated procEventoCTe elements sit inline, with no wrapper element, and each one
        /// becomes one list entry.
        /// </summary>
        [XmlElement("procEventoCTe")]
        public List<TRetConsSitCTeProcEventoCTe> procEventoCTe { get; set; }
    }
}
