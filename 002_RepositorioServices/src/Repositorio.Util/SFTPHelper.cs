using System;

namespace Repositorio.Util
{
    public class SFTPHelper
    {
        public SFTPHelper()
        {
        }

        public SFTPHelper(string pFtpServerIP, object pFTP_Usuario, object pFTP_Senha, object pFTP_Porta, object pFTP_PastaDestino)
        {
        }

        public SFTPHelper(string pServidor, string pLogin, string pSenha, string pPorta, string pCaminhoPasta, bool pIsActiveDirectory)
        {
        }

        public void upload(string pSNomeArquivoZip, object pObjfile)
        {
            throw new NotImplementedException();
        }

        public void desconecta()
        {
            throw new NotImplementedException();
        }

        public long buscaTamanhoArquivo(string pPatch_file)
        {
            throw new NotImplementedException();
        }

        public void deleteFile(string pPatch_file)
        {
            throw new NotImplementedException();
        }
    }
}
