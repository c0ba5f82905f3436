/*
 * Repository for coleta with no members of its own. The constructors just defer to
 * RepositorioBase.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class coletaRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.coleta>
    {
        public coletaRepositorio()
        {
        }

        public coletaRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
