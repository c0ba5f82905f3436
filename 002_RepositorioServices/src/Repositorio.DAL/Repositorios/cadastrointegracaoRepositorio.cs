/*
 * Plain repository for cadastrointegracao. Nothing is added beyond the default constructor and one
 * that forwards a DbContext.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class cadastrointegracaoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.cadastrointegracao>
    {
        public cadastrointegracaoRepositorio()
        {
        }

        public cadastrointegracaoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
