using Repositorio.DAL.Repositorios.Base;
using System;
using System.Collections.Generic;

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
            throw new NotImplementedException();
        }

        public List<Repositorio.Entidades.Repositorios.notafiscalservico> BuscarNFSeTipoInclusao(List<int> tipoInclusao, List<int> ListaTipoInclusao, DateTime DataAntesProcessar)
        {
            throw new NotImplementedException();
        }

        public List<Repositorio.Entidades.Repositorios.notafiscalservico> BuscarNFSeTipoInclusao(List<int> ListaTipoInclusao, DateTime DataAntesProcessar)
        {
            throw new NotImplementedException();
        }
    }
}
