/*
 * Repository for xmldocumentoeletronicocancelamento; it only forwards construction to
 * RepositorioBase, where all data access lives.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class xmldocumentoeletronicocancelamentoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.xmldocumentoeletronicocancelamento>
    {
        public xmldocumentoeletronicocancelamentoRepositorio()
        {
        }

        /// <summary>
        /// Lets callers pass a DbContext they already hold.
        /// </summary>
        public xmldocumentoeletronicocancelamentoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
