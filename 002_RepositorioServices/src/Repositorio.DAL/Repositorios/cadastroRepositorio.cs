using Repositorio.DAL.Repositorios.Base;
using System;

namespace Repositorio.DAL.Repositorios
{
    public class cadastroRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.cadastro>
    {
        public cadastroRepositorio()
        {
        }

        public cadastroRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public Repositorio.Entidades.Repositorios.cadastro BuscarByPK(object pCliente)
        {
            throw new NotImplementedException();
        }
    }
}
