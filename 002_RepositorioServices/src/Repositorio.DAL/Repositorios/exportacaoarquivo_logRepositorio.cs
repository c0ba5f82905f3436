/*
 * Repository for exportacaoarquivo_log with no logic of its own; both constructors only forward to
 * RepositorioBase.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class exportacaoarquivo_logRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.exportacaoarquivo_log>
    {
        public exportacaoarquivo_logRepositorio()
        {
        }

        public exportacaoarquivo_logRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
