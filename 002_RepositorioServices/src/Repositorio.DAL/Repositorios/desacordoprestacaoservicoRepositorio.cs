/*
 * Repository for desacordoprestacaoservico rows, with no members beyond constructors that defer to
 * the base.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class desacordoprestacaoservicoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.desacordoprestacaoservico>
    {
        public desacordoprestacaoservicoRepositorio()
        {
        }

        public desacordoprestacaoservicoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
