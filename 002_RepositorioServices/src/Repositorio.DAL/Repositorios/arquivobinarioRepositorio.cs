/*
 * Repository for arquivobinario rows. All behaviour is inherited, and the constructors only
 * forward to the base.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class arquivobinarioRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.arquivobinario>
    {
        public arquivobinarioRepositorio()
        {
        }

        public arquivobinarioRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
