using Repositorio.DAL.Repositorios.Base;
using System;

namespace Repositorio.DAL.Repositorios
{
    public class faturaRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.fatura>
    {
        public faturaRepositorio()
        {
        }

        public faturaRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public Repositorio.Entidades.Repositorios.fatura BuscarFaturaByPK(int pPnGrupo, int pPnEmpresa, int pPnFilial, int pPnUnidade, int pPnSequencia)
        {
            throw new NotImplementedException();
        }

        public void GravaHistorico(Repositorio.Entidades.Repositorios.fatura pLoFatura, object pMensagem)
        {
            throw new NotImplementedException();
        }
    }
}
