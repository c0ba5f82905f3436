using System;

namespace Repositorio.Services.BrabeVio.Util
{
    public class Arquivo
    {
        public static void CreateFolder(string pLocTemp)
        {
            throw new NotImplementedException();
        }

        public static void ExcluirArquivo(string p1)
        {
            throw new NotImplementedException();
        }

        public static void DescompactarZip(string p1, string pLocTemp)
        {
            throw new NotImplementedException();
        }
    }
}
