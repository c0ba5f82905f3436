/*
 * Typed repository for integracaofusion_entrega that relies entirely on RepositorioBase, with a
 * parameterless constructor and one that forwards a caller's DbContext.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class integracaofusion_entregaRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.integracaofusion_entrega>
    {
        public integracaofusion_entregaRepositorio()
        {
        }

        public integracaofusion_entregaRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
