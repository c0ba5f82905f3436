/*
 * Repository for administradorapef_configuracao rows. It adds nothing beyond a default constructor
 * and one that passes a DbContext to the base.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class administradorapef_configuracaoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.administradorapef_configuracao>
    {
        public administradorapef_configuracaoRepositorio()
        {
        }

        public administradorapef_configuracaoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
