/*
 * Repository for embarque_tabela whose one method records, per table name, the last audit sequence
 * exported.
 */
using Repositorio.DAL.Repositorios.Base;
using System;

namespace Repositorio.DAL.Repositorios
{
    public class embarque_tabelaRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.embarque_tabela>
    {
        public embarque_tabelaRepositorio()
        {
        }

        public embarque_tabelaRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public embarque_tabelaRepositorio(Action<string> pProcedureLog)
            : base(pProcedureLog)
        {
        }

        /// <summary>
        /// Grava a última sequência de auditoria exportada da tabela.
        /// </summary>
        public void AtualizarSequenciaTabela(long pI, string pTabela)
        {
            // Rows are matched by table name alone. If no row has that name, nothing changes, and
            // the affected count is not checked.
            Contexto.Executar("UPDATE embarque_tabela SET ultimasequenciaauditoria = @p0 WHERE tabela = @p1", pI, pTabela);
        }
    }
}
