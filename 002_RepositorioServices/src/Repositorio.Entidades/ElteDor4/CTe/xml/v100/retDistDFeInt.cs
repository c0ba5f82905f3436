using System;

namespace Repositorio.Entidades.ElteDor4.CTe.xml.v100
{
    public class retDistDFeInt
    {
        public string cStat { get; set; }
        public object xMotivo { get; set; }
        public string loteDistDFeInt { get; set; }
        public string ultNSU { get; set; }
        public string maxNSU { get; set; }

        public static retDistDFeInt Deserialize(string pOuterXml)
        {
            throw new NotImplementedException();
        }
    }
}
