using System;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    public class TRetConsSitCTe
    {
        public string cStat { get; set; }
        public string xMotivo { get; set; }
        public object Item { get; set; }
        public string versao { get; set; }
        public string tpAmb { get; set; }
        public string cUF { get; set; }
        public string procEventoCTe { get; set; }

        public static TRetConsSitCTe Deserialize(string p1)
        {
            throw new NotImplementedException();
        }
    }
}
