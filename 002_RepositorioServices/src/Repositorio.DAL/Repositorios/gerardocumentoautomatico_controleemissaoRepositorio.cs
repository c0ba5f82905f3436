/*
 * Repository for gerardocumentoautomatico_controleemissao with no logic of its own, so everything
 * comes from RepositorioBase. It is built either with no arguments or around a supplied DbContext.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class gerardocumentoautomatico_controleemissaoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.gerardocumentoautomatico_controleemissao>
    {
        public gerardocumentoautomatico_controleemissaoRepositorio()
        {
        }

        public gerardocumentoautomatico_controleemissaoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
