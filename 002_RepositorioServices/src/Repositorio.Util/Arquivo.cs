using System;
using System.IO;

namespace Repositorio.Util
{
    /// <summary>
    /// Operações com arquivos em disco.
    /// </summary>
    public static class Arquivo
    {
        /// <summary>
        /// Acrescenta uma linha ao arquivo pNomeArquivo da pasta pCaminho (criados quando não existirem).
        /// </summary>
        public static void GravarArquivo(string pCaminho, string pNomeArquivo, string pTexto)
        {
            // Does nothing when the folder already exists, so it can run on every call.
            Directory.CreateDirectory(pCaminho);
            // Appends and never overwrites. The newline goes after the text, so each call adds
            // exactly one line.
            File.AppendAllText(Path.Combine(pCaminho, pNomeArquivo), pTexto + Environment.NewLine);
        }

        /// <summary>
        /// Grava o conteúdo no arquivo, substituindo o que houver; retorna false se não foi possível gravar.
        /// </summary>
        public static bool gravarArquivo(string pArquivo, byte[] pConteudo)
        {
            // WriteAllBytes creates the file or truncates an existing one. Only IOException
            // becomes false; an access or path error still throws.
            try
            {
                File.WriteAllBytes(pArquivo, pConteudo);
                return true;
            }
            catch (IOException)
            {
                return false;
            }
        }

        /// <summary>
        /// Exclui o arquivo quando existir.
        /// </summary>
        public static void excluirArquivo(string pArquivo)
        {
            // Lowercase alias with the same behaviour as ExcluirArquivo.
            ExcluirArquivo(pArquivo);
        }

        /// <summary>
        /// Conteúdo do arquivo.
        /// </summary>
        public static byte[] BuscaArquivoByte(string pArquivo)
        {
            // Reads the whole file into memory. A missing file throws instead of returning null.
            return File.ReadAllBytes(pArquivo);
        }

        /// <summary>
        /// Bytes (UTF-8) do texto.
        /// </summary>
        public static byte[] generateByteFromString(string pTexto)
        {
            // A null pTexto throws ArgumentNullException.
            return System.Text.Encoding.UTF8.GetBytes(pTexto);
        }

        /// <summary>
        /// Indica se a pasta existe.
        /// </summary>
        public static bool ExisteDiretorio(string pCaminho)
        {
            return Directory.Exists(pCaminho);
        }

        /// <summary>
        /// Grava o conteúdo do stream no arquivo, substituindo o que houver; retorna false se não foi possível gravar.
        /// </summary>
        public static bool gravarArquivo(string pArquivo, Stream pConteudo)
        {
            try
            {
                // File.Create truncates an existing file first.
                using (var arquivo = File.Create(pArquivo))
                {
                    // Copies from the stream's current position. A stream already read to its end
                    // produces an empty file.
                    pConteudo.CopyTo(arquivo);
                }
                return true;
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                return false;
            }
        }

        /// <summary>
        /// Tamanho do arquivo em bytes, ou -1 quando não existir.
        /// </summary>
        public static long tamanhoArquivo(string pArquivo)
        {
            // -1 tells a missing file apart from an empty one, whose length is 0.
            return File.Exists(pArquivo) ? new FileInfo(pArquivo).Length : -1;
        }

        /// <summary>
        /// Stream em memória com o conteúdo.
        /// </summary>
        public static Stream generateStreamFromByte(byte[] pConteudo)
        {
            // The stream wraps the array without copying it, so later changes to pConteudo show
            // through. The stream cannot grow.
            return new MemoryStream(pConteudo);
        }

        /// <summary>
        /// Cria a pasta (e as pastas acima dela) quando não existir.
        /// </summary>
        public static void CreateFolder(string pCaminho)
        {
            Directory.CreateDirectory(pCaminho);
        }

        /// <summary>
        /// Exclui o arquivo quando existir; retorna false se não foi possível excluir.
        /// </summary>
        public static bool TryDeleteFile(string pArquivo)
        {
            try
            {
                // File.Delete does not throw for a missing file in an existing folder, so that
                // returns true. A missing folder raises DirectoryNotFoundException, which is an
                // IOException, so that returns false.
                File.Delete(pArquivo);
                return true;
            }
            catch (IOException)
            {
                return false;
            }
        }

        /// <summary>
        /// Exclui a pasta com todo o seu conteúdo, quando existir.
        /// </summary>
        public static void ExcluirDiretorio(string pCaminho)
        {
            if (Directory.Exists(pCaminho))
            {
                // Recursive: removes all files and subfolders as well.
                Directory.Delete(pCaminho, true);
            }
        }

        /// <summary>
        /// Exclui o arquivo quando existir.
        /// </summary>
        public static void ExcluirArquivo(string pArquivo)
        {
            // The check lets a missing file pass silently. A file that is in use still throws.
            if (File.Exists(pArquivo))
            {
                File.Delete(pArquivo);
            }
        }

        /// <summary>
        /// Indica se o arquivo existe.
        /// </summary>
        public static bool ExisteArquivo(string pArquivo)
        {
            return File.Exists(pArquivo);
        }

        /// <summary>
        /// Copia o arquivo, substituindo o destino.
        /// </summary>
        public static void CopiarArquivo(string pOrigem, string pDestino)
        {
            // true overwrites pDestino. The destination folder must already exist.
            File.Copy(pOrigem, pDestino, true);
        }

        /// <summary>
        /// Compacta (ZIP) o conteúdo da pasta no arquivo, com a própria pasta na raiz quando pIncluirDiretorioBase.
        /// </summary>
        public static void CompactarZip(string pArquivoZip, string pPasta, bool pIncluirDiretorioBase)
        {
            // Creates the zip's folder first. CreateFromDirectory throws if pArquivoZip already
            // exists.
            Directory.CreateDirectory(Path.GetDirectoryName(pArquivoZip));
            // With pIncluirDiretorioBase, entries start with the folder name, e.g. "notas/a.xml"
            // instead of "a.xml".
            System.IO.Compression.ZipFile.CreateFromDirectory(pPasta, pArquivoZip, System.IO.Compression.CompressionLevel.Optimal, pIncluirDiretorioBase);
        }

        /// <summary>
        /// Extrai o conteúdo do arquivo zip na pasta de destino, sem subpastas: o arquivo de uma pasta do zip leva o caminho
        /// no nome (pasta_arquivo.xml), para não sobrescrever outro de mesmo nome.
        /// </summary>
        public static void DescompactarZip(string pArquivoZip, string pDestino)
        {
            // Disposing the archive also closes the file stream opened here.
            using (var zip = new System.IO.Compression.ZipArchive(File.OpenRead(pArquivoZip)))
            {
                foreach (var entrada in zip.Entries)
                {
                    // Folder entries have an empty Name. Skipping them leaves only files.
                    if (string.IsNullOrEmpty(entrada.Name))
                    {
                        continue;
                    }
                    using (var origem = entrada.Open())
                    using (var destino = File.Create(Path.Combine(pDestino, entrada.FullName.Replace('/', '_').Replace('\\', '_'))))
                    {
                        origem.CopyTo(destino);
                    }
                }
            }
        }
    }
}
