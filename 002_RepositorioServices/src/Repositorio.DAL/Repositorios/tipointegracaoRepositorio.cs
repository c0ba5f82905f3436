/*
 * Repository for tipointegracao entities that relies entirely on RepositorioBase, with or without
 * a passed DbContext.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class tipointegracaoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.tipointegracao>
    {
        public tipointegracaoRepositorio()
        {
        }

        public tipointegracaoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
