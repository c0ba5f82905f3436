/*
 * Repository for produtodistribuicao_licenca entities with no members of its own. It can be built
 * without arguments or around a caller-supplied DbContext.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class produtodistribuicao_licencaRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.produtodistribuicao_licenca>
    {
        public produtodistribuicao_licencaRepositorio()
        {
        }

        public produtodistribuicao_licencaRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
