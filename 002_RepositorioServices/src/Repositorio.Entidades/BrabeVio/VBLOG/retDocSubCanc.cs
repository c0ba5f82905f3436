using System;

namespace Repositorio.Entidades.BrabeVio.VBLOG
{
    public class retDocSubCanc
    {
        public string Control { get; set; }
        public string gZip { get; set; }

        public static retDocSubCanc Deserialize(string pXmlRetorno)
        {
            throw new NotImplementedException();
        }
    }
}
