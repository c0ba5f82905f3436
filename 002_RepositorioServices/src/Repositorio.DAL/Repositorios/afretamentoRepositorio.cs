/*
 * Repository for afretamento entities with no logic of its own. The constructors either use the
 * base default or forward a DbContext.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class afretamentoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.afretamento>
    {
        public afretamentoRepositorio()
        {
        }

        public afretamentoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
