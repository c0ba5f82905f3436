/*
 * Repository for fatura_baixalote that lists a company's lots still in situacao 1.
 */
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

        /// <summary>
        /// Lotes de baixa de fatura da empresa pendentes de processamento (situação 1).
        /// </summary>
        public List<Repositorio.Entidades.Repositorios.fatura_baixalote> BuscarFaturaBaixaLote(int pGrupo, int pEmpresa)
        {
            // Group and company fill @p0 and @p1. Rows come back in ascending id order, and the
            // list is empty when nothing is pending.
            return Ler(
                "SELECT * FROM fatura_baixalote WHERE grupo = @p0 AND empresa = @p1 AND situacao = 1 ORDER BY id", pGrupo, pEmpresa);
        }
    }
}
