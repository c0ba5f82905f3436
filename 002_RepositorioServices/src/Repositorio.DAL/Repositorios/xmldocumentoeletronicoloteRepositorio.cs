/*
 * Repository for xmldocumentoeletronicolote with no queries of its own; everything comes from
 * RepositorioBase.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class xmldocumentoeletronicoloteRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.xmldocumentoeletronicolote>
    {
        public xmldocumentoeletronicoloteRepositorio()
        {
        }

        /// <summary>
        /// Reuses a context the caller already holds.
        /// </summary>
        public xmldocumentoeletronicoloteRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
