using System;
using System.IO;
using System.Linq;
using Renci.SshNet;

namespace Repositorio.Util
{
    /// <summary>
    /// Conta SFTP (SSH.NET): conecta no construtor e grava, mede e exclui arquivos na pasta da conta.
    /// </summary>
    public class SFTPHelper
    {
        private readonly SftpClient cliente;
        private readonly string cCaminhoPasta;

        /// <param name="pServidor">Servidor, ou o endereço do arquivo (ftp://servidor/arquivo), de que vale o servidor.</param>
        /// <param name="pIsActiveDirectory">Conta de domínio: a senha é dada também por keyboard-interactive.</param>
        public SFTPHelper(string pServidor, string pLogin, string pSenha, string pPorta, string pCaminhoPasta, bool pIsActiveDirectory = false)
        {
            var porta = string.IsNullOrEmpty(pPorta) ? 22 : Convert.ToInt32(pPorta);
            AuthenticationMethod autenticacao = new PasswordAuthenticationMethod(pLogin, pSenha);
            if (pIsActiveDirectory)
            {
                var interativa = new KeyboardInteractiveAuthenticationMethod(pLogin);
                interativa.AuthenticationPrompt += (remetente, e) => e.Prompts.ToList().ForEach(x => x.Response = pSenha);
                autenticacao = interativa;
            }
            cliente = new SftpClient(new ConnectionInfo(pServidor.Contains("://") ? new Uri(pServidor).Host : pServidor, porta, pLogin, autenticacao));
            cliente.Connect();
            cCaminhoPasta = pCaminhoPasta ?? "";
        }

        public void upload(string pNomeArquivo, Stream pArquivo)
        {
            cliente.UploadFile(pArquivo, Caminho(pNomeArquivo), true);
        }

        /// <summary>
        /// Tamanho do arquivo gravado, ou -1 quando não existir.
        /// </summary>
        public long buscaTamanhoArquivo(string pNomeArquivo)
        {
            return cliente.Exists(Caminho(pNomeArquivo)) ? cliente.GetAttributes(Caminho(pNomeArquivo)).Size : -1;
        }

        public void deleteFile(string pNomeArquivo)
        {
            cliente.DeleteFile(Caminho(pNomeArquivo));
        }

        public void desconecta()
        {
            cliente.Dispose();
        }

        private string Caminho(string pNomeArquivo)
        {
            return cCaminhoPasta.Length == 0 ? pNomeArquivo : cCaminhoPasta.TrimEnd('/') + "/" + pNomeArquivo;
        }
    }
}
