/*
 * Repository for arquivodigital with three constructors: the base default, a supplied DbContext,
 * or an Action<string> procedure-log callback handed to the base.
 */
using Repositorio.DAL.Repositorios.Base;
using System;

namespace Repositorio.DAL.Repositorios
{
    public class arquivodigitalRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.arquivodigital>
    {
        public arquivodigitalRepositorio()
        {
        }

        public arquivodigitalRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public arquivodigitalRepositorio(Action<string> pProcedureLog)
            : base(pProcedureLog)
        {
        }
    }
}
