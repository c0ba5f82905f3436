/*
 * Repository for relatorio entities with no members of its own; it can only be built around a
 * DbContext.
 */
using System.Data.Entity;
using Repositorio.DAL.Repositorios.Base;
using Repositorio.Entidades.Repositorios;

namespace Repositorio.DAL.Repositorios
{
    public class relatorioRepositorio : RepositorioBase<relatorio>
    {
        public relatorioRepositorio(DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
