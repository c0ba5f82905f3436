/*
 * Repository for cadastro_vinculo with no queries of its own. Both constructors hand setup to
 * RepositorioBase, one supplying a DbContext.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class cadastro_vinculoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.cadastro_vinculo>
    {
        public cadastro_vinculoRepositorio()
        {
        }

        public cadastro_vinculoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
