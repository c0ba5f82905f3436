/*
 * Binds RepositorioBase to gerardocumentoautomatico_valepedagio without adding queries. The
 * DbContext constructor passes the given context to the base, and the other constructor takes no
 * arguments.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class gerardocumentoautomatico_valepedagioRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.gerardocumentoautomatico_valepedagio>
    {
        public gerardocumentoautomatico_valepedagioRepositorio()
        {
        }

        public gerardocumentoautomatico_valepedagioRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
