/*
 * Repository for integracaoevnera_programacaoembarque that inherits everything from
 * RepositorioBase. It supplies only a parameterless constructor and one that forwards an existing
 * DbContext.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class integracaoevnera_programacaoembarqueRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.integracaoevnera_programacaoembarque>
    {
        public integracaoevnera_programacaoembarqueRepositorio()
        {
        }

        public integracaoevnera_programacaoembarqueRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
