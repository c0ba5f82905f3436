/*
 * Typed repository for integracaocyvelor with no queries of its own. It can be constructed bare or
 * around a DbContext forwarded to RepositorioBase.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class integracaocyvelorRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.integracaocyvelor>
    {
        public integracaocyvelorRepositorio()
        {
        }

        public integracaocyvelorRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
