using Repositorio.DAL.Repositorios.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Repositorio.DAL.Repositorios
{
    public class conhecimentoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.conhecimento>
    {
        public conhecimentoRepositorio()
        {
        }

        public conhecimentoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public Repositorio.Entidades.Repositorios.conhecimento BuscarCTeSubContratacao(object pChaveacessocte)
        {
            throw new NotImplementedException();
        }

        public List<Repositorio.Entidades.Repositorios.conhecimento> BuscarCTePorTipoInclusaoTrocarNumero(List<int> pTipoInclusaoCTe_TrocarNumero, DateTime pDataCTe)
        {
            return Get(x => x.numero >= 1000000 && x.dtcancelamento == null && x.dtemissao >= pDataCTe
                && (pTipoInclusaoCTe_TrocarNumero == null || pTipoInclusaoCTe_TrocarNumero.Contains(x.tipoinclusao))).ToList();
        }

        public List<Repositorio.Entidades.Repositorios.conhecimento> BuscarCTePorTipoInclusao(List<int> pTipoInclusaoCTe, DateTime pDtInclusaoFiltro)
        {
            return Get(x => x.emissaoeletronica == 2 && x.dtemissao >= pDtInclusaoFiltro
                && (pTipoInclusaoCTe == null || pTipoInclusaoCTe.Contains(x.tipoinclusao))).ToList();
        }
    }
}
