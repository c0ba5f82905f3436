/*
 * Repository for gerenciamentorisco with nothing beyond RepositorioBase except a parameterless
 * constructor and one taking a DbContext for the base.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class gerenciamentoriscoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.gerenciamentorisco>
    {
        public gerenciamentoriscoRepositorio()
        {
        }

        public gerenciamentoriscoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
