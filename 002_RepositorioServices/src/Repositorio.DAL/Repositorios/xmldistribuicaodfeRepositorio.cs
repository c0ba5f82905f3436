/*
 * Repository for xmldistribuicaodfe entities that adds nothing to RepositorioBase. It can be built
 * without arguments or around a DbContext.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class xmldistribuicaodfeRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.xmldistribuicaodfe>
    {
        public xmldistribuicaodfeRepositorio()
        {
        }

        public xmldistribuicaodfeRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
