/*
 * Typed repository over gerenciadoratemperatura_configuracao that adds no queries. Callers either
 * construct it bare or pass a DbContext, which the constructor forwards to RepositorioBase.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class gerenciadoratemperatura_configuracaoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.gerenciadoratemperatura_configuracao>
    {
        public gerenciadoratemperatura_configuracaoRepositorio()
        {
        }

        public gerenciadoratemperatura_configuracaoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
