/*
 * Binds RepositorioBase to logservico with no extra members, offering a parameterless constructor
 * and one that passes a DbContext to the base.
 */
using System.Data.Entity;
using Repositorio.DAL.Repositorios.Base;
using Repositorio.Entidades.Repositorios;

namespace Repositorio.DAL.Repositorios
{
    public class logservicoRepositorio : RepositorioBase<logservico>
    {
        public logservicoRepositorio()
        {
        }

        public logservicoRepositorio(DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
