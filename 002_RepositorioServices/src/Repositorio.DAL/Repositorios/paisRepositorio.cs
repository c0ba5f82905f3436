/*
 * Repository for pais entities that relies entirely on RepositorioBase, with or without a passed
 * DbContext.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class paisRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.pais>
    {
        public paisRepositorio()
        {
        }

        public paisRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
