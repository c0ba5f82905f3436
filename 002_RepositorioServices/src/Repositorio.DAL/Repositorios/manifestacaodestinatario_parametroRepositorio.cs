/*
 * Repository for manifestacaodestinatario_parametro with nothing but constructors: one
 * parameterless, one forwarding a DbContext, and one forwarding an Action<string> as
 * pProcedureLog. All other behaviour comes from RepositorioBase.
 */
using Repositorio.DAL.Repositorios.Base;
using System;

namespace Repositorio.DAL.Repositorios
{
    public class manifestacaodestinatario_parametroRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.manifestacaodestinatario_parametro>
    {
        public manifestacaodestinatario_parametroRepositorio()
        {
        }

        public manifestacaodestinatario_parametroRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public manifestacaodestinatario_parametroRepositorio(Action<string> pProcedureLog)
            : base(pProcedureLog)
        {
        }
    }
}
