using System;

namespace Repositorio.Entidades.Procedures.Views
{
    public class Serializacao
    {
        public static object Serialize(object pArquivoEnvio)
        {
            throw new NotImplementedException();
        }
    }
}
