/*
 * Repository for rastreadora_conta entities that adds nothing to RepositorioBase. It can be built
 * without arguments or around a DbContext.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class rastreadora_contaRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.rastreadora_conta>
    {
        public rastreadora_contaRepositorio()
        {
        }

        public rastreadora_contaRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
