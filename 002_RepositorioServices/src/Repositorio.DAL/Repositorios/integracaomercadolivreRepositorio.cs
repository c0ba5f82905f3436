/*
 * Repository for integracaomercadolivre declaring nothing beyond two constructors: one with no
 * arguments and one that hands a DbContext to RepositorioBase.
 */
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.DAL.Repositorios
{
    public class integracaomercadolivreRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.integracaomercadolivre>
    {
        public integracaomercadolivreRepositorio()
        {
        }

        public integracaomercadolivreRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }
    }
}
