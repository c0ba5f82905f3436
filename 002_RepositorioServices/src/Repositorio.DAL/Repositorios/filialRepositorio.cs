using Repositorio.DAL.Repositorios.Base;
using System;

namespace Repositorio.DAL.Repositorios
{
    public class filialRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.filial>
    {
        public filialRepositorio()
        {
        }

        public filialRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public Repositorio.Entidades.Repositorios.filial BuscarByPK(object pGrupo, object pEmpresa, object pFilial)
        {
            throw new NotImplementedException();
        }
    }
}
