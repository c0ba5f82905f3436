/*
 * Repository for recibo entities that adds one filtered query over the base Get.
 */
using Repositorio.DAL.Repositorios.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Repositorio.DAL.Repositorios
{
    public class reciboRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.recibo>
    {
        public reciboRepositorio()
        {
        }

        public reciboRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        /// <summary>
        /// Returns receipts numbered 1000000 or more with dtemissao on or after pDataInicial, as a
        /// List. A null pTipoInclusaoRecibo_TrocarNumero accepts every tipoinclusao, while an empty
        /// list accepts none.
        /// </summary>
        public List<Repositorio.Entidades.Repositorios.recibo> BuscarReciboTipoInclusaoTrocarNumero(List<int> pTipoInclusaoRecibo_TrocarNumero, DateTime pDataInicial)
        {
            return Get(x => x.numero >= 1000000 && x.dtemissao >= pDataInicial
                && (pTipoInclusaoRecibo_TrocarNumero == null || pTipoInclusaoRecibo_TrocarNumero.Contains(x.tipoinclusao))).ToList();
        }
    }
}
