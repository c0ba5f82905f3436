/*
 * Repository for sac_solicitacaodownload entities that adds nothing to RepositorioBase. It can be
 * built without arguments or around a DbContext.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class sac_solicitacaodownloadRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.sac_solicitacaodownload>
    {
        public sac_solicitacaodownloadRepositorio()
        {
        }

        public sac_solicitacaodownloadRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
