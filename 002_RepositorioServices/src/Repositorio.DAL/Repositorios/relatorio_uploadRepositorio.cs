/*
 * Repository for relatorio_upload entities with no members of its own; it can only be built around
 * a DbContext.
 */
using System.Data.Entity;
using Repositorio.DAL.Repositorios.Base;
using Repositorio.Entidades.Repositorios;

namespace Repositorio.DAL.Repositorios
{
    public class relatorio_uploadRepositorio : RepositorioBase<relatorio_upload>
    {
        public relatorio_uploadRepositorio(DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
