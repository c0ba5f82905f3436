/*
 * Repository for ediautomatico with no queries of its own; its three constructors forward nothing,
 * a DbContext or a log callback to RepositorioBase.
 */
using Repositorio.DAL.Repositorios.Base;
using System;

namespace Repositorio.DAL.Repositorios
{
    public class ediautomaticoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.ediautomatico>
    {
        public ediautomaticoRepositorio()
        {
        }

        public ediautomaticoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public ediautomaticoRepositorio(Action<string> pProcedureLog)
            : base(pProcedureLog)
        {
        }
    }
}
