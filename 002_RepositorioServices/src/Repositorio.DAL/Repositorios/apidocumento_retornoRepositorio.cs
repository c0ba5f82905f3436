/*
 * Plain repository for apidocumento_retorno. Everything is inherited, and the constructors pick
 * either the base default or a given DbContext.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class apidocumento_retornoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.apidocumento_retorno>
    {
        public apidocumento_retornoRepositorio()
        {
        }

        public apidocumento_retornoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
