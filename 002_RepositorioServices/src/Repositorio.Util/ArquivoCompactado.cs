using System;
using System.Collections.Generic;

namespace Repositorio.Util
{
    public class ArquivoCompactado
    {
        public static byte[] CompressGZip(string pOuterXml)
        {
            throw new NotImplementedException();
        }

        public static byte[] CompressZip(List<ArquivoParaCompactar> pArquivosParaCompactar)
        {
            throw new NotImplementedException();
        }
    }
}
