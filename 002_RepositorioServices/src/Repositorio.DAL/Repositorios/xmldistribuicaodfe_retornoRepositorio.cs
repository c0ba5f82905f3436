using Repositorio.DAL.Repositorios.Base;
using System;

namespace Repositorio.DAL.Repositorios
{
    public class xmldistribuicaodfe_retornoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.xmldistribuicaodfe_retorno>
    {
        public xmldistribuicaodfe_retornoRepositorio()
        {
        }

        public xmldistribuicaodfe_retornoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public void Incluir(Repositorio.Entidades.Repositorios.xmldistribuicaodfe_retorno pXmldistribuicaodfe_ret)
        {
            throw new NotImplementedException();
        }
    }
}
