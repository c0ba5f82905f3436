/*
 * Repository over integracaomercadolivre_detalhe with no queries of its own. It is constructed
 * either bare or with a DbContext passed straight to RepositorioBase.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class integracaomercadolivre_detalheRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.integracaomercadolivre_detalhe>
    {
        public integracaomercadolivre_detalheRepositorio()
        {
        }

        public integracaomercadolivre_detalheRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
