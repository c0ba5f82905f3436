using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Repositorio.DAL.ADO.Base
{
    /// <summary>
    /// Origem dos arquivos de uma programação de EDI (pasta ou FTP): traz os arquivos para a pasta de trabalho da
    /// programação, lista os que estão nela e, depois de importados, os move para a pasta de backup.
    /// </summary>
    public abstract class ProcessamentoEDI
    {
        /// <summary>
        /// Traz os arquivos da origem para pDiretorioDestino/pSubPasta e devolve essa pasta.
        /// </summary>
        public abstract string moveEDI(string pDiretorioOrigem, string pDiretorioDestino, string pSubPasta);

        /// <summary>
        /// Arquivos que aguardam importação na pasta.
        /// </summary>
        public IList<FileInfo> getPendente(string pDiretorio)
        {
            return new DirectoryInfo(pDiretorio).GetFiles().OrderBy(x => x.Name).ToList();
        }

        /// <summary>
        /// Move o arquivo importado para a pasta de backup (criada quando não existir), substituindo um de mesmo nome.
        /// </summary>
        public static void moveEDIBackup(FileInfo pArquivo, string pDiretorioDestino, string pDiretorioBackup)
        {
            Directory.CreateDirectory(pDiretorioBackup);
            string destino = Path.Combine(pDiretorioBackup, pArquivo.Name);
            File.Delete(destino);
            File.Move(Path.Combine(pDiretorioDestino, pArquivo.Name), destino);
        }
    }
}
