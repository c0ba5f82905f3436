/*
 * Plain repository for cotacaoeletronica_proposta. It inherits everything and only forwards an
 * optional DbContext to the base.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class cotacaoeletronica_propostaRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.cotacaoeletronica_proposta>
    {
        public cotacaoeletronica_propostaRepositorio()
        {
        }

        public cotacaoeletronica_propostaRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
