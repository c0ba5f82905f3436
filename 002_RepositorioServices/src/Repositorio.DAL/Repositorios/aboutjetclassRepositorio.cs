/*
 * Repository for aboutjetclass with no members of its own. Both constructors just defer to
 * RepositorioBase, one with a caller's DbContext.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class aboutjetclassRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.aboutjetclass>
    {
        public aboutjetclassRepositorio()
        {
        }

        public aboutjetclassRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
