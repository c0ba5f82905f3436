/*
 * Repository for gerardocumentoautomatico that calls database functions by name and lists the rows
 * flagged for each kind of automatic document. Every public Buscar method hands a fixed flag
 * condition to one private query. That query adds the inclusion-date cutoff and the ordering.
 */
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
            // The name and parameters are pasted into the SQL text, so each parameter must already
            // be an SQL literal, with quotes where needed. Example: pFuncao "f" with "NULL", "'a'"
            // and "10" gives SELECT * FROM f(NULL,'a',10). With no parameters the call becomes
            // f().
            return Contexto.Consultar<T>("SELECT * FROM " + pFuncao + "(" + string.Join(",", pParametros) + ")");
        }

        /// <summary>
        /// Registros incluídos a partir da data que pedem o documento (condição em SQL), em ordem de sequência.
        /// </summary>
        private List<Repositorio.Entidades.Repositorios.gerardocumentoautomatico> BuscarDocGerar(string pCondicao, DateTime pDtInclusaoFiltro)
        {
            // pCondicao is inserted as raw SQL ahead of the date filter, and it only receives the
            // fixed strings below. Rows with dtinc before the cutoff are left out, and the rest
            // come back in sequencia order.
            return Ler(
                "SELECT * FROM gerardocumentoautomatico WHERE " + pCondicao + " AND dtinc >= @p0 ORDER BY sequencia", pDtInclusaoFiltro);
        }

        public List<Repositorio.Entidades.Repositorios.gerardocumentoautomatico> BuscarDocGerarProgramacaoEmbarque(DateTime pDtInclusaoFiltro)
        {
            return BuscarDocGerar("gerarprogramacaoembarque = 1", pDtInclusaoFiltro);
        }

        public List<Repositorio.Entidades.Repositorios.gerardocumentoautomatico> BuscarDocGerarTransporte(DateTime pDtInclusaoFiltro)
        {
            return BuscarDocGerar("gerartransporte = 1", pDtInclusaoFiltro);
        }

        public List<Repositorio.Entidades.Repositorios.gerardocumentoautomatico> BuscarDocGerarAfretamento(DateTime pDtInclusaoFiltro)
        {
            return BuscarDocGerar("gerarafretamento = 1", pDtInclusaoFiltro);
        }

        public List<Repositorio.Entidades.Repositorios.gerardocumentoautomatico> BuscarDocGerarGerenciamentoRisco(DateTime pDtInclusaoFiltro)
        {
            return BuscarDocGerar("gerargerenciamentorisco = 1", pDtInclusaoFiltro);
        }

        public List<Repositorio.Entidades.Repositorios.gerardocumentoautomatico> BuscarDocGerarPEF(DateTime pDtInclusaoFiltro)
        {
            return BuscarDocGerar("gerarpef = 1", pDtInclusaoFiltro);
        }

        public List<Repositorio.Entidades.Repositorios.gerardocumentoautomatico> BuscarDocGerarMDFe(DateTime pDtInclusaoFiltro)
        {
            // A row needs gerarmdfe 1 and either gerartransporte or gerarmanifesto at 2. For
            // example, a row with gerartransporte 1 and gerarmanifesto 2 qualifies.
            return BuscarDocGerar("gerarmdfe = 1 AND (gerartransporte = 2 OR gerarmanifesto = 2)", pDtInclusaoFiltro);
        }

        public List<Repositorio.Entidades.Repositorios.gerardocumentoautomatico> BuscarDocGerarMIC(DateTime pDtInclusaoFiltro)
        {
            // Unlike BuscarDocGerarMDFe, this query ignores gerarmanifesto: gerartransporte itself
            // must be 2, so a row with only gerarmanifesto at 2 is left out.
            return BuscarDocGerar("gerarmic = 1 AND gerartransporte = 2", pDtInclusaoFiltro);
        }
    }
}
