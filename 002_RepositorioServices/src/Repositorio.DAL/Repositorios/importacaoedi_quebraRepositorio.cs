/*
 * Repository for importacaoedi_quebra that relies wholly on RepositorioBase, with a parameterless
 * constructor and one that hands a DbContext to the base.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class importacaoedi_quebraRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.importacaoedi_quebra>
    {
        public importacaoedi_quebraRepositorio()
        {
        }

        public importacaoedi_quebraRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
