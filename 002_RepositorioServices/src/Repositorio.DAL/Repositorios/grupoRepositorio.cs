/*
 * Repository for grupo with no members beyond a parameterless constructor and one that passes a
 * DbContext to RepositorioBase.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class grupoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.grupo>
    {
        public grupoRepositorio()
        {
        }

        public grupoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
