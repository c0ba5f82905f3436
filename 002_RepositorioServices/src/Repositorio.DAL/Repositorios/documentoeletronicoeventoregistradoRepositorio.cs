/*
 * Filters registered electronic-document events for automatic processing through the base Get and
 * returns the matches as a list.
 */
using Repositorio.DAL.Repositorios.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Repositorio.DAL.Repositorios
{
    public class documentoeletronicoeventoregistradoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.documentoeletronicoeventoregistrado>
    {
        public documentoeletronicoeventoregistradoRepositorio()
        {
        }

        public documentoeletronicoeventoregistradoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public List<Repositorio.Entidades.Repositorios.documentoeletronicoeventoregistrado> BuscarEventoAutomatico(int p1, int p2, int p3, int p4, List<int> pTipoInclusaoNFe_EventoMDE, DateTime pDtValidade)
        {
            // A zero in p2 or p3, or a null type list, drops that filter. Because && binds tighter
            // than ?:, only situacao 1 passes when p4 is SolicitarSefaz. Any other p4 needs
            // situacao 3 with no datahash. Example: with p2 0 and p3 7, every group matches but
            // only company 7.
            return Get(x => x.documentoeletronicoevento == p1 && (p2 == 0 || x.grupodocumento == p2) && (p3 == 0 || x.empresadocumento == p3)
                && x.dtevento >= pDtValidade && (pTipoInclusaoNFe_EventoMDE == null || pTipoInclusaoNFe_EventoMDE.Contains(x.tipoinclusao))
                && (p4 == (int)Repositorio.Entidades.Maintenance.enuOperacaoEventoRegistrado.SolicitarSefaz ? x.situacao == 1 : x.situacao == 3 && x.datahash == null)).ToList();
        }
    }
}
