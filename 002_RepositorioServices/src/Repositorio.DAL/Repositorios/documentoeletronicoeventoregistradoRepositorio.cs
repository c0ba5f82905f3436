using Repositorio.DAL.Repositorios.Base;
using System;
using System.Collections.Generic;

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
            throw new NotImplementedException();
        }
    }
}
