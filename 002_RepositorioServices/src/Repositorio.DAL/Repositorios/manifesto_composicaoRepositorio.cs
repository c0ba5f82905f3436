/*
 * Repository for manifesto_composicao with nothing beyond its two constructors, so every operation
 * is inherited from RepositorioBase.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class manifesto_composicaoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.manifesto_composicao>
    {
        public manifesto_composicaoRepositorio()
        {
        }

        public manifesto_composicaoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
