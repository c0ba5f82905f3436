/*
 * Repository for exportacaoarquivo with no logic of its own; both constructors only forward to
 * RepositorioBase.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class exportacaoarquivoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.exportacaoarquivo>
    {
        public exportacaoarquivoRepositorio()
        {
        }

        public exportacaoarquivoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
