/*
 * Plain repository over cadastro_continua. All operations are inherited, and the constructors
 * defer to the base, optionally with a DbContext.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class cadastro_continuaRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.cadastro_continua>
    {
        public cadastro_continuaRepositorio()
        {
        }

        public cadastro_continuaRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
