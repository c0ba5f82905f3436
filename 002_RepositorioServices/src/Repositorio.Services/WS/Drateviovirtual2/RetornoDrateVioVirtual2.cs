/*
 * Batch reply of the DrateVioVirtual2 send and receipt operations, holding type, group, company,
 * state, lot number, processing situation and message, and deserialized in that service's
 * namespace.
 */
using System.Xml.Serialization;

namespace Repositorio.Services.WS.Drateviovirtual2
{
    [XmlType(Namespace = "http://services.example/ediws")]
    public class RetornoDrateVioVirtual2
    {
        public TipoDocumento TipoDocumento { get; set; }
        public int Grupo { get; set; }
        public int Empresa { get; set; }
        public string UF { get; set; }
        public long NumeroLote { get; set; }
        public SituacaoProcessamento SituacaoProcessamento { get; set; }
        public string Mensagem { get; set; }
    }
}
