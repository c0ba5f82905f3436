using Repositorio.DAL.Repositorios.Base;
using System;
using System.Collections.Generic;

namespace Repositorio.DAL.Repositorios
{
    public class pagamentoeletronicofreteRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.pagamentoeletronicofrete>
    {
        public pagamentoeletronicofreteRepositorio()
        {
        }

        public pagamentoeletronicofreteRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public List<Repositorio.Entidades.Repositorios.pagamentoeletronicofrete> BuscarPEFTipoInclusao(List<int> pTipoInclusaoPEF, List<int> pListaSituacao, DateTime pDt)
        {
            throw new NotImplementedException();
        }
    }
}
