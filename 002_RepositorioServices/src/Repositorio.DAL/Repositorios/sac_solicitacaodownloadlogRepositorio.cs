/*
 * Repository for sac_solicitacaodownloadlog entities that adds nothing to RepositorioBase. It can
 * be built without arguments or around a DbContext.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class sac_solicitacaodownloadlogRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.sac_solicitacaodownloadlog>
    {
        public sac_solicitacaodownloadlogRepositorio()
        {
        }

        public sac_solicitacaodownloadlogRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
