/*
 * Repository for marcaveiculo entities with no members of its own; every query and save comes from
 * RepositorioBase.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class marcaveiculoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.marcaveiculo>
    {
        public marcaveiculoRepositorio()
        {
        }

        public marcaveiculoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
