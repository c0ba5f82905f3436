/*
 * Repository for tipopapelimpressora entities with no members of its own; its only constructor
 * needs a DbContext.
 */
using System.Data.Entity;
using Repositorio.DAL.Repositorios.Base;
using Repositorio.Entidades.Repositorios;

namespace Repositorio.DAL.Repositorios
{
    public class tipopapelimpressoraRepositorio : RepositorioBase<tipopapelimpressora>
    {
        public tipopapelimpressoraRepositorio(DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
