/*
 * Repository over integracaoevnera_coleta with all behaviour from RepositorioBase. It is built
 * either with no arguments or with a DbContext forwarded to the base.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class integracaoevnera_coletaRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.integracaoevnera_coleta>
    {
        public integracaoevnera_coletaRepositorio()
        {
        }

        public integracaoevnera_coletaRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
