/*
 * Repository for editipo_registro with no logic of its own: a parameterless constructor and one
 * that forwards a DbContext to RepositorioBase.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class editipo_registroRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.editipo_registro>
    {
        public editipo_registroRepositorio()
        {
        }

        public editipo_registroRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
