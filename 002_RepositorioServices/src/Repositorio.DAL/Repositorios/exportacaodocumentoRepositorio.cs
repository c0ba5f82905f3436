/*
 * Repository for exportacaodocumento with no logic of its own; both constructors only forward to
 * RepositorioBase.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class exportacaodocumentoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.exportacaodocumento>
    {
        public exportacaodocumentoRepositorio()
        {
        }

        public exportacaodocumentoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
