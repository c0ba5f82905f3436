/*
 * Fetches EDI files from an FTP server into a local folder. The constructor stores the connection
 * settings, folder and mask; moveEDI then connects, lists one remote folder, downloads each
 * matching file and deletes it on the server only after that download succeeds. AtendeMascara
 * turns the wildcard mask into a case-insensitive regular expression that filters the names.
 */
using System.IO;
using FluentFTP;
using Repositorio.DAL.ADO.Base;

namespace Repositorio.Entidades.Procedures
{
    /// <summary>
    /// Arquivos de EDI num servidor FTP: os da pasta (com a máscara) são baixados e excluídos do servidor.
    /// </summary>
    public class EDIFTP : ProcessamentoEDI
    {
        private readonly string cServidor;
        private readonly string cUsuario;
        private readonly string cSenha;
        private readonly string cPorta;
        private readonly string cPasta;
        private readonly string cMascara;

        public EDIFTP(string pServidor, string pUsuario, string pSenha, string pPorta, string pPasta, string pMascara)
        {
            cServidor = pServidor;
            cUsuario = pUsuario;
            cSenha = pSenha;
            cPorta = pPorta;
            cPasta = pPasta;
            cMascara = pMascara;
        }

        /// <summary>
        /// Returns the local folder pDiretorioDestino combined with pSubPasta, created first if
        /// absent, which receives the downloaded files.
        /// </summary>
        public override string moveEDI(string pDiretorioOrigem, string pDiretorioDestino, string pSubPasta)
        {
            string pasta = Path.Combine(pDiretorioDestino, pSubPasta);
            Directory.CreateDirectory(pasta);
            // An empty port falls back to 21; a non-numeric port makes int.Parse throw before any
            // connection is made.
            using (var ftp = new FtpClient(cServidor, cUsuario, cSenha, string.IsNullOrEmpty(cPorta) ? 21 : int.Parse(cPorta)))
            {
                ftp.Connect();
                // An empty cPasta lists the root "/"; entries that are not files are skipped
                // below.
                foreach (var item in ftp.GetListing(string.IsNullOrEmpty(cPasta) ? "/" : cPasta))
                {
                    // An empty mask accepts every file name.
                    if (item.Type == FtpObjectType.File && (string.IsNullOrEmpty(cMascara) || AtendeMascara(item.Name)))
                    {
                        // The remote file is deleted only on FtpStatus.Success, so a download that
                        // does not succeed leaves it on the server.
                        if (ftp.DownloadFile(Path.Combine(pasta, item.Name), item.FullName) == FtpStatus.Success)
                            ftp.DeleteFile(item.FullName);
                    }
                }
            }
            return pasta;
        }

        private bool AtendeMascara(string pNome)
        {
            // Example: mask "*.txt" escapes to "\*\.txt" and becomes "^.*\.txt$", which matches
            // "NOTAS.TXT" because case is ignored; "?" matches exactly one character.
            return System.Text.RegularExpressions.Regex.IsMatch(pNome, "^" + System.Text.RegularExpressions.Regex.Escape(cMascara).Replace("\\*", ".*").Replace("\\?", ".") + "$", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        }
    }
}
