/*
 * Repository for filial_configuracao with no logic of its own; both constructors only forward to
 * RepositorioBase.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class filial_configuracaoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.filial_configuracao>
    {
        public filial_configuracaoRepositorio()
        {
        }

        public filial_configuracaoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
