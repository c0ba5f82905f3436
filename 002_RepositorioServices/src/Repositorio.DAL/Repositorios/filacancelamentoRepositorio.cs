/*
 * Repository for filacancelamento with no logic of its own; both constructors only forward to
 * RepositorioBase.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class filacancelamentoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.filacancelamento>
    {
        public filacancelamentoRepositorio()
        {
        }

        public filacancelamentoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
