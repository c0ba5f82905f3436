/*
 * Repository for ediprogramacao with no members of its own; each of its three constructors only
 * forwards its argument, if any, to RepositorioBase.
 */
using Repositorio.DAL.Repositorios.Base;
using System;

namespace Repositorio.DAL.Repositorios
{
    public class ediprogramacaoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.ediprogramacao>
    {
        public ediprogramacaoRepositorio()
        {
        }

        public ediprogramacaoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public ediprogramacaoRepositorio(Action<string> pProcedureLog)
            : base(pProcedureLog)
        {
        }
    }
}
