/*
 * Repository for veiculo_integracao entities that adds nothing to RepositorioBase. It can be built
 * without arguments or around a DbContext.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class veiculo_integracaoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.veiculo_integracao>
    {
        public veiculo_integracaoRepositorio()
        {
        }

        public veiculo_integracaoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
