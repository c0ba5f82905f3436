using Repositorio.DAL.Repositorios.Base;
using System;

namespace Repositorio.DAL.Repositorios
{
    public class editipoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.editipo>
    {
        public editipoRepositorio()
        {
        }

        public editipoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public void ExecutaSemRetornoSQL(string pQueryRun)
        {
            throw new NotImplementedException();
        }
    }
}
