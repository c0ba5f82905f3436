using System;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    public class TRetCTe
    {
        public TProtCTe protCTe { get; set; }
        public string cStat { get; set; }
        public string xMotivo { get; set; }
        public string versao { get; set; }
        public string tpAmb { get; set; }
        public string cUF { get; set; }
        public string verAplic { get; set; }

        public static TRetCTe Deserialize(string p1)
        {
            throw new NotImplementedException();
        }

        public object Serialize()
        {
            throw new NotImplementedException();
        }
    }
}
