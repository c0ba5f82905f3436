using Repositorio.DAL.Repositorios.Base;
using System;
using System.Collections.Generic;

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
            throw new NotImplementedException();
        }

        public List<Repositorio.Entidades.Repositorios.conhecimento> BuscarCTePorTipoInclusao(List<int> pTipoInclusaoCTe, DateTime pDtInclusaoFiltro)
        {
            throw new NotImplementedException();
        }
    }
}
