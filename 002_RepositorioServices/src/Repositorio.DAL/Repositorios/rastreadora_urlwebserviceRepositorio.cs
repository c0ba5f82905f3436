/*
 * Repository for rastreadora_urlwebservice entities that adds nothing to RepositorioBase. It can
 * be built without arguments or around a DbContext.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class rastreadora_urlwebserviceRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.rastreadora_urlwebservice>
    {
        public rastreadora_urlwebserviceRepositorio()
        {
        }

        public rastreadora_urlwebserviceRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
