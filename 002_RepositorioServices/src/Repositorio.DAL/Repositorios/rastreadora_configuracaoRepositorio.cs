/*
 * Repository for rastreadora_configuracao entities that adds nothing to RepositorioBase. It can be
 * built without arguments or around a DbContext.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class rastreadora_configuracaoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.rastreadora_configuracao>
    {
        public rastreadora_configuracaoRepositorio()
        {
        }

        public rastreadora_configuracaoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
