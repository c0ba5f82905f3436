/*
 * Repository over integracaopneu_configuracao that adds no queries. It has a parameterless
 * constructor and one that forwards a caller-supplied DbContext to RepositorioBase.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class integracaopneu_configuracaoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.integracaopneu_configuracao>
    {
        public integracaopneu_configuracaoRepositorio()
        {
        }

        public integracaopneu_configuracaoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
