/*
 * Repository for ediautomatico_programacao_parametro that adds no behaviour; its constructors
 * differ only in what they pass to RepositorioBase: nothing, a DbContext, or an Action<string> for
 * logging.
 */
using Repositorio.DAL.Repositorios.Base;
using System;

namespace Repositorio.DAL.Repositorios
{
    public class ediautomatico_programacao_parametroRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.ediautomatico_programacao_parametro>
    {
        public ediautomatico_programacao_parametroRepositorio()
        {
        }

        public ediautomatico_programacao_parametroRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public ediautomatico_programacao_parametroRepositorio(Action<string> pProcedureLog)
            : base(pProcedureLog)
        {
        }
    }
}
