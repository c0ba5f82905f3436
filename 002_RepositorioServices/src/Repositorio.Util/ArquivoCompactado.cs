using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace Repositorio.Util
{
    public class ArquivoCompactado
    {
        public static byte[] CompressGZip(string pOuterXml)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Conteúdo de um arquivo ZIP com os arquivos informados (as pastas do nome, separadas por \, viram pastas do ZIP).
        /// </summary>
        public static byte[] CompressZip(List<ArquivoParaCompactar> pArquivosParaCompactar)
        {
            using (var memoria = new MemoryStream())
            {
                using (var zip = new ZipArchive(memoria, ZipArchiveMode.Create, true))
                {
                    foreach (var arquivo in pArquivosParaCompactar)
                    {
                        using (var entrada = zip.CreateEntry(arquivo.nome.Replace('\\', '/')).Open())
                        {
                            entrada.Write(arquivo.conteudo, 0, arquivo.conteudo.Length);
                        }
                    }
                }
                return memoria.ToArray();
            }
        }
    }
}
