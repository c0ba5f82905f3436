/*
 * Repository for preexportacaoarquivo entities that adds nothing to RepositorioBase. It can be
 * built without arguments or around a DbContext.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class preexportacaoarquivoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.preexportacaoarquivo>
    {
        public preexportacaoarquivoRepositorio()
        {
        }

        public preexportacaoarquivoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
