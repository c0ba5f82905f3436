/*
 * Moves every file from a source folder into a subfolder of the destination and returns that
 * subfolder's path.
 */
using System.IO;
using Repositorio.DAL.ADO.Base;

namespace Repositorio.Services.AvaImportaNotaFiscalSimples
{
    /// <summary>
    /// Arquivos de EDI deixados numa pasta.
    /// </summary>
    public class EDIArquivo : ProcessamentoEDI
    {
        public override string moveEDI(string pDiretorioOrigem, string pDiretorioDestino, string pSubPasta)
        {
            string pasta = Path.Combine(pDiretorioDestino, pSubPasta);
            Directory.CreateDirectory(pasta);
            foreach (var arquivo in new DirectoryInfo(pDiretorioOrigem).GetFiles())
            {
                // Deleting first lets MoveTo replace a same-named file, since MoveTo throws when
                // the target exists; File.Delete does nothing if the file is missing.
                File.Delete(Path.Combine(pasta, arquivo.Name));
                arquivo.MoveTo(Path.Combine(pasta, arquivo.Name));
            }
            return pasta;
        }
    }
}
