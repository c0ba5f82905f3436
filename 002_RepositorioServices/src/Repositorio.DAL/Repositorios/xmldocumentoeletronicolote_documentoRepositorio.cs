/*
 * Repository for xmldocumentoeletronicolote_documento; both constructors only forward to
 * RepositorioBase, so every query and save is inherited.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class xmldocumentoeletronicolote_documentoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.xmldocumentoeletronicolote_documento>
    {
        public xmldocumentoeletronicolote_documentoRepositorio()
        {
        }

        /// <summary>
        /// Shares the given context with the base.
        /// </summary>
        public xmldocumentoeletronicolote_documentoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
