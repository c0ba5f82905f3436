using System.Collections.Generic;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    public class TEventoInfEvento
    {
        public string nSeqEvento { get; set; }
        public List<object> detEvento { get; set; }
        public string tpEvento { get; set; }
        public string tpAmb { get; set; }
        public long Id { get; set; }
    }
}
