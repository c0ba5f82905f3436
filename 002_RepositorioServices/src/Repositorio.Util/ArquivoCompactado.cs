using System;
using System.Collections.Generic;

namespace Repositorio.Util
{
    public class ArquivoCompactado
    {
        /// <summary>
        /// Texto em UTF-8 compactado em GZip.
        /// </summary>
        public static byte[] CompressGZip(string pTexto)
        {
            using (var memoria = new System.IO.MemoryStream())
            {
                using (var gzip = new System.IO.Compression.GZipStream(memoria, System.IO.Compression.CompressionMode.Compress))
                {
                    byte[] dados = System.Text.Encoding.UTF8.GetBytes(pTexto);
                    gzip.Write(dados, 0, dados.Length);
                }
                return memoria.ToArray();
            }
        }

        public static byte[] CompressZip(List<ArquivoParaCompactar> pArquivosParaCompactar)
        {
            throw new NotImplementedException();
        }
    }
}
