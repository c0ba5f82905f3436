using System;
using FluentFTP;

namespace Repositorio.Util
{
    /// <summary>
    /// Envio de arquivo por FTPS (FluentFTP), com criptografia explícita (AUTH TLS) ou implícita.
    /// </summary>
    public class FTPSHelper
    {
        private readonly string cServidor, cUsuario, cSenha, cCaminhoPasta;
        private readonly int nPorta;
        private readonly FtpEncryptionMode modoCriptografia;

        /// <param name="pFtpmodocriptografia">"Implicit" para FTPS implícito; qualquer outro valor, explícito.</param>
        public FTPSHelper(string pFtpservidor, int pPorta, string pFtpusuario, string pFtpsenha, string pFtpcaminhopasta, string pFtpmodocriptografia)
        {
            cServidor = pFtpservidor;
            nPorta = pPorta;
            cUsuario = pFtpusuario;
            cSenha = pFtpsenha;
            cCaminhoPasta = (pFtpcaminhopasta ?? "").TrimEnd('/');
            modoCriptografia = string.Equals(pFtpmodocriptografia, "Implicit", StringComparison.OrdinalIgnoreCase) ? FtpEncryptionMode.Implicit : FtpEncryptionMode.Explicit;
        }

        /// <summary>
        /// Grava o arquivo na pasta da conta; retorna 1 quando gravado.
        /// </summary>
        public int Upload(byte[] pArquivo, string pNomeArquivo)
        {
            using (var cliente = new FtpClient(cServidor, cUsuario, cSenha, nPorta))
            {
                cliente.Config.EncryptionMode = modoCriptografia;
                cliente.Connect();
                return cliente.UploadBytes(pArquivo, cCaminhoPasta.Length == 0 ? pNomeArquivo : cCaminhoPasta + "/" + pNomeArquivo) == FtpStatus.Success ? 1 : 0;
            }
        }
    }
}
