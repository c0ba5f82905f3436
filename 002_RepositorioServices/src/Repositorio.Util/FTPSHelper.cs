using System;

namespace Repositorio.Util
{
    public class FTPSHelper
    {
        public FTPSHelper()
        {
        }

        public FTPSHelper(string pFtpservidor, int p2, string pFtpusuario, string pFtpsenha, string pFtpcaminhopasta, string pFtpmodocriptografia)
        {
        }

        public int Upload(byte[] pArquivo, string pNovoNomeArquivo)
        {
            throw new NotImplementedException();
        }
    }
}
