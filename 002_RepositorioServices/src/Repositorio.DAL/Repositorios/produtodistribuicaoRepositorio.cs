/*
 * Repository for produtodistribuicao entities that adds nothing to RepositorioBase. It can be
 * built with or without a DbContext.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class produtodistribuicaoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.produtodistribuicao>
    {
        public produtodistribuicaoRepositorio()
        {
        }

        public produtodistribuicaoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
