/*
 * Repository for editipo_registro_campo with no logic of its own: a parameterless constructor and
 * one that forwards a DbContext to RepositorioBase.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class editipo_registro_campoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.editipo_registro_campo>
    {
        public editipo_registro_campoRepositorio()
        {
        }

        public editipo_registro_campoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
