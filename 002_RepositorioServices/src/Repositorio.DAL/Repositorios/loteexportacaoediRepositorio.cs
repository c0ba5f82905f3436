/*
 * Repository for loteexportacaoedi that adds no queries. Besides the parameterless and DbContext
 * constructors, it can take an Action<string>, passed to RepositorioBase as pProcedureLog, which
 * is why System is imported.
 */
using Repositorio.DAL.Repositorios.Base;
using System;

namespace Repositorio.DAL.Repositorios
{
    public class loteexportacaoediRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.loteexportacaoedi>
    {
        public loteexportacaoediRepositorio()
        {
        }

        public loteexportacaoediRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public loteexportacaoediRepositorio(Action<string> pProcedureLog)
            : base(pProcedureLog)
        {
        }
    }
}
