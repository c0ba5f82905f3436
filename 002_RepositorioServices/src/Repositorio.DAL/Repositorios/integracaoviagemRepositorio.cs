/*
 * Repository for integracaoviagem with no members of its own beyond a parameterless constructor
 * and one that forwards a DbContext to RepositorioBase.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class integracaoviagemRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.integracaoviagem>
    {
        public integracaoviagemRepositorio()
        {
        }

        public integracaoviagemRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
