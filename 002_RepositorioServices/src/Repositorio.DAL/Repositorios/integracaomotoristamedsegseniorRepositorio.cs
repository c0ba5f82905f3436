/*
 * Typed repository for integracaomotoristamedsegsenior with all behaviour inherited from
 * RepositorioBase, offering constructors with no arguments or with a DbContext.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class integracaomotoristamedsegseniorRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.integracaomotoristamedsegsenior>
    {
        public integracaomotoristamedsegseniorRepositorio()
        {
        }

        public integracaomotoristamedsegseniorRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
