/*
 * Builds compressed byte arrays in memory: CompressGZip turns one string into GZip data, and
 * CompressZip packs several ArquivoParaCompactar entries into a ZIP. Nothing is written to disk.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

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
                // Runs after the GZipStream is disposed, which writes the GZip trailer; ToArray
                // still works even though that disposal also closed memoria.
                return memoria.ToArray();
            }
        }

        /// <summary>
        /// Conteúdo de um arquivo ZIP com os arquivos informados (as pastas do nome, separadas por \, viram pastas do ZIP).
        /// </summary>
        public static byte[] CompressZip(List<ArquivoParaCompactar> pArquivosParaCompactar)
        {
            using (var memoria = new MemoryStream())
            {
                // leaveOpen true keeps memoria usable; the archive must be disposed before ToArray
                // so that its central directory gets written.
                using (var zip = new ZipArchive(memoria, ZipArchiveMode.Create, true))
                {
                    foreach (var arquivo in pArquivosParaCompactar)
                    {
                        // Backslashes become forward slashes, so pasta\a.xml turns into the entry
                        // pasta/a.xml; a null nome or conteudo throws here or on the next line.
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
