using Repositorio.DAL.Repositorios.Base;
using System;
using System.Collections.Generic;

namespace Repositorio.DAL.Repositorios
{
    public class documentoeletronicolote_documentoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.documentoeletronicolote_documento>
    {
        public documentoeletronicolote_documentoRepositorio()
        {
        }

        public documentoeletronicolote_documentoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public List<Repositorio.Entidades.Repositorios.documentoeletronicolote_documento> BuscarLoteDocumentoTipoInclusaoSincronizar(int p1, int pGrupo, int pEmpresa, int pFilial, List<int> pTipoInclusaoCTe, DateTime pDtInclusaoFiltro)
        {
            throw new NotImplementedException();
        }
    }
}
