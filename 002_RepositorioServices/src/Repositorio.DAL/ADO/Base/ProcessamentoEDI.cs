using System;
using System.Collections.Generic;

namespace Repositorio.DAL.ADO.Base
{
    public class ProcessamentoEDI
    {
        public string moveEDI(object pDiretorioorigemimportacao, object pDiretoriodestino, object p3)
        {
            throw new NotImplementedException();
        }

        public IList<System.IO.FileInfo> getPendente(object pDiretoriodestino)
        {
            throw new NotImplementedException();
        }

        public static void moveEDIBackup(System.IO.FileInfo pFileinfo, object pDiretoriodestino, object pDiretoriobackup)
        {
            throw new NotImplementedException();
        }
    }
}
