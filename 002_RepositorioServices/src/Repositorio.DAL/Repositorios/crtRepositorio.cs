using Repositorio.DAL.Repositorios.Base;
using System;
using System.Collections.Generic;

namespace Repositorio.DAL.Repositorios
{
    public class crtRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.crt>
    {
        public crtRepositorio()
        {
        }

        public crtRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public List<Repositorio.Entidades.Repositorios.crt> BuscarCRTTipoInclusaoTrocarNumero(List<int> pTipoInclusaoCRT_TrocarNumero, DateTime pDDataInicio)
        {
            throw new NotImplementedException();
        }
    }
}
