using System;

namespace Repositorio.Util
{
    public class FTPSHelperWinSCP
    {
        public FTPSHelperWinSCP()
        {
        }

        public FTPSHelperWinSCP(string pFtpservidor, int p2, string pFtpusuario, string pFtpsenha, string pFtpcaminhopasta, string pFtpmodocriptografia, object p7)
        {
        }

        public int Upload(byte[] pArquivo, string pNovoNomeArquivo)
        {
            throw new NotImplementedException();
        }
    }
}
