/*
 * Repository for filial_parametro with no logic of its own; both constructors only forward to
 * RepositorioBase.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class filial_parametroRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.filial_parametro>
    {
        public filial_parametroRepositorio()
        {
        }

        public filial_parametroRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
