using Repositorio.DAL.Repositorios.Base;
using System;
using System.Collections.Generic;

namespace Repositorio.DAL.Repositorios
{
    public class contaapagarRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.contaapagar>
    {
        public contaapagarRepositorio()
        {
        }

        public contaapagarRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public IEnumerable<Repositorio.Entidades.Repositorios.contaapagar> ConsultarMarcados(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pUsuarioMark)
        {
            throw new NotImplementedException();
        }
    }
}
