using Repositorio.DAL.Repositorios.Base;
using System;
using System.Collections.Generic;

namespace Repositorio.DAL.Repositorios
{
    public class manifestacaodestinatarioRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.manifestacaodestinatario>
    {
        public manifestacaodestinatarioRepositorio()
        {
        }

        public manifestacaodestinatarioRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public List<Repositorio.Entidades.Repositorios.manifestacaodestinatario> BuscarDocumentoGerar(int pGrupo, int pEmpresa, DateTime pDtInclusaoFiltro)
        {
            throw new NotImplementedException();
        }
    }
}
