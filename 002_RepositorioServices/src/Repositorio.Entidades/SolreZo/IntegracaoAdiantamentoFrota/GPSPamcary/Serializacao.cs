using System;

namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.GPSPamcary
{
    public class Serializacao
    {
        public static string Serialize(object pExecute, string[] pAppendContentLate)
        {
            throw new NotImplementedException();
        }

        public static object Serialize(object pArquivoEnvio)
        {
            throw new NotImplementedException();
        }
    }
}
