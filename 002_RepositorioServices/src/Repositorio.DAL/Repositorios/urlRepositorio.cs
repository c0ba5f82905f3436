/*
 * Repository for url entities that relies entirely on RepositorioBase, with or without a passed
 * DbContext.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class urlRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.url>
    {
        public urlRepositorio()
        {
        }

        public urlRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
