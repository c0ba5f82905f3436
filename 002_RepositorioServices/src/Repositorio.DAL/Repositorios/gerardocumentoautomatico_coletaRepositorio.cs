/*
 * Typed repository over gerardocumentoautomatico_coleta that adds no queries. Its two constructors
 * either take nothing or forward a caller's DbContext to RepositorioBase.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class gerardocumentoautomatico_coletaRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.gerardocumentoautomatico_coleta>
    {
        public gerardocumentoautomatico_coletaRepositorio()
        {
        }

        public gerardocumentoautomatico_coletaRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
