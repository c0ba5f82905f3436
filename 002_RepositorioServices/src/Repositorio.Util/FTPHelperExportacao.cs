using System;
using System.Linq;
using FluentFTP;

namespace Repositorio.Util
{
    /// <summary>
    /// Conta FTP da exportação de arquivos (FluentFTP): grava, lista e exclui arquivos na pasta da conta.
    /// </summary>
    public class FTPHelperExportacao
    {
        private readonly FtpClient cliente;
        private readonly string cCaminhoPasta;

        /// <param name="pModoPassivo">Conexão de dados passiva (senão, ativa).</param>
        public FTPHelperExportacao(string pFtpservidor, string pFtpusuario, string pFtpsenha, string pFtpporta, string pFtpcaminhopasta, bool pModoPassivo)
        {
            cliente = new FtpClient(pFtpservidor, pFtpusuario, pFtpsenha, string.IsNullOrEmpty(pFtpporta) ? 21 : Convert.ToInt32(pFtpporta));
            cliente.Config.DataConnectionType = pModoPassivo ? FtpDataConnectionType.AutoPassive : FtpDataConnectionType.AutoActive;
            cCaminhoPasta = (pFtpcaminhopasta ?? "").TrimEnd('/');
        }

        public void uploadByteArray(string pNomeArquivo, byte[] pArquivo)
        {
            Conectar();
            if (cliente.UploadBytes(pArquivo, Caminho(pNomeArquivo)) != FtpStatus.Success)
            {
                throw new Exception(string.Format("O servidor FTP recusou o arquivo {0}.", Caminho(pNomeArquivo)));
            }
        }

        /// <summary>
        /// Arquivo da pasta (pSubPasta, dentro da pasta da conta) com o nome informado, sem distinguir maiúsculas;
        /// Size fica -1 quando não existir.
        /// </summary>
        public FtpListItem listarArquivoDetalhe(string pSubPasta, string pNomeArquivo)
        {
            Conectar();
            string pasta = string.IsNullOrEmpty(pSubPasta) ? (cCaminhoPasta.Length == 0 ? "/" : cCaminhoPasta) : Caminho(pSubPasta);
            return cliente.GetListing(pasta).FirstOrDefault(x => string.Equals(x.Name, pNomeArquivo, StringComparison.OrdinalIgnoreCase))
                ?? new FtpListItem { Size = -1 };
        }

        public void deleteFile(string pNomeArquivo)
        {
            Conectar();
            cliente.DeleteFile(Caminho(pNomeArquivo));
        }

        private void Conectar()
        {
            if (!cliente.IsConnected)
            {
                cliente.Connect();
            }
        }

        private string Caminho(string pNomeArquivo)
        {
            return cCaminhoPasta.Length == 0 ? pNomeArquivo : cCaminhoPasta + "/" + pNomeArquivo;
        }
    }
}
