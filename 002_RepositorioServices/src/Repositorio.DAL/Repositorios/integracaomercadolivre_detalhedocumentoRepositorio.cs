/*
 * Repository for integracaomercadolivre_detalhedocumento that adds a query for one parent's
 * documents by their XML download state. It can also be constructed around an Action<string>
 * passed to RepositorioBase as pProcedureLog.
 */
using Repositorio.DAL.Repositorios.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Repositorio.DAL.Repositorios
{
    public class integracaomercadolivre_detalhedocumentoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.integracaomercadolivre_detalhedocumento>
    {
        public integracaomercadolivre_detalhedocumentoRepositorio()
        {
        }

        public integracaomercadolivre_detalhedocumentoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public integracaomercadolivre_detalhedocumentoRepositorio(Action<string> pProcedureLog)
            : base(pProcedureLog)
        {
        }

        /// <summary>
        /// Documentos da unidade de manuseio (integracaomercadolivre) aguardando o download do XML (situação 1).
        /// </summary>
        public List<Repositorio.Entidades.Repositorios.integracaomercadolivre_detalhedocumento> BuscarPendenteDownload(long pId)
        {
            // Both conditions must hold, so a document belonging to another parent, or with any
            // situacaodownloadxml other than 1, is skipped. No ordering is requested, and a pId
            // with no documents yields an empty list rather than null.
            return Get(x => x.idintegmerclivre == pId && x.situacaodownloadxml == 1).ToList();
        }
    }
}
