using Repositorio.DAL.Repositorios.Base;
using System;
using System.Collections.Generic;

namespace Repositorio.DAL.Repositorios
{
    public class ediprogramacao_logRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.ediprogramacao_log>
    {
        public ediprogramacao_logRepositorio()
        {
        }

        public ediprogramacao_logRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public ediprogramacao_logRepositorio(Action<string> pProcedureLog)
            : base(pProcedureLog)
        {
        }

        public void insereListaRegistroLog(IList<Repositorio.Services.AvaImportEdi.EdiProgramacao_Log> pRetorno)
        {
            throw new NotImplementedException();
        }
    }
}
