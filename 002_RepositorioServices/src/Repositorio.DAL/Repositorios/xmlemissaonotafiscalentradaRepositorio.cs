/*
 * Repository for xmlemissaonotafiscalentrada; it declares only constructors, so all reads and
 * writes come from RepositorioBase.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class xmlemissaonotafiscalentradaRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.xmlemissaonotafiscalentrada>
    {
        public xmlemissaonotafiscalentradaRepositorio()
        {
        }

        /// <summary>
        /// Works on the context the caller passes in.
        /// </summary>
        public xmlemissaonotafiscalentradaRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
