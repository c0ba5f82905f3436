/*
 * Repository for conhecimento rows with three lookups. One is a raw SQL join through
 * conhecimento_documentoanterior, and two are LINQ filters on emission date with an optional
 * tipoinclusao list.
 */
using Repositorio.DAL.Repositorios.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Repositorio.DAL.Repositorios
{
    public class conhecimentoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.conhecimento>
    {
        public conhecimentoRepositorio()
        {
        }

        public conhecimentoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        /// <summary>
        /// Conhecimento ativo que tem o CT-e informado como documento anterior (subcontratação).
        /// </summary>
        public Repositorio.Entidades.Repositorios.conhecimento BuscarCTeSubContratacao(string pChaveacessocte)
        {
            // Joins on all seven key columns and skips cancelled conhecimentos. When several
            // reference the same chave, it returns the one with the highest numero; none gives the
            // default value.
            return Ler(
                @"SELECT c.* FROM conhecimento c
                  JOIN conhecimento_documentoanterior d ON d.grupo = c.grupo AND d.empresa = c.empresa AND d.filial = c.filial AND d.unidade = c.unidade
                   AND d.diferenciadornumero = c.diferenciadornumero AND d.serie = c.serie AND d.numero = c.numero
                  WHERE d.chaveacesso = @p0 AND c.dtcancelamento IS NULL
                  ORDER BY c.numero DESC LIMIT 1", pChaveacessocte).FirstOrDefault();
        }

        /// <summary>
        /// Only numero 1000000 or above qualifies: 999999 is skipped and 1000000 is kept. Rows must
        /// also be uncancelled and emitted on or after the date. A null list turns off the
        /// tipoinclusao test, while an empty list matches nothing.
        /// </summary>
        public List<Repositorio.Entidades.Repositorios.conhecimento> BuscarCTePorTipoInclusaoTrocarNumero(List<int> pTipoInclusaoCTe_TrocarNumero, DateTime pDataCTe)
        {
            return Get(x => x.numero >= 1000000 && x.dtcancelamento == null && x.dtemissao >= pDataCTe
                && (pTipoInclusaoCTe_TrocarNumero == null || pTipoInclusaoCTe_TrocarNumero.Contains(x.tipoinclusao))).ToList();
        }

        /// <summary>
        /// Requires emissaoeletronica equal to 2. Null and empty lists behave as in the method
        /// above.
        /// </summary>
        public List<Repositorio.Entidades.Repositorios.conhecimento> BuscarCTePorTipoInclusao(List<int> pTipoInclusaoCTe, DateTime pDtInclusaoFiltro)
        {
            return Get(x => x.emissaoeletronica == 2 && x.dtemissao >= pDtInclusaoFiltro
                && (pTipoInclusaoCTe == null || pTipoInclusaoCTe.Contains(x.tipoinclusao))).ToList();
        }
    }
}
