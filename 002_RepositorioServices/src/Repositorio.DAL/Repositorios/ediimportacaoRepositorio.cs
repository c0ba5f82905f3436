/*
 * Repository for ediimportacao that adds nothing beyond RepositorioBase; one constructor takes no
 * arguments and one takes a DbContext.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class ediimportacaoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.ediimportacao>
    {
        public ediimportacaoRepositorio()
        {
        }

        public ediimportacaoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
