/*
 * Repository for xmldownload that inherits all data access from RepositorioBase and declares
 * nothing else.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class xmldownloadRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.xmldownload>
    {
        public xmldownloadRepositorio()
        {
        }

        /// <summary>
        /// Shares the given context with the base.
        /// </summary>
        public xmldownloadRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
