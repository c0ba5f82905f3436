/*
 * Repository for unidade_parametro entities that adds nothing to RepositorioBase. It can be built
 * without arguments or around a DbContext.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class unidade_parametroRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.unidade_parametro>
    {
        public unidade_parametroRepositorio()
        {
        }

        public unidade_parametroRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
