/*
 * Selects service invoices (notafiscalservico) through the base Get predicate and returns
 * materialized Lists. The two-argument BuscarNFSeTipoInclusao forwards to the three-argument one
 * with no tipoinclusao restriction.
 */
using Repositorio.DAL.Repositorios.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Repositorio.DAL.Repositorios
{
    public class notafiscalservicoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.notafiscalservico>
    {
        public notafiscalservicoRepositorio()
        {
        }

        public notafiscalservicoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public List<Repositorio.Entidades.Repositorios.notafiscalservico> BuscarNFSeTipoInclusaoTrocarNumero(List<int> pTipoInclusaoNFSe_TrocarNumero, DateTime pDtMenosXDias)
        {
            // Returns rows numbered 1000000 or above that were emitted on or after pDtMenosXDias.
            // A null list accepts every tipoinclusao, and an empty one accepts none.
            return Get(x => x.numero >= 1000000 && x.dtemissao >= pDtMenosXDias
                && (pTipoInclusaoNFSe_TrocarNumero == null || pTipoInclusaoNFSe_TrocarNumero.Contains(x.tipoinclusao))).ToList();
        }

        public List<Repositorio.Entidades.Repositorios.notafiscalservico> BuscarNFSeTipoInclusao(List<int> tipoInclusao, List<int> ListaTipoInclusao, DateTime DataAntesProcessar)
        {
            // Allows fewer than 3 transmission attempts (0, 1 or 2 pass, 3 fails) and status
            // NaoEnviar or Enviado. ListaTipoInclusao is matched against emissaoeletronica, while
            // tipoinclusao is checked only against tipoInclusao, and only when that list is not
            // null.
            return Get(x => x.qtdtentativatransmissao < 3 && x.dtemissao >= DataAntesProcessar && ListaTipoInclusao.Contains(x.emissaoeletronica)
                && (x.situacaonfse == (int)Repositorio.Util.enuSituacaoNFSe.NaoEnviar || x.situacaonfse == (int)Repositorio.Util.enuSituacaoNFSe.Enviado)
                && (tipoInclusao == null || tipoInclusao.Contains(x.tipoinclusao))).ToList();
        }

        public List<Repositorio.Entidades.Repositorios.notafiscalservico> BuscarNFSeTipoInclusao(List<int> ListaTipoInclusao, DateTime DataAntesProcessar)
        {
            return BuscarNFSeTipoInclusao(null, ListaTipoInclusao, DataAntesProcessar);
        }
    }
}
