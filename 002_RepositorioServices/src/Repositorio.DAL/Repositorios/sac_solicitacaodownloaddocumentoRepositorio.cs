/*
 * Repository for sac_solicitacaodownloaddocumento entities with no members of its own. It can be
 * built without arguments or around a caller-supplied DbContext.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class sac_solicitacaodownloaddocumentoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.sac_solicitacaodownloaddocumento>
    {
        public sac_solicitacaodownloaddocumentoRepositorio()
        {
        }

        public sac_solicitacaodownloaddocumentoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
