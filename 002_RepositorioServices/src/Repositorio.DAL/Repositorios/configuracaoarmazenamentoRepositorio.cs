/*
 * Repository for configuracaoarmazenamento rows. It inherits all operations and offers the default
 * and DbContext-forwarding constructors.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class configuracaoarmazenamentoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.configuracaoarmazenamento>
    {
        public configuracaoarmazenamentoRepositorio()
        {
        }

        public configuracaoarmazenamentoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
