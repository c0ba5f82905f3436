/*
 * Repository over gerardocumentoautomatico_pregerenciamentorisco whose whole behaviour is
 * inherited from RepositorioBase. The class supplies only a parameterless constructor and one that
 * forwards a caller's DbContext to the base.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class gerardocumentoautomatico_pregerenciamentoriscoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.gerardocumentoautomatico_pregerenciamentorisco>
    {
        public gerardocumentoautomatico_pregerenciamentoriscoRepositorio()
        {
        }

        public gerardocumentoautomatico_pregerenciamentoriscoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
