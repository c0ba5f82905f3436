/*
 * Typed RepositorioBase for gerardocumentoautomatico_pef with no extra members. Build it with no
 * arguments or hand it a DbContext, which goes straight to the base.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class gerardocumentoautomatico_pefRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.gerardocumentoautomatico_pef>
    {
        public gerardocumentoautomatico_pefRepositorio()
        {
        }

        public gerardocumentoautomatico_pefRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
