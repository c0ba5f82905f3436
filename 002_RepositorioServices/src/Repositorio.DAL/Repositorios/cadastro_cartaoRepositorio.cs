/*
 * Repository for cadastro_cartao rows. It adds no members beyond the default and DbContext
 * constructors.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class cadastro_cartaoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.cadastro_cartao>
    {
        public cadastro_cartaoRepositorio()
        {
        }

        public cadastro_cartaoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
