using Repositorio.DAL.Repositorios.Base;
using System;
using System.Collections.Generic;

namespace Repositorio.DAL.Repositorios
{
    public class integracaofusion_configuracaoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.integracaofusion_configuracao>
    {
        public integracaofusion_configuracaoRepositorio()
        {
        }

        public integracaofusion_configuracaoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public List<Repositorio.Entidades.Repositorios.integracaofusion_configuracao> BuscarIntegracaoFusionConfiguracao()
        {
            throw new NotImplementedException();
        }
    }
}
