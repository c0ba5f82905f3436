/*
 * Adds only constructors to RepositorioBase for gerardocumentoautomatico_manifesto: a
 * parameterless one and one that passes an existing DbContext through to the base class.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class gerardocumentoautomatico_manifestoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.gerardocumentoautomatico_manifesto>
    {
        public gerardocumentoautomatico_manifestoRepositorio()
        {
        }

        public gerardocumentoautomatico_manifestoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
