/*
 * Repository for empresa, built from a DbContext or a log callback. Its one lookup passes group
 * and then company as the composite key to the base Find.
 */
using System.Data.Entity;
using Repositorio.DAL.Repositorios.Base;
using Repositorio.Entidades.Repositorios;

namespace Repositorio.DAL.Repositorios
{
    public class empresaRepositorio : RepositorioBase<empresa>
    {
        public empresaRepositorio(DbContext pContexto)
            : base(pContexto)
        {
        }

        public empresaRepositorio(System.Action<string> pProcedureLog)
            : base(pProcedureLog)
        {
        }

        public empresa BuscarByPK(int pGrupo, int pEmpresa)
        {
            return Find(pGrupo, pEmpresa);
        }
    }
}
