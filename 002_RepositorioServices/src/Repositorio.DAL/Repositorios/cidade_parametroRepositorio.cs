/*
 * Repository over cidade_parametro rows. Every operation is inherited, and the constructors only
 * choose between the base default and a given DbContext.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class cidade_parametroRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.cidade_parametro>
    {
        public cidade_parametroRepositorio()
        {
        }

        public cidade_parametroRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
