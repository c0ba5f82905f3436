using Repositorio.DAL.Repositorios.Base;
using System;
using System.Collections.Generic;

namespace Repositorio.DAL.Repositorios
{
    public class documentoeletronicoloteRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.documentoeletronicolote>
    {
        public documentoeletronicoloteRepositorio()
        {
        }

        public documentoeletronicoloteRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public documentoeletronicoloteRepositorio(Action<string> pProcedureLog)
            : base(pProcedureLog)
        {
        }

        public Repositorio.Entidades.Repositorios.documentoeletronicolote BuscarLoteDocumento(int p1, object pGrupo, object pEmpresa, object pFilial, object pUnidade, object p6, object pDiferenciadornumero, object pSerie, object pNumero)
        {
            throw new NotImplementedException();
        }

        public Repositorio.Entidades.Repositorios.documentoeletronicolote BuscarLoteEvento(long p1)
        {
            throw new NotImplementedException();
        }

        public List<Repositorio.Entidades.Repositorios.documentoeletronicolote> BuscarLoteTipoInclusao(int p1, int pGrupo, int pEmpresa, int pFilial, List<int> pTipoInclusaoCTe, int p6, DateTime pDtInclusaoFiltro)
        {
            throw new NotImplementedException();
        }
    }
}
