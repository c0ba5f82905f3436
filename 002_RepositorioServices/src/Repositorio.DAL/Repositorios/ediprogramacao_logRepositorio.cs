/*
 * Repository for EdiProgramacao_Log whose one method stores a whole batch of log entries.
 */
using Repositorio.DAL.Repositorios.Base;
using System;
using System.Collections.Generic;

namespace Repositorio.DAL.Repositorios
{
    public class ediprogramacao_logRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.EdiProgramacao_Log>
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

        /// <summary>
        /// Grava o log de cada arquivo importado pela programação de EDI.
        /// </summary>
        public void insereListaRegistroLog(IList<Repositorio.Entidades.Repositorios.EdiProgramacao_Log> pRetorno)
        {
            // Every entry is added first and all are saved together afterwards. A null list throws
            // here, and an empty one only reaches a SaveAll with nothing added.
            foreach (var item in pRetorno)
            {
                Adicionar(item);
            }
            SaveAll();
        }
    }
}
