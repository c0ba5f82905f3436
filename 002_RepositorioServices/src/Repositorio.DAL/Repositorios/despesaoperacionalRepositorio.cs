/*
 * Repository for despesaoperacional, with a raw SQL query joined to filadespesaoperacional.
 */
using Repositorio.DAL.Repositorios.Base;
using System;
using System.Collections.Generic;

namespace Repositorio.DAL.Repositorios
{
    public class despesaoperacionalRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.despesaoperacional>
    {
        public despesaoperacionalRepositorio()
        {
        }

        public despesaoperacionalRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        /// <summary>
        /// Despesas operacionais na fila de faturamento incluídas a partir da data.
        /// </summary>
        public List<Repositorio.Entidades.Repositorios.despesaoperacional> BuscarFilaDespesaOperacional(DateTime pDataDespesaOperacional)
        {
            // The inner join keeps only despesas present in the fila. A despesa linked by several
            // fila rows appears once per link. Results are filtered on dtinc, not on the fila, and
            // ordered by id.
            return Ler(
                "SELECT d.* FROM despesaoperacional d JOIN filadespesaoperacional f ON f.iddespesaoperacional = d.id WHERE d.dtinc >= @p0 ORDER BY d.id", pDataDespesaOperacional);
        }
    }
}
