/*
 * Repository for filaxmldistribuicao with no logic of its own; both constructors only forward to
 * RepositorioBase.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class filaxmldistribuicaoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.filaxmldistribuicao>
    {
        public filaxmldistribuicaoRepositorio()
        {
        }

        public filaxmldistribuicaoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
