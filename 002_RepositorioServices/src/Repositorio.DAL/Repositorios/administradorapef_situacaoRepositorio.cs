/*
 * Plain repository over administradorapef_situacao, with no queries of its own and only the
 * default and DbContext-forwarding constructors.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class administradorapef_situacaoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.administradorapef_situacao>
    {
        public administradorapef_situacaoRepositorio()
        {
        }

        public administradorapef_situacaoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
