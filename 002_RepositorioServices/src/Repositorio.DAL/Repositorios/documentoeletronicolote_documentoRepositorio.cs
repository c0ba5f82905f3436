/*
 * Holds an SQL fragment that ties a lot document to its origin record by type of inclusion, shared
 * with documentoeletronicoloteRepositorio. It uses that fragment to list lot documents waiting to
 * be synchronized.
 */
using Repositorio.DAL.Repositorios.Base;
using System;
using System.Collections.Generic;

namespace Repositorio.DAL.Repositorios
{
    public class documentoeletronicolote_documentoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.documentoeletronicolote_documento>
    {
        /// <summary>
        /// Condição (sobre o documento d do lote) de o documento de origem (CT-e, NF-e ou MDF-e) ter o tipo de inclusão
        /// de um dos valores do parâmetro @p4.
        /// </summary>
        internal const string OrigemTipoInclusao = "((d.tipodocumento = 6 AND EXISTS (SELECT 1 FROM conhecimento o WHERE o.grupo = d.grupo AND o.empresa = d.empresa"
            + " AND o.filial = d.filialdocumento AND o.unidade = d.unidadedocumento AND o.diferenciadornumero = d.diferenciadornumerodocumento"
            + " AND o.serie = d.seriedocumento AND o.numero = d.numerosequenciadocumento AND o.tipoinclusao = ANY(@p4)))"
            + " OR (d.tipodocumento = 12 AND EXISTS (SELECT 1 FROM notafiscalsaida o WHERE o.grupo = d.grupo AND o.empresa = d.empresa"
            + " AND o.filial = d.filialdocumento AND o.unidade = d.unidadedocumento AND o.diferenciadornumero = d.diferenciadornumerodocumento"
            + " AND o.serie = d.seriedocumento AND o.numero = d.numerosequenciadocumento AND o.tipoinclusao = ANY(@p4)))"
            + " OR (d.tipodocumento = 142 AND EXISTS (SELECT 1 FROM manifestoeletronico o WHERE o.grupo = d.grupo AND o.empresa = d.empresa"
            + " AND o.filial = d.filialdocumento AND o.unidade = d.unidadedocumento AND o.diferenciadornumero = d.diferenciadornumerodocumento"
            + " AND o.serie = d.seriedocumento AND o.numero = d.numerosequenciadocumento AND o.tipoinclusao = ANY(@p4))))";

        public documentoeletronicolote_documentoRepositorio()
        {
        }

        public documentoeletronicolote_documentoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public List<Repositorio.Entidades.Repositorios.documentoeletronicolote_documento> BuscarLoteDocumentoTipoInclusaoSincronizar(int p1, int pGrupo, int pEmpresa, int pFilial, List<int> pTipoInclusaoCTe, DateTime pDtInclusaoFiltro)
        {
            // Arguments line up so that the list is @p4 and the date is @p5. A null list becomes
            // an empty array, and then nothing matches. Only rows with situacao 1 and
            // sincronizarsefaz 1 are read, sorted by the document's branch and unit.
            return Ler(
                "SELECT d.* FROM documentoeletronicolote_documento d WHERE d.situacao = 1 AND d.sincronizarsefaz = 1 AND d.tipodocumento = @p0 AND d.grupo = @p1"
                + " AND d.empresa = @p2 AND d.filialdocumento = @p3 AND d.dtinc >= @p5 AND " + OrigemTipoInclusao + " ORDER BY d.filialdocumento, d.unidadedocumento",
                p1, pGrupo, pEmpresa, pFilial, (pTipoInclusaoCTe ?? new List<int>()).ToArray(), pDtInclusaoFiltro);
        }
    }
}
