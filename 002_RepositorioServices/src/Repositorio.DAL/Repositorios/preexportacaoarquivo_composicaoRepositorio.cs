/*
 * Repository for preexportacaoarquivo_composicao entities with no members of its own. It can be
 * built without arguments or around a caller-supplied DbContext.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class preexportacaoarquivo_composicaoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.preexportacaoarquivo_composicao>
    {
        public preexportacaoarquivo_composicaoRepositorio()
        {
        }

        public preexportacaoarquivo_composicaoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
