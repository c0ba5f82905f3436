using Repositorio.DAL.Repositorios.Base;
using System;
using System.Collections.Generic;

namespace Repositorio.DAL.Repositorios
{
    public class gerardocumentoautomaticoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.gerardocumentoautomatico>
    {
        public gerardocumentoautomaticoRepositorio()
        {
        }

        public gerardocumentoautomaticoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public gerardocumentoautomaticoRepositorio(Action<string> pProcedureLog)
            : base(pProcedureLog)
        {
        }

        public List<Repositorio.Entidades.Repositorios.gerardocumentoautomatico> ExecuteProc(string p1, object p2, object p3, object p4, object p5, object p6, object p7, object p8)
        {
            throw new NotImplementedException();
        }

        public List<Repositorio.Entidades.Repositorios.gerardocumentoautomatico> BuscarDocGerarProgramacaoEmbarque(DateTime pDtInclusaoFiltro)
        {
            throw new NotImplementedException();
        }

        public List<Repositorio.Entidades.Repositorios.gerardocumentoautomatico> BuscarDocGerarTransporte(DateTime pDtInclusaoFiltro)
        {
            throw new NotImplementedException();
        }

        public List<Repositorio.Entidades.Repositorios.gerardocumentoautomatico> BuscarDocGerarAfretamento(DateTime pDtInclusaoFiltro)
        {
            throw new NotImplementedException();
        }

        public List<Repositorio.Entidades.Repositorios.gerardocumentoautomatico> BuscarDocGerarGerenciamentoRisco(DateTime pDtInclusaoFiltro)
        {
            throw new NotImplementedException();
        }

        public List<Repositorio.Entidades.Repositorios.gerardocumentoautomatico> BuscarDocGerarPEF(DateTime pDtInclusaoFiltro)
        {
            throw new NotImplementedException();
        }

        public List<Repositorio.Entidades.Repositorios.gerardocumentoautomatico> BuscarDocGerarMDFe(DateTime pDtInclusaoFiltro)
        {
            throw new NotImplementedException();
        }

        public List<Repositorio.Entidades.Repositorios.gerardocumentoautomatico> BuscarDocGerarMIC(DateTime pDtInclusaoFiltro)
        {
            throw new NotImplementedException();
        }
    }
}
