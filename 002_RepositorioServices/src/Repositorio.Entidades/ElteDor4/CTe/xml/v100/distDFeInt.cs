using System;

namespace Repositorio.Entidades.ElteDor4.CTe.xml.v100
{
    public class distDFeInt
    {
        public string Item { get; set; }
        public string versao { get; set; }
        public string tpAmb { get; set; }
        public TCodUfIBGE cUFAutor { get; set; }
        public distDFeIntDistNSU Item1 { get; set; }

        public string Serialize()
        {
            throw new NotImplementedException();
        }
    }
}
