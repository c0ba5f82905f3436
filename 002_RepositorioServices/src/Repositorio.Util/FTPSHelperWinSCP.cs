using System;
using System.IO;
using WinSCP;

namespace Repositorio.Util
{
    /// <summary>
    /// Envio de arquivo por FTPS com uma sessão WinSCP.
    /// </summary>
    public class FTPSHelperWinSCP
    {
        private readonly SessionOptions opcoes;
        private readonly string cCaminhoPasta;

        /// <param name="pFtpmodocriptografia">"Implicit" para FTPS implícito; qualquer outro valor, explícito.</param>
        /// <param name="pTipoConexao">1 = conexão de dados passiva; senão, ativa.</param>
        public FTPSHelperWinSCP(string pFtpservidor, int pPorta, string pFtpusuario, string pFtpsenha, string pFtpcaminhopasta, string pFtpmodocriptografia, int pTipoConexao)
        {
            opcoes = new SessionOptions
            {
                Protocol = Protocol.Ftp,
                HostName = pFtpservidor,
                PortNumber = pPorta,
                UserName = pFtpusuario,
                Password = pFtpsenha,
                FtpSecure = string.Equals(pFtpmodocriptografia, "Implicit", StringComparison.OrdinalIgnoreCase) ? FtpSecure.Implicit : FtpSecure.Explicit,
                FtpMode = pTipoConexao == 1 ? FtpMode.Passive : FtpMode.Active
            };
            cCaminhoPasta = (pFtpcaminhopasta ?? "").TrimEnd('/');
        }

        /// <summary>
        /// Grava o arquivo na pasta da conta; retorna 1 quando gravado.
        /// </summary>
        public int Upload(byte[] pArquivo, string pNomeArquivo)
        {
            string local = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), pNomeArquivo);
            Directory.CreateDirectory(Path.GetDirectoryName(local));
            try
            {
                File.WriteAllBytes(local, pArquivo);
                using (var sessao = new Session())
                {
                    sessao.Open(opcoes);
                    return sessao.PutFiles(local, (cCaminhoPasta.Length > 0 ? cCaminhoPasta : sessao.HomePath.TrimEnd('/')) + "/").IsSuccess ? 1 : 0;
                }
            }
            finally
            {
                Directory.Delete(Path.GetDirectoryName(local), true);
            }
        }
    }
}
