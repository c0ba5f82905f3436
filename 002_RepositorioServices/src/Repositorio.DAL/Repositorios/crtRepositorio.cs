/*
 * Repository for crt rows, with a query for those whose sequencia is 1000000 or more.
 */
using Repositorio.DAL.Repositorios.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Repositorio.DAL.Repositorios
{
    public class crtRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.crt>
    {
        public crtRepositorio()
        {
        }

        public crtRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        /// <summary>
        /// Keeps sequencia 1000000 and above with dtemissao on or after the start date. A null list
        /// skips the tipoinclusao test, and an empty list returns nothing.
        /// </summary>
        public List<Repositorio.Entidades.Repositorios.crt> BuscarCRTTipoInclusaoTrocarNumero(List<int> pTipoInclusaoCRT_TrocarNumero, DateTime pDDataInicio)
        {
            return Get(x => x.sequencia >= 1000000 && x.dtemissao >= pDDataInicio
                && (pTipoInclusaoCRT_TrocarNumero == null || pTipoInclusaoCRT_TrocarNumero.Contains(x.tipoinclusao))).ToList();
        }
    }
}
