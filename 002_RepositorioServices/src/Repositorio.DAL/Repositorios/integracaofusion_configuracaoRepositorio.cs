/*
 * Repository for integracaofusion_configuracao that adds a single read returning every
 * configuration row as a list, in a fixed sort order.
 */
using Repositorio.DAL.Repositorios.Base;
using System;
using System.Collections.Generic;
using System.Linq;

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

        /// <summary>
        /// Configurações de integração com o Fusion de todos os grupos e empresas.
        /// </summary>
        public List<Repositorio.Entidades.Repositorios.integracaofusion_configuracao> BuscarIntegracaoFusionConfiguracao()
        {
            // No filter is applied. Ordering is by grupo first, and empresa only breaks ties, so
            // rows (2,1), (1,5) and (1,3) come back as (1,3), (1,5), (2,1). Rows sharing both keys
            // have no defined relative order.
            return GetAll().OrderBy(x => x.grupo).ThenBy(x => x.empresa).ToList();
        }
    }
}
