/*
 * Repository for empresa_configuracao with no logic of its own; both constructors only forward to
 * RepositorioBase.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class empresa_configuracaoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.empresa_configuracao>
    {
        public empresa_configuracaoRepositorio()
        {
        }

        public empresa_configuracaoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
