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

        /// <summary>
        /// Executa a função com os parâmetros já escritos em SQL ("NULL", "'texto'", "10", ...) e monta o retorno em T.
        /// </summary>
        public List<T> ExecuteProc<T>(string pFuncao, params string[] pParametros)
        {
            return Contexto.Consultar<T>("SELECT * FROM " + pFuncao + "(" + string.Join(",", pParametros) + ")");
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
