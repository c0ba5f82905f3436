/*
 * Repository for gerenciamentoservico_parametro with no queries of its own. It has three
 * constructors, taking nothing, a DbContext, or an Action<string>; the last two hand their
 * argument straight to RepositorioBase, the Action<string> as pProcedureLog.
 */
using System;
using System.Data.Entity;
using Repositorio.DAL.Repositorios.Base;
using Repositorio.Entidades.Repositorios;

namespace Repositorio.DAL.Repositorios
{
    public class gerenciamentoservico_parametroRepositorio : RepositorioBase<gerenciamentoservico_parametro>
    {
        public gerenciamentoservico_parametroRepositorio()
        {
        }

        public gerenciamentoservico_parametroRepositorio(DbContext pContexto)
            : base(pContexto)
        {
        }

        public gerenciamentoservico_parametroRepositorio(Action<string> pProcedureLog)
            : base(pProcedureLog)
        {
        }
    }
}
