using Repositorio.DAL.Repositorios.Base;
using System;
using System.Collections.Generic;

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

        public List<Repositorio.Entidades.Repositorios.notafiscalsaida> BuscarNFePorTipoInclusao(List<int> pTipoInclusaoNFe, DateTime pDtInclusaoFiltro)
        {
            throw new NotImplementedException();
        }

        public List<Repositorio.Entidades.Repositorios.notafiscalsaida> BuscarNFePorTipoInclusaoTrocarNumero(List<int> pTipoInclusaoNFe_TrocarNumero, DateTime pDtiDia)
        {
            throw new NotImplementedException();
        }
    }
}
