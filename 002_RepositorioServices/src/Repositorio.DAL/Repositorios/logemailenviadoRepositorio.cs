/*
 * Repository for logemailenviado that relies wholly on RepositorioBase, with constructors for no
 * arguments or for a supplied DbContext.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class logemailenviadoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.logemailenviado>
    {
        public logemailenviadoRepositorio()
        {
        }

        public logemailenviadoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
