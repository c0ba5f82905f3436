/*
 * Repository for manifestoeletronico that adds one raw SQL query listing manifests included since
 * a date that also appear in a matching document lot.
 */
using Repositorio.DAL.Repositorios.Base;
using System;
using System.Collections.Generic;

namespace Repositorio.DAL.Repositorios
{
    public class manifestoeletronicoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.manifestoeletronico>
    {
        public manifestoeletronicoRepositorio()
        {
        }

        public manifestoeletronicoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public List<Repositorio.Entidades.Repositorios.manifestoeletronico> BuscarMDFePorTipoInclusao(List<int> pTipoInclusaoMDFe, DateTime pDtInclusaoFiltro)
        {
            // @p1 is true when the list is null, which turns off the tipoinclusao test. A null
            // list still becomes an empty array so that @p2 has a value, whereas a non-null empty
            // list matches nothing, because = ANY over an empty array is false. EXISTS joins each
            // lot document to its lot on grupo, empresa, uf, tipodocumento and numerolote, then
            // ties it to the manifest by unit, serie and numero. Each manifest is returned once,
            // even when several lot documents match.
            return Ler(
                "SELECT m.* FROM manifestoeletronico m WHERE m.dtinc >= @p0 AND (@p1 OR m.tipoinclusao = ANY(@p2)) AND EXISTS (SELECT 1 FROM documentoeletronicolote_documento d"
                + " JOIN documentoeletronicolote l ON l.grupo = d.grupo AND l.empresa = d.empresa AND l.uf = d.uf AND l.tipodocumento = d.tipodocumento AND l.numerolote = d.numerolote"
                + " WHERE d.tipodocumento = 142 AND l.situacao IN (1, 2) AND d.grupo = m.grupo AND d.empresa = m.empresa AND d.filialdocumento = m.filial AND d.unidadedocumento = m.unidade"
                + " AND d.diferenciadornumerodocumento = m.diferenciadornumero AND d.seriedocumento = m.serie AND d.numerosequenciadocumento = m.numero)",
                pDtInclusaoFiltro, pTipoInclusaoMDFe == null, (pTipoInclusaoMDFe ?? new List<int>()).ToArray());
        }
    }
}
