/*
 * Repository for valepedagio_parametro entities that adds nothing to RepositorioBase. It can be
 * built without arguments or around a DbContext.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class valepedagio_parametroRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.valepedagio_parametro>
    {
        public valepedagio_parametroRepositorio()
        {
        }

        public valepedagio_parametroRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
