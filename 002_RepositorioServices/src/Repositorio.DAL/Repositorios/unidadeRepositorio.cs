/*
 * Repository for unidade entities that relies entirely on RepositorioBase, with or without a
 * passed DbContext.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class unidadeRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.unidade>
    {
        public unidadeRepositorio()
        {
        }

        public unidadeRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
