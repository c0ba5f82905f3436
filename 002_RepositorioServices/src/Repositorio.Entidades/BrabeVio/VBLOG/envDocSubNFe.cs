using System;

namespace Repositorio.Entidades.BrabeVio.VBLOG
{
    public class envDocSubNFe
    {
        public string versao { get; set; }
        public Repositorio.Entidades.BrabeVio.DTO.Autentic Autentic { get; set; }
        public ControlNFe Control { get; set; }

        public object Serialize()
        {
            throw new NotImplementedException();
        }
    }
}
