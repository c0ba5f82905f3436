/*
 * Repository for veiculo entities that relies entirely on RepositorioBase, with or without a
 * passed DbContext.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class veiculoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.veiculo>
    {
        public veiculoRepositorio()
        {
        }

        public veiculoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
