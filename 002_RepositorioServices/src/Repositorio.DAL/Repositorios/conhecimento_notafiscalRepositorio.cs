/*
 * Repository for conhecimento_notafiscal rows. No queries are added, only the default and
 * DbContext-forwarding constructors.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class conhecimento_notafiscalRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.conhecimento_notafiscal>
    {
        public conhecimento_notafiscalRepositorio()
        {
        }

        public conhecimento_notafiscalRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
