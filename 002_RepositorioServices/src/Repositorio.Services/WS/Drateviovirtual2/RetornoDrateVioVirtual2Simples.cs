/*
 * Pass/fail reply of most DrateVioVirtual2 operations: a boolean CodigoRetorno plus
 * DescricaoRetorno text.
 */
using System.Xml.Serialization;

namespace Repositorio.Services.WS.Drateviovirtual2
{
    [XmlType(Namespace = "http://services.example/ediws")]
    public class RetornoDrateVioVirtual2Simples
    {
        public bool CodigoRetorno { get; set; }
        public string DescricaoRetorno { get; set; }
    }
}
