/*
 * Queries outgoing invoices (notafiscalsaida) through the base Get predicate. Each method returns
 * a materialized List filtered by a minimum dtemissao and an optional tipoinclusao list.
 */
using Repositorio.DAL.Repositorios.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Repositorio.DAL.Repositorios
{
    public class notafiscalsaidaRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.notafiscalsaida>
    {
        public notafiscalsaidaRepositorio()
        {
        }

        public notafiscalsaidaRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        /// <summary>
        /// Requires emissaoeletronica 2 and dtemissao at or after the cutoff. A null
        /// pTipoInclusaoNFe skips the tipoinclusao test, while an empty list matches nothing.
        /// </summary>
        public List<Repositorio.Entidades.Repositorios.notafiscalsaida> BuscarNFePorTipoInclusao(List<int> pTipoInclusaoNFe, DateTime pDtInclusaoFiltro)
        {
            return Get(x => x.emissaoeletronica == 2 && x.dtemissao >= pDtInclusaoFiltro
                && (pTipoInclusaoNFe == null || pTipoInclusaoNFe.Contains(x.tipoinclusao))).ToList();
        }

        /// <summary>
        /// Follows the same pattern, but selects by numero 1000000 or higher instead of
        /// emissaoeletronica: numero 999999 is excluded and 1000000 is included.
        /// </summary>
        public List<Repositorio.Entidades.Repositorios.notafiscalsaida> BuscarNFePorTipoInclusaoTrocarNumero(List<int> pTipoInclusaoNFe_TrocarNumero, DateTime pDtiDia)
        {
            return Get(x => x.numero >= 1000000 && x.dtemissao >= pDtiDia
                && (pTipoInclusaoNFe_TrocarNumero == null || pTipoInclusaoNFe_TrocarNumero.Contains(x.tipoinclusao))).ToList();
        }
    }
}
