/*
 * XmlEnum writes Item1 as the text "1" and Item2 as "2" in XML.
 */
using System.Xml.Serialization;

namespace Repositorio.Services.WS.SolriRa
{
    public enum SituacaoEnvio
    {
        [XmlEnum("1")]
        Item1,
        [XmlEnum("2")]
        Item2
    }
}
