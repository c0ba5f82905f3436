/*
 * Repository for orgaoexpedidoridentidade entities whose only addition over RepositorioBase is
 * SelectById.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class orgaoexpedidoridentidadeRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.orgaoexpedidoridentidade>
    {
        public orgaoexpedidoridentidadeRepositorio()
        {
        }

        public orgaoexpedidoridentidadeRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        /// <summary>
        /// Passes pId straight to the base Find, so a missing id yields whatever Find returns for
        /// it.
        /// </summary>
        public Repositorio.Entidades.Repositorios.orgaoexpedidoridentidade SelectById(long pId)
        {
            return Find(pId);
        }
    }
}
