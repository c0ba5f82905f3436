/*
 * Repository for xmlintegracaovblog that adds no members beyond constructors forwarding to
 * RepositorioBase.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class xmlintegracaovblogRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.xmlintegracaovblog>
    {
        public xmlintegracaovblogRepositorio()
        {
        }

        /// <summary>
        /// Works on the context the caller passes in.
        /// </summary>
        public xmlintegracaovblogRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
