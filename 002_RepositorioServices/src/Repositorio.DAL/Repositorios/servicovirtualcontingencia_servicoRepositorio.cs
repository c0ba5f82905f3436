/*
 * Repository for servicovirtualcontingencia_servico entities with no members of its own. It can be
 * built without arguments or around a caller-supplied DbContext.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class servicovirtualcontingencia_servicoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.servicovirtualcontingencia_servico>
    {
        public servicovirtualcontingencia_servicoRepositorio()
        {
        }

        public servicovirtualcontingencia_servicoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
