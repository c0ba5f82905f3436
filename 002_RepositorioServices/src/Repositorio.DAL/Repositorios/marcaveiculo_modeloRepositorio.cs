/*
 * Repository for marcaveiculo_modelo entities that adds nothing to RepositorioBase. It can be
 * built without arguments or around a caller's DbContext.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class marcaveiculo_modeloRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.marcaveiculo_modelo>
    {
        public marcaveiculo_modeloRepositorio()
        {
        }

        public marcaveiculo_modeloRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
