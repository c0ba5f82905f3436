/*
 * Repository for dratevioi_empresa_configuracao with no logic of its own; its two constructors
 * forward either nothing or a DbContext to RepositorioBase.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class dratevioi_empresa_configuracaoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.dratevioi_empresa_configuracao>
    {
        public dratevioi_empresa_configuracaoRepositorio()
        {
        }

        public dratevioi_empresa_configuracaoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
