/*
 * Repository over integracaofusion_carga with no queries of its own. Construct it empty or with a
 * DbContext that is passed to RepositorioBase.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class integracaofusion_cargaRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.integracaofusion_carga>
    {
        public integracaofusion_cargaRepositorio()
        {
        }

        public integracaofusion_cargaRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
