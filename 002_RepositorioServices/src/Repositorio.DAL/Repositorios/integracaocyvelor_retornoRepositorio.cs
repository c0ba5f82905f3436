/*
 * Repository for integracaocyvelor_retorno that adds no queries. Its three constructors take
 * nothing, a DbContext, or an Action<string> passed to RepositorioBase as pProcedureLog, which is
 * why System is imported.
 */
using Repositorio.DAL.Repositorios.Base;
using System;

namespace Repositorio.DAL.Repositorios
{
    public class integracaocyvelor_retornoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.integracaocyvelor_retorno>
    {
        public integracaocyvelor_retornoRepositorio()
        {
        }

        public integracaocyvelor_retornoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public integracaocyvelor_retornoRepositorio(Action<string> pProcedureLog)
            : base(pProcedureLog)
        {
        }
    }
}
