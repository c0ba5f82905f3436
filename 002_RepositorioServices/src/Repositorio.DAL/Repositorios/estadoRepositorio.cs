/*
 * Repository for estado with no logic of its own; both constructors only forward to
 * RepositorioBase.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class estadoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.estado>
    {
        public estadoRepositorio()
        {
        }

        public estadoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
