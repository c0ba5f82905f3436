/*
 * Reads documentoeletronicolote rows with raw PostgreSQL through the base Ler, whose arguments
 * fill @p0, @p1 and so on in order. Two lookups join each lot to its
 * documentoeletronicolote_documento rows on group, company, state, document type and lot number,
 * and keep only the newest lot. The third lists lots awaiting work. It borrows the origin
 * type-inclusion condition from documentoeletronicolote_documentoRepositorio, so its argument
 * positions must put the list where that condition reads @p4.
 */
using Repositorio.DAL.Repositorios.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Repositorio.DAL.Repositorios
{
    public class documentoeletronicoloteRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.documentoeletronicolote>
    {
        public documentoeletronicoloteRepositorio()
        {
        }

        public documentoeletronicoloteRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public documentoeletronicoloteRepositorio(Action<string> pProcedureLog)
            : base(pProcedureLog)
        {
        }

        /// <summary>
        /// Último lote em que o documento foi transmitido.
        /// </summary>
        public Repositorio.Entidades.Repositorios.documentoeletronicolote BuscarLoteDocumento(int pTipoDocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, string pCnpjCpfCodigoEmissor, int pDiferenciadorNumero, int pSerie, long pNumero)
        {
            // A null issuer is sent as NULL, and the ::text cast lets IS NULL skip that filter.
            // Ordering by dtinc and then numerolote, both descending, with LIMIT 1 picks the
            // latest lot, and the higher lot number wins a tie. No match gives null.
            return Ler(
                "SELECT l.* FROM documentoeletronicolote l JOIN documentoeletronicolote_documento d"
                + " ON d.grupo = l.grupo AND d.empresa = l.empresa AND d.uf = l.uf AND d.tipodocumento = l.tipodocumento AND d.numerolote = l.numerolote"
                + " WHERE l.tipodocumento = @p0 AND l.grupo = @p1 AND l.empresa = @p2 AND d.filialdocumento = @p3 AND d.unidadedocumento = @p4"
                + " AND (@p5::text IS NULL OR d.cnpjcpfcodigoemissordocumento = @p5) AND d.diferenciadornumerodocumento = @p6 AND d.seriedocumento = @p7"
                + " AND d.numerosequenciadocumento = @p8 ORDER BY l.dtinc DESC, l.numerolote DESC LIMIT 1",
                pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, pCnpjCpfCodigoEmissor, pDiferenciadorNumero, pSerie, pNumero).FirstOrDefault();
        }

        /// <summary>
        /// Lote do evento registrado (documentoeletronicoeventoregistrado.sequencia).
        /// </summary>
        public Repositorio.Entidades.Repositorios.documentoeletronicolote BuscarLoteEvento(long pSequenciaEvento)
        {
            // The event sequence is matched against the document's numerosequenciadocumento under
            // the fixed type 143. The newest dtinc wins, and null comes back when nothing matches.
            return Ler(
                "SELECT l.* FROM documentoeletronicolote l JOIN documentoeletronicolote_documento d"
                + " ON d.grupo = l.grupo AND d.empresa = l.empresa AND d.uf = l.uf AND d.tipodocumento = l.tipodocumento AND d.numerolote = l.numerolote"
                + " WHERE l.tipodocumento = 143 AND d.numerosequenciadocumento = @p0 ORDER BY l.dtinc DESC LIMIT 1", pSequenciaEvento).FirstOrDefault();
        }

        public List<Repositorio.Entidades.Repositorios.documentoeletronicolote> BuscarLoteTipoInclusao(int p1, int pGrupo, int pEmpresa, int pFilial, List<int> pTipoInclusaoCTe, int p6, DateTime pDtInclusaoFiltro)
        {
            // The list is the fifth argument so that it lands in @p4, as the shared condition
            // expects. This moves p6 to @p5 (situacao) and the date to @p6. A null list becomes an
            // empty array, and = ANY of an empty array is false, so the result is then empty. Only
            // lots with fewer than three transmission attempts are returned, ordered by branch and
            // unit.
            return Ler(
                "SELECT l.* FROM documentoeletronicolote l WHERE l.tipodocumento = @p0 AND l.grupo = @p1 AND l.empresa = @p2 AND l.filial = @p3 AND l.situacao = @p5"
                + " AND l.dtinc >= @p6 AND l.qtdtentativatransmissao < 3 AND EXISTS (SELECT 1 FROM documentoeletronicolote_documento d WHERE d.grupo = l.grupo"
                + " AND d.empresa = l.empresa AND d.uf = l.uf AND d.tipodocumento = l.tipodocumento AND d.numerolote = l.numerolote AND "
                + documentoeletronicolote_documentoRepositorio.OrigemTipoInclusao + ") ORDER BY l.filial, l.unidade",
                p1, pGrupo, pEmpresa, pFilial, (pTipoInclusaoCTe ?? new List<int>()).ToArray(), p6, pDtInclusaoFiltro);
        }
    }
}
