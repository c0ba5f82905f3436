/*
 * Binds RepositorioBase to integracaoevnera_veiculo with no extra members, offering constructors
 * for no arguments or for a DbContext given to the base.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class integracaoevnera_veiculoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.integracaoevnera_veiculo>
    {
        public integracaoevnera_veiculoRepositorio()
        {
        }

        public integracaoevnera_veiculoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
