using System.Collections.Generic;

namespace Repositorio.Util
{
    public class ControlUpLoadCTe
    {
        public List<grupoDoc> grupoDoc { get; set; }
    }
}
