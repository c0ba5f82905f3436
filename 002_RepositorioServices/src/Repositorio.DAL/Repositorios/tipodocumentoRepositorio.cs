/*
 * Repository for tipodocumento entities that relies entirely on RepositorioBase, with or without a
 * passed DbContext.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class tipodocumentoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.tipodocumento>
    {
        public tipodocumentoRepositorio()
        {
        }

        public tipodocumentoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
