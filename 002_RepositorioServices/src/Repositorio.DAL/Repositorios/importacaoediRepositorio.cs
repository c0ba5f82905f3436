/*
 * Typed repository for importacaoedi that inherits all access from RepositorioBase and offers
 * constructors taking no arguments or a DbContext.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class importacaoediRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.importacaoedi>
    {
        public importacaoediRepositorio()
        {
        }

        public importacaoediRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
