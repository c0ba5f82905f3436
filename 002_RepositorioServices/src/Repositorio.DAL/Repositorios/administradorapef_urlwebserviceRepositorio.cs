/*
 * Plain repository over administradorapef_urlwebservice. Every operation comes from
 * RepositorioBase, and the constructors only choose between its default setup and a supplied
 * DbContext.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class administradorapef_urlwebserviceRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.administradorapef_urlwebservice>
    {
        public administradorapef_urlwebserviceRepositorio()
        {
        }

        public administradorapef_urlwebserviceRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
