using System;

namespace Repositorio.Util
{
    public class FTPHelperExportacao
    {
        public FTPHelperExportacao()
        {
        }

        public FTPHelperExportacao(string pFtpservidor, string pFtpusuario, string pFtpsenha, string pFtpporta, string pFtpcaminhopasta, bool p6)
        {
        }

        public void uploadByteArray(string pNovoNomeArquivo, byte[] pArquivo)
        {
            throw new NotImplementedException();
        }

        public object listarArquivoDetalhe(string p1, string p2)
        {
            throw new NotImplementedException();
        }

        public void deleteFile(string pNovoNomeArquivo)
        {
            throw new NotImplementedException();
        }
    }
}
