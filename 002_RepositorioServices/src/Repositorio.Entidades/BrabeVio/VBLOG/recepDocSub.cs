using System;

namespace Repositorio.Entidades.BrabeVio.VBLOG
{
    public class recepDocSub
    {
        public string versao { get; set; }
        public Repositorio.Entidades.BrabeVio.DTO.Autentic Autentic { get; set; }
        public Repositorio.Util.ControlUpLoadCTe Control { get; set; }

        public object Serialize()
        {
            throw new NotImplementedException();
        }
    }
}
