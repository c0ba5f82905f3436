using Repositorio.DAL.Repositorios.Base;
using System;
using System.Collections.Generic;

namespace Repositorio.DAL.Repositorios
{
    public class manifestoeletronicoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.manifestoeletronico>
    {
        public manifestoeletronicoRepositorio()
        {
        }

        public manifestoeletronicoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public List<Repositorio.Entidades.Repositorios.manifestoeletronico> BuscarMDFePorTipoInclusao(List<int> pTipoInclusaoMDFe, DateTime pDtInclusaoFiltro)
        {
            throw new NotImplementedException();
        }
    }
}
