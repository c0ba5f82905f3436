using System;

namespace Repositorio.Entidades.BrabeVio.XML.v2_00
{
    public class Serializacao
    {
        public static object Serialize(object pEnvioWS)
        {
            throw new NotImplementedException();
        }
    }
}
