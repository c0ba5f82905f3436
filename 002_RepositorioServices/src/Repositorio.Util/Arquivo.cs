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
            Directory.CreateDirectory(pCaminho);
            File.AppendAllText(Path.Combine(pCaminho, pNomeArquivo), pTexto + Environment.NewLine);
        }
    }
}
