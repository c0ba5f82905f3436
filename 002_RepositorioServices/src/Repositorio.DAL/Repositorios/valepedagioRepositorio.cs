/*
 * Repository for valepedagio entities that relies entirely on RepositorioBase, with or without a
 * passed DbContext.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class valepedagioRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.valepedagio>
    {
        public valepedagioRepositorio()
        {
        }

        public valepedagioRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
