using Repositorio.DAL.Repositorios.Base;
using System;
using System.Collections.Generic;

namespace Repositorio.DAL.Repositorios
{
    public class fatura_baixaloteRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.fatura_baixalote>
    {
        public fatura_baixaloteRepositorio()
        {
        }

        public fatura_baixaloteRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public List<Repositorio.Entidades.Repositorios.fatura_baixalote> BuscarFaturaBaixaLote(int pGrupo, int pEmpresa)
        {
            throw new NotImplementedException();
        }
    }
}
