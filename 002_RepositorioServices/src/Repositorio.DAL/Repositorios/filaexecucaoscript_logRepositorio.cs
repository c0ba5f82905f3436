/*
 * Repository for filaexecucaoscript_log with no members of its own; its three constructors forward
 * nothing, a DbContext or a log callback to RepositorioBase.
 */
using Repositorio.DAL.Repositorios.Base;
using System;

namespace Repositorio.DAL.Repositorios
{
    public class filaexecucaoscript_logRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.filaexecucaoscript_log>
    {
        public filaexecucaoscript_logRepositorio()
        {
        }

        public filaexecucaoscript_logRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public filaexecucaoscript_logRepositorio(Action<string> pProcedureLog)
            : base(pProcedureLog)
        {
        }
    }
}
